/*
 * Turns the rows of dataGridView1 into KML placemarks and packages them with their icon files as a
 * KMZ archive. Column choices, style defaults and flags are read from the form's controls into
 * fields. A first pass totals the distances between consecutive rows. One of two loops then builds
 * placemark text and style XML: one groups consecutive rows into folders by a category column, the
 * other writes a flat list with altitude and optional distance notes. The finished document is
 * written as a .kml file, zipped together with every icon path collected in pics, and the loose
 * .kml is deleted.
 */
using System;
using System.Collections.Generic;

using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Ionic.Zip;



namespace EXCEL转KML高级模式通用版本
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Click handler that runs the whole export. It shares a lot of form-level state with the
		/// rest of the class (kmldata, IconSyle, pics, description and the style fields), and it
		/// resets most of it here before building. button3 stays disabled while the export runs,
		/// and every exit path shown turns it back on.
		/// </summary>
		public void button3_Click(object sender, System.EventArgs e)
		{
			// When cantuse is set, this only shows the notice and does not return, so the export
			// still runs.
			if (cantuse) {
				MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
			}
			// The button is disabled before any parsing, so each early return below has to turn it
			// back on itself.
			button3.Enabled = false;
			// Convert.ToInt32 throws FormatException if either text box is not an integer.
			// LonLatStartRow is one less than the typed value, and the loops below start at
			// LonLatStartRow - 1. For example, typing 3 gives LonLatStartRow 2 and a first grid
			// row index of 1.
			TablehasLonStart = Convert.ToInt32(textBox1.Text);
			LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
			// Both coordinate columns are required. The text "无" is the combo entry meaning no
			// column was chosen.
			if (LongitudeColumncomboBox1.Text == "无") {
				MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
				button3.Enabled = true;
				return;
			}
			if (LatitudeColumncomboBox1.Text == "无") {
				button3.Enabled = true;
				MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
				return;
			}
			// SelectedIndex values are used directly as dataGridView1 column indices. A combo
			// whose text is "无" is checked by text further down before its index is used.
			LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
			LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
			AltColumn = AltcomBox.SelectedIndex;
			NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
			NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
			NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
			HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
			HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
			HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
			NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
			NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
			HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
			HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
			NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
			NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
			HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
			HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
			kindtag = comboBox1kindtag.SelectedIndex;
			// These lists are filled again below from the checked list boxes. Clearing them first
			// stops indices from an earlier click from piling up.
			pointnamearray.Clear();
			pointcolect.Clear();
			pointdescriptionarray.Clear();
			pointpicturearray.Clear();
			targetexcellist.Clear();
			htmltablelist.Clear();

			// description, kmldata and IconSyle are built by concatenation across rows, so they
			// must start empty. pics is not cleared here; it is emptied only after a successful
			// save.
			description = "";
			yyfg = "";
			kmldata = "";
			kmldata2 = "";
			IconSyle = "";
			plackname = "";

			// starttoenddistance has to be zero before the pre-pass, because the pre-pass adds
			// every leg onto it.
			distanceList.Clear();
			linedistance = 0;
			starttoenddistance = 0;
			int i;
			// Each checked list box adds the positions of its checked items as strings. Those
			// positions are read back later as grid column indices with Convert.ToInt32, so item
			// order must match grid column order.
			for (i = 0; i <= IconNameColumns.Items.Count - 1; i++) {
				if (IconNameColumns.GetItemChecked(i)) {
					pointnamearray.Add(i.ToString());
				}
			}
			int j;
			// Checked columns whose header and value go into each placemark's description.
			for (j = 0; j <= IconInnerTextColumns.Items.Count - 1; j++) {
				if (IconInnerTextColumns.GetItemChecked(j)) {
					pointdescriptionarray.Add(j.ToString());
				}
			}
			int k;
			// Checked columns collected into pointpicturearray; this handler only fills that list.
			for (k = 0; k <= IconInnerImageColumns.Items.Count - 1; k++) {
				if (IconInnerImageColumns.GetItemChecked(k)) {
					pointpicturearray.Add(k.ToString());
				}
			}
			int m;
			// Checked columns whose cell text is passed through Excel2Html and appended to the
			// description.
			for (m = 0; m <= checkedListBoxTable.Items.Count - 1; m++) {
				if (checkedListBoxTable.GetItemChecked(m)) {
					htmltablelist.Add(m.ToString());
				}
			}
			int n;
			// Checked items collected into targetexcellist; this handler only fills that list.
			for (n = 0; n <= targetexcelname.Items.Count - 1; n++) {
				if (targetexcelname.GetItemChecked(n)) {
					targetexcellist.Add(n.ToString());
				}
			}
			//距离线生成
			distanceList.Clear();
			linedistance = 0;
			int o;
			// Pre-pass that sums the distance between each row and the next row into
			// starttoenddistance. The flat-list loop later subtracts the distance travelled so far
			// from this total to give the distance still left to the end.
			for (o = LonLatStartRow - 1; o <= dataGridView1.RowCount - 1; o++) {
				if (dataGridView1[LongitudeColumn, o].Value != null) {
					// A row counts only if both coordinate cells are non-blank after trimming. The
					// null check covers only the longitude cell.
					if (dataGridView1[LongitudeColumn, o].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, o].Value.ToString().Trim() != "") {
						// The coordinate format is picked in a fixed order: checkBox5DMS first,
						// then PTKcheckBox5, then RTKcheckBox5, and plain numeric text otherwise.
						// The same order is used everywhere coordinates are read.
						if (checkBox5DMS.Checked) {
							// The o < RowCount - 1 test runs first and short-circuits, so the last
							// row never reads row o + 1. A leg is added only when the next row
							// also has both coordinates.
							if (o < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, o + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, o + 1].Value.ToString().Trim() != "") {
								// GetDistance takes latitude before longitude for both points,
								// which is the reverse of the lon,lat order written into the KML.
								linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, o].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, o].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, o + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, o + 1].Value.ToString())));
								starttoenddistance = starttoenddistance + linedistance;

							}
						} else if (PTKcheckBox5.Checked) {
							if (o < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, o + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, o + 1].Value.ToString().Trim() != "") {
								linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, o].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, o].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, o + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, o + 1].Value.ToString())));
								starttoenddistance = starttoenddistance + linedistance;

							}
						} else if (RTKcheckBox5.Checked) {
							// Same leg calculation, with cells converted by RTKdmf2d.
							if (o < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, o + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, o + 1].Value.ToString().Trim() != "") {
								linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, o].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, o].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, o + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, o + 1].Value.ToString())));
								starttoenddistance = starttoenddistance + linedistance;

							}
						} else {
							if (o < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, o + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, o + 1].Value.ToString().Trim() != "") {
								linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, o].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, o].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, o + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, o + 1].Value.ToString()));
								starttoenddistance = starttoenddistance + linedistance;

							}
						}
					}
				}
			}
			// The pre-pass used linedistance as scratch space. It is reset here so the export
			// loops start from zero.
			distanceList.Clear();
			linedistance = 0;
			// A category column turns on grouped output, where each run of equal category values
			// becomes one KML Folder. Grouped output does not use the altitude column or the
			// distance notes.
			if (comboBox1kindtag.Text != "无") {
				// The first category value is read from the first converted row and opens the first folder.
				// Rows are grouped only while consecutive rows share the same value.
				temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
				int row;
				// The loop stops at RowCount - 2, so the grid's last row is never exported in
				// grouped mode. The flat loop further down does include it.
				for (row = LonLatStartRow - 1; row <= dataGridView1.RowCount - 2; row++) {
					// The comparison uses untrimmed text, so "A" and "A " start different folders.
					if (dataGridView1[kindtag, row].Value.ToString() == temp1) {
						// Style resolution below runs for every row whose longitude cell is
						// non-null, even when its coordinates are blank and no placemark was
						// written for it.
						if (dataGridView1[LongitudeColumn, row].Value != null) {
							if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "") {
								// creatpointname builds the placemark name for this row. plackname
								// is also reused as the prefix of this row's style ids.
								plackname = creatpointname(row);
								// yyfg is the style id the placemark refers to. With
								// IsShareIconMode every placemark points at the single shared
								// style "ABC". In highlight mode the id is either taken from the
								// style-tag column or built as name + row + "号塔". Otherwise it
								// points straight at the normal style.
								if (IsShareIconMode == false) {
									if (isHightlightMode) {
										if (checkBoxXmlStyle.Checked) {
											// With checkBoxXmlStyle, the referenced id comes from
											// the row's own cell. It has to match an id inside the
											// style XML that is appended from the style columns
											// further down.
											yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
										} else {
											// Example: with name "T1" and row 5 the id is "T15号塔".
											// This matches the id passed to creatzdyiconfrom for
											// the same row.
											yyfg = plackname + Convert.ToString(row) + "号塔";
										}
									} else {
										yyfg = plackname + Convert.ToString(row) + "号塔正常";
									}
								} else {
									yyfg = "ABC";
								}

								// Both buffers get the same opening fragments. They differ only in
								// the picture markup: kmldata uses the kmz variant and kmldata2
								// the other one.
								kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
								kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

								int q;
								// Each selected column adds a fragment of the form header:value.
								// For example, header "Height" and value "30" give
								// "<hr>Height:30</hr>".
								for (q = 0; q <= pointdescriptionarray.Count - 1; q++) {
									description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[q])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[q]), row].Value.ToString()+"</hr>";
								}
								int r;
								// Excel2Html output for each selected table column is appended
								// after the header:value lines, in checked-box order.
								for (r = 0; r <= htmltablelist.Count - 1; r++) {
									description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[r]), row].Value.ToString());

								}

								// The advertisement is left out only when isreg is true and
								// checkBox1 is checked. In every other case it is appended after a
								// newline.
								if (isreg == false) {
									description = description + Environment.NewLine + advertisement;
								} else if (checkBox1.Checked == false) {
									description = description + Environment.NewLine + advertisement;
								}
								// Coordinates are written longitude first, then latitude,
								// converted by the same format rules as the pre-pass. qjzbsj
								// closes the placemark in grouped mode, so no altitude from the
								// grid is written here.
								if (checkBox5DMS.Checked) {
									// creatpointinnerpictureforkmz supplies the picture markup for
									// the archived copy. Only kmldata reaches the grouped output
									// file, through pointcolect.
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description  + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description  + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else if (PTKcheckBox5.Checked) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else if (RTKcheckBox5.Checked) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
								}
							}
							// description is cleared after each row. Without this, the next
							// placemark would repeat every earlier row's description text.
							description = "";

							//这里修改样式
							if (NormalIconColorcomboBox7.Text == "无") {
								// ToHexColor turns the picker button's BackColor into the colour
								// string used in the style XML.
								NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
							} else {
								if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "") {
									if (checkBox5.Checked) {
										// With checkBox5, the cell holds a level number and
										// getColorFromLevelNumber turns it into the colour string,
										// instead of the cell being used as the colour itself.
										NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
									} else {
										NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
									}
								} else {
									NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
								}
							}
							// The normal icon scale can come from a column in two ways: the cell
							// is used directly, or, with checkBox6, the cell is scaled by the
							// numeric controls.
							if (NormalIconScalcomboBox6.Text == "无") {
								NormalIconScald = NormalIconScale.Value.ToString();
							} else {
								if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "") {
									if (checkBox6.Checked) {
										// Decimal arithmetic runs the division, then the
										// multiplication, then the addition. Example: base 1, cell
										// 50, numericUpDown8 100, numericUpDown6 2 gives 1 +
										// 50/100*2 = 2. A zero in numericUpDown8 throws
										// DivideByZeroException, and a non-numeric cell makes
										// decimal.Parse throw.
										NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
									} else {
										NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString();
									}
								} else if (checkBox6.Checked) {
									// With checkBox6 on, a blank scale cell gives scale 0.0 rather
									// than the default.
									NormalIconScald = "0.0";
								} else {
									NormalIconScald = NormalIconScale.Value.ToString();
								}
							}
							// Local icon paths are split in two. The style refers to the bare file
							// name, and the full path goes into pics so the file is zipped at the
							// archive root under that name. The Contains check keeps each path in
							// pics only once.
							if (NormalIconHrefcomboBox5.Text == "无") {
								NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "" && !dataGridView1[NormalIconHref, row].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[NormalIconHref, row].Value.ToString().Trim().StartsWith("https:")) {
									NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, row].Value.ToString());
									if (pics.Contains(dataGridView1[NormalIconHref, row].Value.ToString()) == false) {
										pics.Add(dataGridView1[NormalIconHref, row].Value.ToString());
									}
								} else if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "") {
									NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
								} else {
									NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
									}
								}
							}

							// Label colour: the cell text is used as it is when non-blank,
							// otherwise the colour of the picker button.
							if (NormalLabelColorcomboBox1.Text == "无") {
								NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
							} else {
								if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "") {
									NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
								} else {
									NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
								}
							}
							if (NormalLabelScalcomboBox3.Text == "无") {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							} else {
								// With checkBox6, the label scale column only marks whether the
								// row has a value. A non-blank cell gives the NormalLabelScale
								// control value and a blank one gives 0.0. The cell's own number
								// is never read.
								if (checkBox6.Checked) {
									if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "") {
										NormalLabelScald = NormalLabelScale.Value.ToString();
									} else {
										NormalLabelScald = "0.0";
									}
								} else {
									NormalLabelScald = NormalLabelScale.Value.ToString();
								}
							}
							// The highlight values use the same column-or-default rule as the
							// normal ones, without the level-number or proportional-scale options.
							if (HighlightIconColorcomboBox9.Text == "无") {
								HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
							} else {
								if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "") {
									HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
								} else {
									HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
								}
							}
							if (HighlightIconScalecomboBox8.Text == "无") {
								HighlightIconScaled = HiglightIconScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "") {
									HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
								} else {
									HighlightIconScaled = HiglightIconScal.Value.ToString();
								}
							}
							// The highlight icon href follows the same local-file, web-link or
							// default-icon split as the normal icon.
							if (HighlightIconHrefcomboBox4.Text == "无") {
								HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "" && !dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("https:")) {
									HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, row].Value.ToString());
									if (pics.Contains(dataGridView1[HighlightIconHref, row].Value.ToString()) == false) {
										pics.Add(dataGridView1[HighlightIconHref, row].Value.ToString());
									}
								} else if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "") {
									HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
								} else {
									HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
									}
								}
							}
							if (HighlightLabelColorcomboBox11.Text == "无") {
								HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
							} else {
								if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "") {
									HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
								} else {
									HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
								}
							}
							if (HighlightLabelScalecomboBox10.Text == "无") {
								HighlightLabelScaled = HiglightLabelScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "") {
									HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
								} else {
									HighlightLabelScaled = HiglightLabelScal.Value.ToString();
								}
							}


							//如果是共享样式，
							if (ShareIconCheckedBox.Checked) {
								if (isHightlightMode) {
									// The highlight shared style gets normal and highlight colour,
									// scale, icon and label values. The icon is passed as the full
									// Tag path, not the bare file name.
									IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), 
									                                   NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), 
									                                   ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), 
									                                   ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), 
									                                   ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());


								} else {
									// Without highlight, only the normal style values are passed,
									// again under the id "ABC".
									IconSyle = cr.creatzdyplacemarkstyle("ABC", 
									                                  ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), 
									                                  NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), 
									                                  NormalLabelScale.Value.ToString());
								}
							} else {
								// Per-row styles are appended, so IconSyle grows with each
								// exported row.
								if (isHightlightMode) {
									if (checkBoxXmlStyle.Checked == false) {
										// Three pieces are added per row: creatzdyiconfrom under
										// the id the placemark refers to, then normal and
										// highlight styles whose ids add "正常" and "高亮". Example:
										// "T15号塔", "T15号塔正常", "T15号塔高亮".
										IconSyle = IconSyle + creatzdyiconfrom(plackname + Convert.ToString(row) + "号塔") + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
									} else {
										// Pre-built style XML comes from three grid columns. A
										// piece is skipped if IconSyle already contains its text
										// anywhere. This way a style shared by many rows is
										// written once.
										if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();

										}

									}

								} else {
									IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
								}
							}

						}
					} else {
						// Reached when the category changes. The rows gathered so far are wrapped
						// in a Folder named after the old category before temp1 moves on.
						// SecurityElement.Escape turns XML special characters into entities, so
						// "A&B" becomes "A&amp;B".
						kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
						// temp1 has to be updated after the wrap above. Otherwise the finished
						// folder would get the new category's name.
						temp1 = dataGridView1[kindtag, row].Value.ToString();
						pointcolect.Append(kmldata);
						// Setting kmldata to null starts the next folder empty. C# string
						// concatenation treats null as an empty string, so the lines below can
						// append to it.
						kmldata = null;
						if (dataGridView1[LongitudeColumn, row].Value != null) {
							if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "") {
								plackname = creatpointname(row);
								if (IsShareIconMode== false) {
									if (isHightlightMode) {
										if (checkBoxXmlStyle.Checked) {
											yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
										} else {
											yyfg = plackname + Convert.ToString(row) + "号塔";
										}
									} else {
										yyfg = plackname + Convert.ToString(row) + "号塔正常";
									}
								} else {
									yyfg = "ABC";
								}

								// The row that opened the new category is exported here with the
								// same placemark steps as the matching-category branch.
								kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
								kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

								int s;
								for (s = 0; s <= pointdescriptionarray.Count - 1; s++) {
									description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[s])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[s]), row].Value.ToString()+"</hr>";
								}
								int t;
								for (t = 0; t <= htmltablelist.Count - 1; t++) {
									description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[t]), row].Value.ToString());

								}
								if (isreg == false) {
									description = description + Environment.NewLine + advertisement;
								} else if (checkBox1.Checked == false) {
									description = description + Environment.NewLine + advertisement;
								}
								// Same coordinate format order as above. Only kmldata goes into
								// the grouped output, through pointcolect.
								if (checkBox5DMS.Checked) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else if (PTKcheckBox5.Checked) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else if (RTKcheckBox5.Checked) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
								} else {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
								}
							}
							// The description must be cleared here too. This branch builds its
							// text in the same shared field.
							description = "";

							//这里修改样式
							if (NormalIconColorcomboBox7.Text == "无") {
								NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
							} else {
								if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "") {
									if (checkBox5.Checked) {
										NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
									} else {
										NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
									}
								} else {
									NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
								}
							}
							if (NormalIconScalcomboBox6.Text == "无") {
								NormalIconScald = NormalIconScale.Value.ToString();
							} else {
								if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "") {
									if (checkBox6.Checked) {
										// Same proportional formula as in the matching-category
										// branch: base + cell / numericUpDown8 * numericUpDown6.
										NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
									} else {
										NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString();
									}
								} else if (checkBox6.Checked) {
									NormalIconScald = "0.0";
								} else {
									NormalIconScald = NormalIconScale.Value.ToString();
								}
							}
							if (NormalIconHrefcomboBox5.Text == "无") {
								// In the grouped branch, after a category change, the default icon
								// href keeps only the file name, matching the archive root. Row-supplied links are
								// used unchanged.
								NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "") {
									NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
								} else {
									NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
									}
								}


							}

							if (NormalLabelColorcomboBox1.Text == "无") {
								NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
							} else {
								if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "") {
									NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
								} else {
									NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
								}
							}
							// With checkBox6 the label scale again depends only on whether the
							// cell is blank.
							if (NormalLabelScalcomboBox3.Text == "无") {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							} else {
								if (checkBox6.Checked) {
									if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "") {
										NormalLabelScald = NormalLabelScale.Value.ToString();
									} else {
										NormalLabelScald = "0.0";
									}
								} else {
									NormalLabelScald = NormalLabelScale.Value.ToString();
								}
							}
							if (HighlightIconColorcomboBox9.Text == "无") {
								HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
							} else {
								if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "") {
									HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
								} else {
									HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
								}
							}
							if (HighlightIconScalecomboBox8.Text == "无") {
								HighlightIconScaled = HiglightIconScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "") {
									HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
								} else {
									HighlightIconScaled = HiglightIconScal.Value.ToString();
								}
							}
							if (HighlightIconHrefcomboBox4.Text == "无") {
								// Here the highlight icon href keeps only the file name, and the
								// source path is added to pics.
								HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "") {
									HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
								} else {
									HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
									}
								}
							}
							if (HighlightLabelColorcomboBox11.Text == "无") {
								HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
							} else {
								if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "") {
									HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
								} else {
									HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
								}
							}
							if (HighlightLabelScalecomboBox10.Text == "无") {
								HighlightLabelScaled = HiglightLabelScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "") {
									HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
								} else {
									HighlightLabelScaled = HiglightLabelScal.Value.ToString();
								}
							}


							//如果是共享样式，
							if (ShareIconCheckedBox.Checked) {
								if (isHightlightMode) {
									IconSyle = cr.creatpointarraystyle("ABC", 
									                                   ToHexColor(NormalIconColorButton8.BackColor), 
									                                   NormalIconScale.Value.ToString(), 
									                                   NormalIcon.BackgroundImage.Tag.ToString(), 
									                                   ToHexColor(NormalLabelColorbutton8.BackColor), 
									                                   NormalLabelScale.Value.ToString(), 
									                                   ToHexColor(HiglightIconColorButton.BackColor), 
									                                   HiglightIconScal.Value.ToString(),
									                                   HiglightIcon.BackgroundImage.Tag.ToString(), 
									                                   ToHexColor(HiglightLabelColorbutton.BackColor), 
									                                   HiglightLabelScal.Value.ToString());
								} else {
									IconSyle = cr.creatzdyplacemarkstyle("ABC", 
									                                  ToHexColor(NormalIconColorButton8.BackColor), 
									                                  NormalIconScale.Value.ToString(), 
									                                  NormalIcon.BackgroundImage.Tag.ToString(), 
									                                  ToHexColor(NormalLabelColorbutton8.BackColor), 
									                                  NormalLabelScale.Value.ToString());
								}
							} else {
								if (isHightlightMode) {
									// Non-shared highlight styles are keyed by name and row, the
									// same as in the matching-category branch.
									if (checkBoxXmlStyle.Checked == false) {
										IconSyle = IconSyle + creatzdyiconfrom(plackname + Convert.ToString(row) + "号塔") + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
									} else {
										// The substring check again stops a repeated pre-built
										// style from being written twice.
										if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();

										}

									}

								} else {
									IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
								}
							}

						}
					}
				}
				// The loop only writes out a folder when the category changes, so the last run of
				// rows is wrapped and appended here. Without this step the final category would be
				// lost.
				kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
				pointcolect.Append(kmldata);
				// If the dialog is cancelled, nothing is written and pics keeps its collected
				// paths.
				saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					// IconSyle comes before every folder. The document name is the chosen file
					// name without its extension.
					kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
					kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
					string filename = saveFileDialog1.FileName;
					// The extension test is case-sensitive. "route" becomes "route.kml", and
					// "route.KML" becomes "route.KML.kml".
					if (Path.GetExtension(filename) != ".kml") {
						filename = filename + ".kml";
					}
					// The KML is written to disk first so it can be added to the archive. It is
					// then added to pics like any icon file.
					File.WriteAllText(filename, kmldata3);
					pics.Add(filename);
					ZipFile zip = new ZipFile();
					// pics is replaced by the result of DedupStringList before its entries are
					// handed to the zip.
					pics = DedupStringList (pics);
					IEnumerable<string> pictoCompress = pics.OfType<string>();
					// The empty archive path puts every file at the archive root. This matches the
					// bare file names written into the icon hrefs.
					zip.AddFiles(pictoCompress, "");
					// Example: "route.kml" gives "route.kmz" in the same folder.
					zip.Save(Path.ChangeExtension(filename, ".kmz"));
					// Only the loose KML is deleted. A copy of it stays inside the KMZ.
					File.Delete(filename);
					// The KMZ is also extracted into a folder beside it named after the file, so
					// "out\route.kml" gives the folder "out\route".
					unzip(Path.ChangeExtension(filename, ".kmz"), Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename));
					// pics is cleared only after a completed save, so the next export starts with
					// no icon paths.
					pics.Clear();
				}
				// The grouped path turns the button back on here, and again after the final
				// message.
				button3.Enabled = true;
			} else {
				//没有图标区分种类
				int row;
				// Flat mode: every row from the start row to the grid's last row becomes a
				// placemark with no folders.
				for (row = LonLatStartRow - 1; row <= dataGridView1.RowCount - 1; row++) {
					if (dataGridView1[LongitudeColumn, row].Value != null) {
						if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "") {
							plackname = creatpointname(row);
							if (IsShareIconMode == false) {
								if (isHightlightMode) {
									if (checkBoxXmlStyle.Checked) {
										yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
									} else {
										yyfg = plackname + Convert.ToString(row) + "号塔";
									}
								} else {
									yyfg = plackname + Convert.ToString(row) + "号塔正常";
								}
							} else {
								yyfg = "ABC";
							}

							kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
							kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

							int v;
							for (v = 0; v <= pointdescriptionarray.Count - 1; v++) {
								// The description is an HTML table with one row per selected
								// column: header in the first cell, value in the second.
								description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[v])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[v]), row].Value.ToString() + "</td></tr>";
							}
							// The table wrapper is added even when no columns are selected, which
							// gives an empty bordered table.
							description = "<table border=\"1\">" + description + "</table>";
							int w;
							for (w = 0; w <= htmltablelist.Count - 1; w++) {
								description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[w]), row].Value.ToString());

							}
							if (isreg == false) {
								description = description + Environment.NewLine + advertisement;
							} else if (checkBox1.Checked == false) {
								description = description + Environment.NewLine + advertisement;
							}
							// Flat mode writes an altitude. It is 0 when no altitude column is
							// chosen, otherwise the cell text, and the altitude mode comes from
							// comboBox2.
							if (AltcomBox.Text == "无") {
								// altText replaces qjzbsj as the placemark ending in flat mode, so
								// it closes the coordinates, point and placemark.
								altText = ",0</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
							} else {
								// The altitude cell text goes in unchecked, so a blank cell gives
								// a coordinate ending in a bare comma.
								altText = "," + dataGridView1[AltColumn, row].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
							}
							if (checkBox5DMS.Checked) {
								// Distance notes are added only when the next row also has both
								// coordinates. The last exported row never gets them.
								if (row < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, row + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row + 1].Value.ToString().Trim() != "") {
									linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
									// distanceList holds each leg as it is found. All entries
									// except the newest add up to the distance from the first row
									// to this row.
									distanceList.Add(linedistance);
									int x;
									// Example with legs 100, 200 and 300: on the third point the
									// list is [100, 200, 300], fulldistance is 300, and the
									// distance left is 600 - 300 = 300.
									for (x = 0; x <= distanceList.Count - 2; x++) {
										fulldistance = fulldistance + (double)distanceList[x];

									}
									if (distance_checkBox.Checked) {
										// The notes give the next leg, the distance from the
										// start, and what is left to the end, all labelled in
										// metres. They are appended to the description only when
										// distance_checkBox is checked.
										description = description + "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米";
									}
									// fulldistance is reset because the next row sums distanceList
									// again from the start.
									fulldistance = 0;
								}
								// Flat mode writes only kmldata, which becomes the whole placemark
								// body of the output.
								kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
							} else if (PTKcheckBox5.Checked) {
								if (row < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, row + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row + 1].Value.ToString().Trim() != "") {
									linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
									distanceList.Add(linedistance);
									int y;
									for (y = 0; y <= distanceList.Count - 2; y++) {
										fulldistance = fulldistance + (double)distanceList[y];

									}
									if (distance_checkBox.Checked) {
										description = description + "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米";
									}
									fulldistance = 0;
								}
								kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
							} else if (RTKcheckBox5.Checked) {
								if (row < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, row + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row + 1].Value.ToString().Trim() != "") {
									linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
									distanceList.Add(linedistance);
									int z;
									for (z = 0; z <= distanceList.Count - 2; z++) {
										fulldistance = fulldistance + (double)distanceList[z];

									}
									if (distance_checkBox.Checked) {
										description = description + "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米";
									}
									fulldistance = 0;
								}
								kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
							} else {
								// Same leg and note logic for plain numeric coordinates, which
								// must parse as doubles.
								if (row < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, row + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row + 1].Value.ToString().Trim() != "") {

									// Same lat-first argument order as the pre-pass, so each leg
									// matches the one counted in starttoenddistance.
									linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, row].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, row].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, row + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, row + 1].Value.ToString()));
									distanceList.Add(linedistance);
									int ab;
									for (ab = 0; ab <= distanceList.Count - 2; ab++) {
										fulldistance = fulldistance + (double)distanceList[ab];

									}
									if (distance_checkBox.Checked) {
										description = description + "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米";
									}
									fulldistance = 0;
								}
								// Coordinates are written as the raw cell text, longitude then
								// latitude, followed by altText.
								kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + altText;
							}
							// Cleared so the next row's description starts empty.
							description = "";

							//这里修改样式
							if (NormalIconColorcomboBox7.Text == "无") {
								NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
							} else {
								if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "") {
									// Level-number colouring works the same way as in grouped
									// mode.
									if (checkBox5.Checked) {
										NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
									} else {
										NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
									}

								} else {
									NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
								}
							}
							if (NormalIconScalcomboBox6.Text == "无") {
								NormalIconScald = NormalIconScale.Value.ToString();
							} else {
								if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "") {
									if (checkBox6.Checked) {
										NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
									} else {
										// Unlike the grouped branches, the direct scale cell is
										// trimmed before use.
										NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString().Trim();
									}
								} else if (checkBox6.Checked) {
									NormalIconScald = "0.0";
								} else {
									NormalIconScald = NormalIconScale.Value.ToString();
								}
							}
							if (NormalIconHrefcomboBox5.Text == "无") {
								NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if ((dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "") && (!dataGridView1[NormalIconHref, row].Value.ToString().StartsWith("http:")) && (!dataGridView1[NormalIconHref, row].Value.ToString().StartsWith("https:"))) {
									NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, row].Value.ToString());
									if (pics.Contains(dataGridView1[NormalIconHref, row].Value.ToString()) == false) {
										pics.Add(dataGridView1[NormalIconHref, row].Value.ToString());
									}
								} else if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() == "") {

									NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
									}
								} else {
									NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
								}
							}

							if (NormalLabelColorcomboBox1.Text == "无") {
								NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
							} else {
								if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "") {
									NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
								} else {
									NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
								}
							}
							if (NormalLabelScalcomboBox3.Text == "无") {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							} else {
								if (checkBox6.Checked) {
									// The label scale column again only decides between the
									// control value and 0.0.
									if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "") {
										NormalLabelScald = NormalLabelScale.Value.ToString();
									} else {
										NormalLabelScald = "0.0";
									}
								} else {
									NormalLabelScald = NormalLabelScale.Value.ToString();
								}
							}
							if (HighlightIconColorcomboBox9.Text == "无") {
								HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
							} else {
								if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "") {
									HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
								} else {
									HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
								}
							}
							if (HighlightIconScalecomboBox8.Text == "无") {
								HighlightIconScaled = HiglightIconScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "") {
									HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
								} else {
									HighlightIconScaled = HiglightIconScal.Value.ToString();
								}
							}
							if (HighlightIconHrefcomboBox4.Text == "无") {
								HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
								if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
									pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
								}
							} else {
								//如果是链接
								if ((dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "") && (!dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("http:")) && (!dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("https:"))) {
									HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, row].Value.ToString());
									if (pics.Contains(dataGridView1[HighlightIconHref, row].Value.ToString()) == false) {
										pics.Add(dataGridView1[HighlightIconHref, row].Value.ToString());
									}
								} else if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() == "") {

									HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
									if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false) {
										pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
									}
								} else {
									HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
								}
							}
							if (HighlightLabelColorcomboBox11.Text == "无") {
								HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
							} else {
								if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "") {
									HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
								} else {
									HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
								}
							}
							if (HighlightLabelScalecomboBox10.Text == "无") {
								HighlightLabelScaled = HiglightLabelScal.Value.ToString();
							} else {
								if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "") {
									HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
								} else {
									HighlightLabelScaled = HiglightLabelScal.Value.ToString();
								}
							}


							//如果是共享样式，
							if (ShareIconCheckedBox.Checked) {
								// In flat shared mode the style gets the resolved hrefs of the
								// current row, so the last row's icons end up in the single "ABC"
								// style.
								if (isHightlightMode) {
									IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

								} else {
									// The non-highlight shared style uses the current row's
									// resolved normal icon href.
									IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
								}
							} else {
								if (isHightlightMode) {
									if (checkBoxXmlStyle.Checked == false) {
										// Each row adds its icon mapping plus its normal and
										// highlight styles, keyed by name + row.
										IconSyle = IconSyle + creatzdyiconfrom(plackname + Convert.ToString(row) + "号塔") + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
									} else {
										// Pre-built style columns are added only if their exact
										// text is not already in IconSyle.
										if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();

										}
										if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()) == false) {
											IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();

										}

									}

								} else {
									IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + Convert.ToString(row) + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
								}
							}

						}
					}
				}
				// This dialog also offers .kmz, but a name that does not end in .kml still gets
				// ".kml" added.
				saveFileDialog1.Filter = "KML&KMZ文件|*.kml;*.kmz";
				if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					// The flat placemarks are wrapped with the document head, all style XML and
					// the closing tags.
					kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
					string filename = saveFileDialog1.FileName;
					if (Path.GetExtension(filename) != ".kml") {
						filename = filename + ".kml";
					}
					// The KML is written under a name produced by PinYinConverter.Get, in the same
					// folder as the chosen file.
					string newfilename = Path.GetDirectoryName(filename) + Path.DirectorySeparatorChar + MyPinYin.PinYinConverter.Get(Path.GetFileName(filename));
					// That name is also what goes into pics and into the archive.
					File.WriteAllText(newfilename, kmldata);
					pics.Add(newfilename);
					

					// The zip steps match grouped mode, but no unzip copy is made here.
					ZipFile zip = new ZipFile();
					pics = DedupStringList (pics);
					IEnumerable<string> pictoCompress = pics.OfType<string>();
					zip.AddFiles(pictoCompress, "");
					// The KMZ keeps the chosen name with its extension changed, not the converted
					// name.
					zip.Save(Path.ChangeExtension(filename, ".kmz"));
					// The converted-name KML is removed once it is inside the archive.
					File.Delete(newfilename);
					pics.Clear();
				}
			}

			// This message is shown even when the save dialog was cancelled and no file was
			// written.
			MessageBox.Show("已经生成点文件");
			button3.Enabled = true;
		}
	}
}
