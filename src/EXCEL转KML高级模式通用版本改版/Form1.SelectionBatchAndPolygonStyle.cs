/*
 * Handlers behind a WinForms form that select or invert items in two checked lists, copy
 * radio-button states into flags, and convert spreadsheet or CSV files into KML. button17 loads
 * one file into the grid, adds a "无" column, refills every column chooser from the grid headers
 * and preselects the last column in most of them. The batch walkers call openxls or opencsv for
 * each file so the grid holds that file's table before the checked create methods read it; this
 * order must be kept. The rest builds KML polygon Style and Placemark text and computes a
 * polygon's centroid, area and perimeter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
namespace EXCEL转KML高级模式通用版本改版
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		//定义model文件路径值
		private void button13_Click(object sender, System.EventArgs e)
		{
			// Checks every item in the inner-text column list; same work as checkalltext.
			for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
			{
				IconInnerTextColumns.SetItemChecked(i, true);
			}
		}
		public void checkalltext()
		{
			for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
			{
				IconInnerTextColumns.SetItemChecked(i, true);
			}
		}
		/// <summary>
		/// Checks items from index j to the end and leaves earlier items as they were; a j at or
		/// past Count does nothing.
		/// </summary>
		public void checkalltextfromnumber(int j)
		{
			for (int i = j; i < IconInnerTextColumns.Items.Count; i++)
			{
				IconInnerTextColumns.SetItemChecked(i, true);
			}
		}
		private void button12_Click(object sender, System.EventArgs e)
		{
			// Flips each item, so checked items become unchecked and the rest become checked.
			for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
			{
				if (IconInnerTextColumns.GetItemChecked(i))
				{
					IconInnerTextColumns.SetItemChecked(i, false);
				}
				else
				{
					IconInnerTextColumns.SetItemChecked(i, true);
				}
			}
		}
		private void button15_Click(object sender, System.EventArgs e)
		{
			// Checks every item in the inner-image column list.
			for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
			{
				IconInnerImageColumns.SetItemChecked(i, true);
			}
		}
		private void button14_Click(object sender, System.EventArgs e)
		{
			// Inverts the checked state of every inner-image item, as button12 does for the text
			// list.
			for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
			{
				if (IconInnerImageColumns.GetItemChecked(i))
				{
					IconInnerImageColumns.SetItemChecked(i, false);
				}
				else
				{
					IconInnerImageColumns.SetItemChecked(i, true);
				}
			}
		}
		private void button1_Click_1(object sender, System.EventArgs e)
		{
			// Opens the about window modeless, so the main form stays usable.
			KML处理专家.关于 xk = new KML处理专家.关于();
			xk.Show();
		}
		private void checkBox1_CheckedChanged_1(object sender, System.EventArgs e)
		{
		}
		private void InSameColumnradioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged also fires when another button in the group takes the check, so the
			// flag is cleared as well as set.
			if (InSameColumnradioButton.Checked == true)
			{
				isSameColumn = true;
			}
			else
			{
				isSameColumn = false;
			}
		}
		private void InSameColumnradioButtonAndName_CheckedChanged(object sender, System.EventArgs e)
		{
			if (InSameColumnradioButtonAndName.Checked == true)
			{
				isSameColumAndName = true;
			}
			else
			{
				isSameColumAndName = false;
			}
		}
		private void InSameRowradioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			if (InSameRowradioButton2.Checked == true)
			{
				isSameRow = true;
			}
			else
			{
				isSameRow = false;
			}
		}
		private void radioButton1isinsamexls_CheckedChanged(object sender, System.EventArgs e)
		{
			// Mirrors the radio button into isinsamexls on both check and uncheck.
			if (radioButton1isinsamexls.Checked)
				isinsamexls = true;
			else
				isinsamexls = false;
		}
		private void button16_Click(object sender, System.EventArgs e)
		{
			// Nothing is converted if the dialog is cancelled.
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				searthxlstokml(folderBrowserDialog1.SelectedPath);
			}
		}
		/// <summary>
		/// Walks the folder depth-first. It converts each file whose name ends in .xls in any
		/// letter case (.xlsx is not matched) before descending into subfolders. Each table is
		/// loaded into the grid, and the checked outputs are written next to it as name.kml,
		/// name线段.kml and name线条.kml. The lines, with their styles, are also added to tempkmlline.
		/// </summary>
		public void searthxlstokml(string filefoldera)
		{
			DirectoryInfo folderinfo = new DirectoryInfo(filefoldera);
			FileInfo[] Allfiles = folderinfo.GetFiles();
			foreach (FileInfo d in Allfiles)
			{
				if (d.FullName.ToLower().EndsWith(".xls"))
				{

					openxls(d.FullName);
					if (checkBox2.Checked)
					{
						// ChangeExtension swaps .xls for .kml, so a.xls gives a.kml in the same
						// folder.
						createpoint20151213(Path.ChangeExtension(d.FullName, ".kml"));
					}
					if (isconnectotherline.Checked)
					{
						// The bridge output goes to the folder that holds the source file.
						createbridge(Path.GetDirectoryName(d.FullName));
					}
					if (checkBox4.Checked)
					{
						// For C:\d\a.xls this builds C:\d//a线段.kml.
						createline20151208(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线段.kml");
						// linestyletxt and linecolcet are read after the call returns, so the text
						// appended is whatever they hold at that point.
						tempkmlline += linestyletxt + linecolcet;
					}
					if (checkBox3.Checked)
					{
						creatline(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线条.kml");
						tempkmlline += linestyletxt + kmldata;
					}
					// xlscount is not reset in this method, so the button caption keeps counting
					// across runs.
					xlscount++;
					button16.Text = xlscount.ToString();
				}
			}

			{
				// Subfolders are visited only after every file of the current folder, so recursion
				// goes as deep as the folder tree.
				DirectoryInfo[] DhsubDir = folderinfo.GetDirectories();
				foreach (DirectoryInfo dir in DhsubDir)
				{
					searthxlstokml(dir.FullName);
				}
			}
		}
		/// <summary>
		/// CSV twin of searthxlstokml: it uses opencsv, createpoint and createlinesegment, appends
		/// nothing to tempkmlline, and shares the xlscount caption counter.
		/// </summary>
		public void searthcsvtokml(string filefoldera)
		{
			DirectoryInfo folderinfo = new DirectoryInfo(filefoldera);
			FileInfo[] Allfiles = folderinfo.GetFiles();
			foreach (FileInfo d in Allfiles)
			{
				if (d.FullName.ToLower().EndsWith(".csv"))
				{

					opencsv(d.FullName);
					if (checkBox2.Checked)
					{
						createpoint(Path.ChangeExtension(d.FullName, ".kml"));
					}
					if (isconnectotherline.Checked)
					{
						createbridge(Path.GetDirectoryName(d.FullName));
					}
					if (checkBox4.Checked)
					{
						createlinesegment(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线段.kml");
					}
					if (checkBox3.Checked)
					{
						creatline(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线条.kml");
					}
					xlscount++;
					button16.Text = xlscount.ToString();
				}
			}

			{
				DirectoryInfo[] DhsubDir = folderinfo.GetDirectories();
				foreach (DirectoryInfo dir in DhsubDir)
				{
					searthcsvtokml(dir.FullName);
				}
			}
		}
		private void button17_Click(object sender, System.EventArgs e)
		{
			listBox1.Items.Clear();
			// Filter index 1 shows .xls files and index 2 shows .csv files.
			openFileDialog1.Filter = "EXCEL文件|*.xls|CSV文件|*.csv";
			if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.filename = this.openFileDialog1.FileName;
				// The name is lower-cased first, so A.XLS and a.csv are matched too.
				if (filename.ToLower().EndsWith(".xls"))
				{
					GetDataFromExcelWithAppointSheetName(filename);
				}
				else if (filename.ToLower().EndsWith(".csv"))
				{
					GetDataSetFromCSV(Directory.GetParent(filename).ToString(), Path.GetFileName(filename));
				}
				((System.Data.DataTable)dataGridView1.DataSource).Columns.Add("无");
				// Mono's DataGridView makes no column for a column added to its bound table: bind again.
				object 数据源 = dataGridView1.DataSource; dataGridView1.DataSource = null; dataGridView1.DataSource = 数据源;
				// Choosers are cleared first so that loading another file does not duplicate
				// entries.
				NormalIconScalcomboBox6.Items.Clear();
				NormalIconColorcomboBox7.Items.Clear();
				NormalIconHrefcomboBox5.Items.Clear();

				NormalLabelColorcomboBox1.Items.Clear();
				NormalLabelScalcomboBox3.Items.Clear();

				NormalLineColorcomboBox13.Items.Clear();
				NormalLineColorcomboBox13.Items.Clear();
				NormalLineScalecomboBox12.Items.Clear();

				HighlightIconColorcomboBox9.Items.Clear();
				HighlightIconHrefcomboBox4.Items.Clear();
				HighlightIconScalecomboBox8.Items.Clear();

				HighlightLabelColorcomboBox11.Items.Clear();
				HighlightLabelScalecomboBox10.Items.Clear();


				HighlightLineColorcomboBox15.Items.Clear();
				HightlightLineScalecomboBox14.Items.Clear();
				targetexcelnamecomboBox1.Items.Clear();
				LatitudeColumncomboBox1.Items.Clear();
				LongitudeColumncomboBox1.Items.Clear();
				LatitudeColumncomboBox2.Items.Clear();
				LongitudeColumncomboBox2.Items.Clear();
				IconNameColumns.Items.Clear();
				IconInnerTextColumns.Items.Clear();
				IconInnerImageColumns.Items.Clear();
				ModelColumnscomboBox1.Items.Clear();
				// DatagridViewHeadText receives the headers as well and is not cleared in this
				// method.
				for (int i = 0; i < dataGridView1.Columns.Count; i++)
				{
					DatagridViewHeadText.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					NormalIconScalcomboBox6.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					NormalIconColorcomboBox7.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					NormalIconHrefcomboBox5.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					NormalLabelColorcomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					NormalLabelScalcomboBox3.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());


					NormalLineColorcomboBox13.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					NormalLineScalecomboBox12.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					HighlightIconColorcomboBox9.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					HighlightIconHrefcomboBox4.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					HighlightIconScalecomboBox8.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());


					HighlightLabelColorcomboBox11.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					HighlightLabelScalecomboBox10.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());



					HighlightLineColorcomboBox15.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					HightlightLineScalecomboBox14.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					targetexcelnamecomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					LatitudeColumncomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					LongitudeColumncomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					LatitudeColumncomboBox2.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					LongitudeColumncomboBox2.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					IconNameColumns.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					IconInnerTextColumns.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());

					IconInnerImageColumns.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
					ModelColumnscomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());


				}
				// Count - 1 picks the last grid column; with four columns the index is 3. The
				// second latitude and longitude boxes, IconNameColumns and
				// targetexcelnamecomboBox1 are filled but not preselected.
				LatitudeColumncomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;
				LongitudeColumncomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalIconColorcomboBox7.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalIconHrefcomboBox5.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalIconScalcomboBox6.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalLabelColorcomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalLabelScalcomboBox3.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightIconColorcomboBox9.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightIconHrefcomboBox4.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightIconScalecomboBox8.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightLabelColorcomboBox11.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightLabelScalecomboBox10.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalLineColorcomboBox13.SelectedIndex = dataGridView1.Columns.Count - 1;
				NormalLineScalecomboBox12.SelectedIndex = dataGridView1.Columns.Count - 1;
				HighlightLineColorcomboBox15.SelectedIndex = dataGridView1.Columns.Count - 1;
				HightlightLineScalecomboBox14.SelectedIndex = dataGridView1.Columns.Count - 1;
				ModelColumnscomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;

				// The flag is set after a CSV load as well.
				isXlsFileOpen = true;
			}
		}
		private void NormalLineColorButton8_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The chosen colour is kept only as the button's BackColor.
				NormalLineColorButton8.BackColor = colorDialog1.Color;

			}
		}
		private void HighLightLineColorbutton9_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				HighLightLineColorbutton9.BackColor = colorDialog1.Color;

			}
		}
		private void LatitudeColumncomboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the column index, not the header text.
			LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

		}
		/// <summary>
		/// Inserts the values as given, so they must already be valid KML text.
		/// creatpolygonStyle("s1","ff0000ff","2","7f00ff00") returns &lt;Style
		/// id="s1"&gt;&lt;LineStyle&gt;&lt;color&gt;ff0000ff&lt;/color&gt;&lt;width&gt;2&lt;/width&gt;&lt;/LineStyle&gt;&lt;PolyStyle&gt;&lt;color&gt;7f00ff00&lt;/color&gt;&lt;/PolyStyle&gt;&lt;/Style&gt;.
		/// </summary>
		public string creatpolygonStyle(string id, string linecolor, string linewidth, string polystylecolor)
		{
			string temp;
			temp = "<Style id=\"" + id + "\">";

			temp += "<LineStyle><color>" + linecolor + "</color><width>" + linewidth + "</width></LineStyle>";

			temp += "<PolyStyle><color>" + polystylecolor + "</color></PolyStyle></Style>";

			return temp;
		}
		/// <summary>
		/// Pass styleurl without '#', because one is prepended. coordnates goes into a single outer
		/// LinearRing, so no holes are written, and no text is escaped.
		/// </summary>
		public string creatpolygonplacemark(string pname, string pdesc, string styleurl, string altmode, string coordnates)
		{
			string temp;
			temp = "<Placemark><name>" + pname + "</name>";

			temp += "<description>" + pdesc + "</description>";
			temp += "<styleUrl>#" + styleurl + "</styleUrl>";
			temp += "<Polygon><extrude>1</extrude><tessellate>1</tessellate><altitudeMode>" + altmode + "</altitudeMode><outerBoundaryIs><LinearRing><coordinates>" + coordnates + "</coordinates></LinearRing></outerBoundaryIs></Polygon>";
			temp += "</Placemark>";
			return temp;
		}
		public void getcoordinatesfromgrid(System.Windows.Forms.DataGridView dgv, int row)
		{
		}

		/// <summary>
		/// Shoelace method over the first n points of p, which must have at least n entries. It
		/// returns 1 when n &lt; 3 and leaves every output untouched. It returns 2 when the signed
		/// area is zero, with area set to 0. It returns 0 on success. For the square
		/// (0,0),(1,0),(1,1),(0,1) the code gives s = 2, area = 1, Centroid (0.5,0.5) and length 4.
		/// </summary>
		private int polyCentriod(PointF[] p, int n, ref PointF Centroid, ref float area, ref float length)
		{
			//对任意一个多边形
			//需要知道：
			//多边形顶点排列方式，假设按多边形走一圈为正
			//多边形边数N：N
			//多边形的每个点的坐标:p[n]
			//获得该多边形面积area,以及中心点坐标Centroid

			float s = 0;
			//多边形重心的x坐标
			float x = 0;
			//多边形重心的y坐标
			float y = 0;
			// Fewer than three points cannot enclose an area.
			if (n < 3) return 1;
			// T starts at the last vertex, so the first edge runs from p[n-1] to p[0] and closes
			// the ring without a repeated point.
			int T = n - 1;
			float areatemp = 0;
			float lengthtemp = 0;
			for (int i = 0; i < n; i++)
			{
				float d = 0;
				// Cross product of the edge ends. Its sign follows the winding, positive for
				// counter-clockwise points in a y-up frame.
				d = p[T].X * p[i].Y - p[i].X * p[T].Y;
				s += d;
				//计算重心坐标，由于重心坐标计算时必须用原始面积，所以这一块也不能在一循环计算
				x += (p[i].X + p[T].X) * d;
				// Both sums are weighted by the same d. Dividing by 3*s later cancels the winding
				// sign, so the centroid is the same for either order.
				y += (p[i].Y + p[T].Y) * d;
				//计算周长
				lengthtemp += Convert.ToSingle(Math.Sqrt(Convert.ToDouble((p[i].X - p[T].X) * (p[i].X - p[T].X)
																			   + (p[i].Y - p[T].Y) * (p[i].Y - p[T].Y))));
				//最后，把自身作为起始点传递给下一个i在使用
				T = i;
			}
			area = s / 2; ;
			// s == 0 means collinear or self-cancelling points, and the division is skipped.
			if (s != 0)
			{
				Centroid.X = (float)(x / (3 * s));
				Centroid.Y = (float)(y / (3 * s));
				length = lengthtemp;
				// Only area is made positive; the centroid already has the right sign.
				if (area < 0) area = -area;
				return 0;
			}
			else
			{
				return 2;
			}
		}
	}
}
