/*
 * Exports the grid rows as KML placemarks in two forms: a KMZ archive whose KML uses the image
 * markup from creatpointinnerpictureforkmz, and a standalone .kml beside it whose markup comes
 * from creatpointinnerpicture. The handler first copies the column choices from the combo boxes
 * and checked lists into form fields and clears the text fields it builds into; only then does it
 * read any row. Each row with coordinates adds a placemark to both kmldata and kmldata2 and,
 * unless a shared style is chosen, its own style entries to IconSyle. When a category column is
 * chosen, the placemarks are wrapped in a Folder for each run of equal categories; otherwise they
 * go straight into the Document. Both forms share the same header and styles, and the packed text
 * is zipped together with the files in pics before the standalone text replaces it on disk.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace EXCEL转KML高级模式通用版本改版
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Takes the target path as a parameter rather than asking for it; the .kml and .kmz paths
		/// are both derived from savefile below.
		/// </summary>
		public void button3_Click(object sender, EventArgs e, string savefile) {
			// Only shows a notice; the export goes on either way.
			if (cantuse) {
				System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
			}
			// The button stays disabled for the whole export. Each early return below turns it
			// back on, and so does the finally block at the end, also after an exception.
			button3.Enabled = false;
			try {
			// Convert.ToInt32 throws on non-numeric text; the finally below turns the button back on.
			TablehasLonStart = TablehasLonStart = System.Convert.ToInt32(textBox1.Text);//表头行数
			// Two offsets stack here: the box value minus one, and both loops start one lower
			// again. For a box value of 3, LonLatStartRow is 2 and the first grid row read has
			// index 1.
			LonLatStartRow = LonLatStartRow = System.Convert.ToInt32(textBox6.Text) - 1;//经纬度起始
			// Both coordinate columns are required; the combo text for no selection ends the
			// export before any field is reset or any file is written.
			if (LongitudeColumncomboBox1.Text == "未选定") {
				System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
				button3.Enabled = true;
				return;
			}
			if (LatitudeColumncomboBox1.Text == "未选定") {
				button3.Enabled = true;
				System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
				return;
			}


			// Each SelectedIndex is used directly as a grid column index, so each combo's items
			// have to line up with the grid's columns in order.
			LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//经度所在列
			LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//纬度所在列
			NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//正常图标颜色
			NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//正常图标比例
			NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//正常图标路径
			HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//高亮图标颜色
			HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//高亮图标比例
			HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//高亮图标路径
			NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//正常文本比例
			NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//正常文本颜色
			HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//高亮文本比例
			HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//高亮文本颜色
			NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//正常线图标颜色
			NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常线图标比例
			HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//高亮线图标颜色
			HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮线图标比例
			kindtag = comboBox1kindtag.SelectedIndex;

			// Resets what a previous export built up; every row below appends to these fields, so
			// without this a second export would carry the first one's placemarks and styles.
			pointnamearray.Clear();//图标名称
			pointdescriptionarray.Clear();//图标描述
			pointpicturearray.Clear();//图标图片
			targetexcellist.Clear();
			description = "";//制创经纬度坐标气泡文字描述
			yyfg = "";//用于创建placemark的名称
			kmldata = "";//经纬度数据
			kmldata2 = "";
			IconSyle = "";//创建图标样式
			plackname = "";
			pointcolect.Clear();


			// Stores each checked item's index as a string; the description loop converts it back
			// with Convert.ToInt32 to pick the grid column.
			for (int i = 0; i < this.IconNameColumns.Items.Count; i++) {
				if (IconNameColumns.GetItemChecked(i) == true) {
					pointnamearray.Add(i.ToString());
				}
			}
			for (int j = 0; j < this.IconInnerTextColumns.Items.Count; j++) {
				if (IconInnerTextColumns.GetItemChecked(j) == true) {
					pointdescriptionarray.Add(j.ToString());
				}
			}
			for (int j = 0; j < this.IconInnerImageColumns.Items.Count; j++) {
				if (IconInnerImageColumns.GetItemChecked(j) == true) {
					pointpicturearray.Add(j.ToString());
				}
			}
			// targetexcellist gets the checked indices of targetexcelname the same way.
			for (int i = 0; i < this.targetexcelname.Items.Count; i++) {
				if (targetexcelname.GetItemChecked(i) == true) {
					targetexcellist.Add(i.ToString());
				}
			}

			// Grouped mode. The first category is taken from the first grid row the loop reads
			// in the category column. A Folder is closed each time a row's category differs
			// from the current one.
			if (comboBox1kindtag.Text != "未选定") {
				// Seeds the current category from the same row the loop starts on, so the first
				// row read always matches.
				temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
				System.Text.StringBuilder pointcolect2 = new System.Text.StringBuilder();

				// Stops before the grid's last row, at RowCount - 1.
				for (int tagint = LonLatStartRow - 1; tagint < dataGridView1.RowCount - 1; tagint++) {
					// Only rows whose category equals temp1 produce a placemark. A row that
					// differs closes the previous Folder, becomes the new current category and
					// is then read again.
					if (dataGridView1[kindtag, tagint].Value.ToString() == temp1)
					{
						// A null longitude cell skips the row entirely, styles included; a
						// non-null but blank longitude or latitude skips only the placemark, while
						// the style block below still runs for that row.
						if (dataGridView1[LongitudeColumn, tagint].Value != null) {
							if (dataGridView1[LongitudeColumn, tagint].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, tagint].Value.ToString().Trim() != "") {
								plackname = creatpointname(tagint);
								// yyfg is the style reference written after cadatend. In per-row
								// mode it points to the row's 正常 style, or in highlight mode to
								// the base name that creatzdyiconfrom receives; in shared mode it
								// points to the one style named ABC. Example: plackname P on row 5
								// without highlight gives P5号塔正常.
								if (IsShareIconMode == false) {
									if (isHightlightMode == false) {
										yyfg = plackname + tagint.ToString() + "号塔" + "正常";//创建外层placemark的name
									}
									else {
										yyfg = plackname + tagint.ToString() + "号塔";
									}
								}
								else {
									yyfg = "ABC";
								}

								// Each placemark is written twice with the same name and text;
								// only the embedded image markup differs between the packed form
								// and the standalone form.
								kmldata = kmldata + conplacemarkname + plackname  + condescriptiontxt;
								kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;


								// Adds one <hr>Header:value</hr> fragment per checked column, in
								// the list's order, read from the header cell and from this row's
								// cell.
								for (int j = 0; j < pointdescriptionarray.Count; j++) {
									description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32((string)pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32((string)pointdescriptionarray[j]), tagint].Value.ToString() + "</hr>";
								}
								// The advertisement text is appended unless the program is
								// registered and checkBox1 is ticked; in that case only a line
								// break is added.
								if (isreg == false) {
									description = description + Environment.NewLine + advertisementtag;
								}
								else if (checkBox1.Checked == false) {
									description = description + Environment.NewLine + advertisementtag;
								}
								else {
									description += Environment.NewLine;
								}

								// The radio buttons pick the converter applied to both
								// coordinates; with none of the three checked, the cell text is
								// written as it is. Longitude comes first, then latitude, joined
								// by a comma.
								if (rB_dmsStyle.Checked == true) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + dmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  +  "," +  dmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + dmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  + "," +  dmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

								}
								else if (rb_dfmne.Checked == true) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + PTKdmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  +  "," + PTKdmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + PTKdmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  +  "," + PTKdmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

								}
								else if (rbDMSLikeDStyle.Checked == true) {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy +RTKdmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  +  "," + RTKdmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + RTKdmf2d( dataGridView1[LongitudeColumn, tagint].Value.ToString())  +  "," + RTKdmf2d( dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

								}
								else {
									kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tagint].Value.ToString() + "," + dataGridView1[LatitudeColumn, tagint].Value.ToString() + qjzbsj;

									kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tagint].Value.ToString() + "," + dataGridView1[LatitudeColumn, tagint].Value.ToString() + qjzbsj;

								}
							}
							
							// Cleared here so the next row starts its description empty; this also
							// runs for a row whose coordinates were blank.
							description = "";

							// Each style value is resolved in the same order: the unselected combo
							// entry uses the control's value, a non-blank cell overrides it, and a
							// blank cell falls back to the control.
							if (NormalIconColorcomboBox7.Text == "未选定") {
								NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
							}
							else if (dataGridView1[NormalIconColor, tagint].Value.ToString().Trim() != "") {
								// With checkBox5 ticked, the cell is mapped through
								// getColorFromLevelNumber instead of being used as the color text.
								if (checkBox5.Checked == true) {
									NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, tagint].Value.ToString());
								}
								else {
									NormalIconColord = dataGridView1[NormalIconColor, tagint].Value.ToString();
								}
							}
							else {
								NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
							}

							if (NormalIconScalcomboBox6.Text == "未选定") {
								NormalIconScald = NormalIconScale.Value.ToString();
							}
							else if (dataGridView1[NormalIconScal, tagint].Value.ToString().Trim() != "") {
								if (checkBox6.Checked == true) {
									// Turns the cell into an increment on the base scale, computed
									// as base + cell / numericUpDown8 * numericUpDown6 from left
									// to right. Example: base 1, cell 50, numericUpDown8 100 and
									// numericUpDown6 2 give 1 + 0.5 * 2 = 2. A non-numeric cell
									// makes decimal.Parse throw, and a zero numericUpDown8 divides
									// by zero; either ends the export, and finally re-enables the
									// button.
									NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, tagint].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
								}
								else {
									NormalIconScald = NormalIconScale.Value.ToString();
								}
							}
							else {
								if (checkBox6.Checked == true) {
									// With checkBox6 ticked, a blank cell gives scale 0.0 rather
									// than the base scale.
									NormalIconScald = "0.0";
								}
								else {
									NormalIconScald = NormalIconScale.Value.ToString();
								}
							}

							if (NormalIconHrefcomboBox5.Text == "未选定") {
								// The icon path is the string kept in the Tag of the preview
								// control's background image.
								NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
							}
							else if (dataGridView1[NormalIconHref, tagint].Value.ToString().Trim() != "") {
								NormalIconHrefd = dataGridView1[NormalIconHref, tagint].Value.ToString();
							}
							else {

								NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
							}
							if (NormalLabelColorcomboBox1.Text == "未选定") {
								NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
							}
							else if (dataGridView1[NormalLabelColor, tagint].Value.ToString().Trim() != "") {
								NormalLabelColord = dataGridView1[NormalLabelColor, tagint].Value.ToString();
							}
							else {
								NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
							}

							// Here checkBox6 only lets the cell choose between the base label
							// scale (non-blank cell) and 0.0 (blank cell); the cell's own value is
							// not used.
							if (NormalLabelScalcomboBox3.Text == "未选定") {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							}
							else if (checkBox6.Checked == true) {
								if (dataGridView1[NormalLabelScal, tagint].Value.ToString().Trim() != "") {
									NormalLabelScald = NormalLabelScale.Value.ToString();
								}
								else {
									NormalLabelScald = "0.0";
								}
							}
							else {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							}

							// Highlight values are resolved in the same order as the normal ones,
							// without the level or scaling options.
							if (HighlightIconColorcomboBox9.Text == "未选定") {
								HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
							}
							else if (dataGridView1[HighlightIconColor, tagint].Value.ToString().Trim() != "") {
								HighlightIconColord = dataGridView1[HighlightIconColor, tagint].Value.ToString();
							}
							else {
								HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
							}

							if (HighlightIconScalecomboBox8.Text == "未选定") {
								HighlightIconScaled = HiglightIconScal.Value.ToString();
							}
							else if (dataGridView1[HighlightIconScale, tagint].Value.ToString().Trim() != "") {
								HighlightIconScaled = dataGridView1[HighlightIconScale, tagint].Value.ToString();
							}
							else {
								HighlightIconScaled = HiglightIconScal.Value.ToString();
							}

							if (HighlightIconHrefcomboBox4.Text == "未选定") {
								HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
							}
							else if (dataGridView1[HighlightIconHref, tagint].Value.ToString().Trim() != "") {
								HighlightIconHrefd = dataGridView1[HighlightIconHref, tagint].Value.ToString();
							}
							else {
								HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
							}

							if (HighlightLabelColorcomboBox11.Text == "未选定") {
								HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
							}
							else if (dataGridView1[HighlightLabelColor, tagint].Value.ToString().Trim() != "") {
								HighlightLabelColord = dataGridView1[HighlightLabelColor, tagint].Value.ToString();
							}
							else {
								HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
							}

							if (HighlightLabelScalecomboBox10.Text == "未选定") {
								HighlightLabelScaled = HiglightLabelScal.Value.ToString();
							}
							else if (dataGridView1[HighlightLabelScale, tagint].Value.ToString().Trim() != "") {
								HighlightLabelScaled = dataGridView1[HighlightLabelScale, tagint].Value.ToString();
							}
							else {
								HighlightLabelScaled = HiglightLabelScal.Value.ToString();
							}

							// Shared mode assigns rather than appends, so IconSyle ends up holding
							// a single style named ABC built from the controls alone; the per-row
							// values resolved above do not enter it.
							if (ShareIconCheckedBox.Checked == true) {
								if (isHightlightMode == true) {
									IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
								}
								else {
									IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
								}
							}
							else {
								// Per-row mode appends styles named after the placemark and the
								// row. With highlight, it adds the entry from creatzdyiconfrom
								// plus a 正常 and a 高亮 style; without highlight, it adds only the 正常
								// style, which is the name yyfg points to.
								if (isHightlightMode == true) {

									IconSyle = IconSyle + creatzdyiconfrom(plackname + tagint.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

								}
								else {

									IconSyle += creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);

								}
							}
						}
					}
					else {
						// Wraps the run built so far in a Folder named after the previous
						// category, escaped for XML.
						kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
						kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
						temp1 = dataGridView1[kindtag, tagint].Value.ToString();
						// pointcolect gathers all closed Folders and pointcolect2 their standalone
						// form. The last one is closed after the loop.
						pointcolect.Append(kmldata);
						pointcolect2.Append(kmldata2);
						// Null works as well as empty here, because string concatenation in C#
						// treats null as empty.
						kmldata = null;
						kmldata2 = null;
						// Steps back one row so that the loop's increment revisits this row, which
						// now matches the new temp1. Example: categories A, A, B, A give Folders
						// A, B, A in that order, so a category that comes back later gets a second
						// Folder.
						tagint--;
					}
				}
				// Closes the final run, since no differing row follows it inside the loop.
				kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
				kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
				pointcolect.Append(kmldata);
				pointcolect2.Append(kmldata2);
				// The packed document is built from pointcolect, gathered from kmldata. The
				// standalone one is built from pointcolect2, gathered from kmldata2.
				kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";

				kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + pointcolect2.ToString() + "</Document></kml>";
				// The comparison is exact and case-sensitive: out.txt becomes out.txt.kml and
				// out.KML becomes out.KML.kml. The KMZ path then swaps only that last extension,
				// for example out.txt.kmz.
				if (Path.GetExtension(savefile) != ".kml") {
					savefile += ".kml";
				}
				// The packed text is written to disk only so it can be zipped; it is replaced
				// below.
				File.WriteAllText(savefile, kmldata3, System.Text.Encoding.UTF8);//创建kml文件

				pics.Add(savefile);//把创建的kml文件添加到打包用的序列中

				ZipFile zip = new ZipFile();
				var picsconvert = pics.OfType<string>();
				// Every path in pics, plus the KML just written, goes into the archive under a
				// folder named files.
				zip.AddFiles(picsconvert, @"files");//往包里增加文件
				zip.Save(Path.ChangeExtension(savefile, ".kmz"));//创建kmz文件包，所有文件均在此文件包里
				// Deleting and rewriting at the same path leaves the standalone form on disk next
				// to the .kmz.
				File.Delete(savefile);//删除kml文件
				File.WriteAllText(savefile, kmldata2, System.Text.Encoding.UTF8);//重新创建kml文件
				// Emptied so the next export does not zip this export's files again.
				pics.Clear();//清空列表
				picsconvert = pics.OfType<string>();
			}
			else {
				// Without a category, this loop runs through RowCount, so the grid's last row is
				// included, and all placemarks go straight into the Document.
				for (int tagint = LonLatStartRow - 1; tagint < dataGridView1.RowCount; tagint++) {

					// Here the null and blank checks guard the whole row, so a row without
					// coordinates adds no style either.
					if (dataGridView1[LongitudeColumn, tagint].Value != null && dataGridView1[LongitudeColumn, tagint].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, tagint].Value.ToString().Trim() != "") {
						plackname = creatpointname(tagint);
						if (IsShareIconMode == false) {
							if (isHightlightMode == false) {
								yyfg = plackname + tagint.ToString() + "号塔" + "正常";//创建外层placemark的name
							}
							else {
								yyfg = plackname + tagint.ToString() + "号塔";
							}


						}
						else {
							yyfg = "ABC";

						}

						kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
						kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

						for (int j = 0; j < pointdescriptionarray.Count; j++) {
							description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32((string)pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32((string)pointdescriptionarray[j]), tagint].Value.ToString() + "</hr>";
						}
						// Unlike grouped mode, nothing is added to the description when the
						// advertisement is left out.
						if (isreg == false) {
							description = description + Environment.NewLine + advertisementtag;
						}
						else if (checkBox1.Checked == false) {
							description = description + Environment.NewLine + advertisementtag;
						}


						// Coordinates are converted exactly as in grouped mode, longitude first.
						if (rB_dmsStyle.Checked == true) {
							kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

							kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

						}
						else if (rb_dfmne.Checked == true) {

							kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

							kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

						}
						else if (rbDMSLikeDStyle.Checked == true) {

							kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

							kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tagint].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tagint].Value.ToString()) + qjzbsj;

						}
						else {

							kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tagint) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tagint].Value.ToString() + "," + dataGridView1[LatitudeColumn, tagint].Value.ToString() + qjzbsj;

							kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tagint) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tagint].Value.ToString() + "," + dataGridView1[LatitudeColumn, tagint].Value.ToString() + qjzbsj;

						}

						description = "";
						// Style values are resolved exactly as in grouped mode, including the
						// checkBox5 color mapping and the checkBox6 scale rules.
						if (NormalIconColorcomboBox7.Text == "未选定") {
							NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
						}
						else if (dataGridView1[NormalIconColor, tagint].Value.ToString().Trim() != "") {
							if (checkBox5.Checked == true) {
								NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, tagint].Value.ToString());
							}
							else {
								NormalIconColord = dataGridView1[NormalIconColor, tagint].Value.ToString();
							}
						}
						else {
							NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
						}


						if (NormalIconScalcomboBox6.Text == "未选定") {
							NormalIconScald = NormalIconScale.Value.ToString();
						}
						else if (dataGridView1[NormalIconScal, tagint].Value.ToString().Trim() != "") {
							if (checkBox6.Checked == true) {
								NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, tagint].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
							}
							else {
								NormalIconScald = NormalIconScale.Value.ToString();
							}
						}
						else {
							if (checkBox6.Checked == true) {
								NormalIconScald = "0.0";
							}
							else {
								NormalIconScald = NormalIconScale.Value.ToString();
							}
						}

						if (NormalIconHrefcomboBox5.Text == "未选定") {
							NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
						}
						else if (dataGridView1[NormalIconHref, tagint].Value.ToString().Trim() != "") {
							NormalIconHrefd = dataGridView1[NormalIconHref, tagint].Value.ToString();
						}
						else {

							NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
						}
						if (NormalLabelColorcomboBox1.Text == "未选定") {
							NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
						}
						else if (dataGridView1[NormalLabelColor, tagint].Value.ToString().Trim() != "") {
							NormalLabelColord = dataGridView1[NormalLabelColor, tagint].Value.ToString();
						}
						else {
							NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
						}


						if (NormalLabelScalcomboBox3.Text == "未选定") {
							NormalLabelScald = NormalLabelScale.Value.ToString();
						}
						else if (checkBox6.Checked == true) {
							if (dataGridView1[NormalLabelScal, tagint].Value.ToString().Trim() != "") {
								NormalLabelScald = NormalLabelScale.Value.ToString();
							}
							else {
								NormalLabelScald = "0.0";
							}
						}
						else {
							NormalLabelScald = NormalLabelScale.Value.ToString();
						}

						if (HighlightIconColorcomboBox9.Text == "未选定") {
							HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
						}
						else if (dataGridView1[HighlightIconColor, tagint].Value.ToString().Trim() != "") {
							HighlightIconColord = dataGridView1[HighlightIconColor, tagint].Value.ToString();
						}
						else {
							HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
						}

						if (HighlightIconScalecomboBox8.Text == "未选定") {
							HighlightIconScaled = HiglightIconScal.Value.ToString();
						}
						else if (dataGridView1[HighlightIconScale, tagint].Value.ToString().Trim() != "") {
							HighlightIconScaled = dataGridView1[HighlightIconScale, tagint].Value.ToString();
						}
						else {
							HighlightIconScaled = HiglightIconScal.Value.ToString();
						}

						if (HighlightIconHrefcomboBox4.Text == "未选定") {
							HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
						}
						else if (dataGridView1[HighlightIconHref, tagint].Value.ToString().Trim() != "") {
							HighlightIconHrefd = dataGridView1[HighlightIconHref, tagint].Value.ToString();
						}
						else {
							HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
						}

						if (HighlightLabelColorcomboBox11.Text == "未选定") {
							HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
						}
						else if (dataGridView1[HighlightLabelColor, tagint].Value.ToString().Trim() != "") {
							HighlightLabelColord = dataGridView1[HighlightLabelColor, tagint].Value.ToString();
						}
						else {
							HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
						}

						if (HighlightLabelScalecomboBox10.Text == "未选定") {
							HighlightLabelScaled = HiglightLabelScal.Value.ToString();
						}
						else if (dataGridView1[HighlightLabelScale, tagint].Value.ToString().Trim() != "") {
							HighlightLabelScaled = dataGridView1[HighlightLabelScale, tagint].Value.ToString();
						}
						else {
							HighlightLabelScaled = HiglightLabelScal.Value.ToString();
						}
						// Shared mode again replaces IconSyle with the single ABC style on every
						// row, while per-row mode appends.
						if (ShareIconCheckedBox.Checked == true) {
							if (isHightlightMode == true) {
								IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
							}
							else {
								IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
							}
						}
						else {
							if (isHightlightMode == true) {
								IconSyle = IconSyle + creatzdyiconfrom(plackname + tagint.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
							}
							else {

								IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + tagint.ToString() + "号塔" + "正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
							}
						}
					}
			}
				saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
				// Uses the same header and styles as grouped mode; the packed and standalone
				// bodies differ only in their image markup.
				kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + kmldata + "</Document></kml>";
				kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";
				if (Path.GetExtension(savefile) != ".kml") {
					savefile += ".kml";
				}
				// The same write, zip, delete and rewrite order as in grouped mode leaves the .kmz
				// and the standalone .kml side by side.
				File.WriteAllText(savefile, kmldata, System.Text.Encoding.UTF8);//创建kml文件

				pics.Add(savefile);//把创建的kml文件添加到打包用的序列中

				ZipFile zip = new ZipFile();
				var picsconvert = pics.OfType<string>();
				zip.AddFiles(picsconvert, @"files");//往包里增加文件
				zip.Save(Path.ChangeExtension(savefile, ".kmz"));//创建kmz文件包，所有文件均在此文件包里
				File.Delete(savefile);//删除kml文件
				File.WriteAllText(savefile, kmldata2, System.Text.Encoding.UTF8);//重新创建kml文件
				// Emptied so the next export starts with no files to pack.
				pics.Clear();//清空列表
				picsconvert = pics.OfType<string>();

			}
			}
			finally {
				// Re-enabled when the export ends, also after an exception.
				button3.Enabled = true;
			}
		}
	}
}
