using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
namespace EXCEL转KML高级模式通用版本
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		public string filename;
		public System.Windows.Forms.DataGridView dataGridView1;
		public System.Windows.Forms.ListBox listBox1;
		public System.Windows.Forms.ComboBox NormalIconHrefcomboBox5;
		public System.Windows.Forms.ComboBox NormalIconScalcomboBox6;
		public System.Windows.Forms.ComboBox NormalIconColorcomboBox7;
		public System.Windows.Forms.ComboBox NormalLabelScalcomboBox3;
		public System.Windows.Forms.ComboBox NormalLabelColorcomboBox1;
		public System.Windows.Forms.ComboBox HighlightIconHrefcomboBox4;
		public System.Windows.Forms.ComboBox HighlightIconScalecomboBox8;
		public System.Windows.Forms.ComboBox HighlightIconColorcomboBox9;
		public System.Windows.Forms.ComboBox HighlightLabelScalecomboBox10;
		public System.Windows.Forms.ComboBox HighlightLabelColorcomboBox11;
		public System.Windows.Forms.ComboBox HightlightLineScalecomboBox14;
		public System.Windows.Forms.ComboBox HighlightLineColorcomboBox15;
		public System.Windows.Forms.ComboBox NormalLineScalecomboBox12;
		public System.Windows.Forms.ComboBox NormalLineColorcomboBox13;
		public System.Windows.Forms.Button HighLightLineColorbutton9;
		public System.Windows.Forms.Button NormalLineColorButton8;
		public System.Windows.Forms.ColorDialog colorDialog1;
		public System.Windows.Forms.CheckedListBox IconInnerImageColumns;
		public System.Windows.Forms.CheckedListBox IconInnerTextColumns;
		public System.Windows.Forms.CheckedListBox IconNameColumns;
		public System.Windows.Forms.TextBox textBox6;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.ComboBox LatitudeColumncomboBox1;
		public System.Windows.Forms.ComboBox LongitudeColumncomboBox1;
		public System.Windows.Forms.TextBox ModelSourceFoldertextBox2;
		public System.Windows.Forms.ComboBox ModelColumnscomboBox1;
		public System.Windows.Forms.Button CreatModelButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		public System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		public System.Windows.Forms.CheckBox HighlightModeCheckedBox;
		public System.Windows.Forms.TextBox ShareModePathtextBox2;
		public System.Windows.Forms.CheckBox ShareModelcheckBox1;
		public bool isXlsFileOpen = false;
		public int TablehasLonStart;
		public int LonLatStartRow;
		public int LongitudeColumn;
		public int LatitudeColumn;
		public System.Windows.Forms.ComboBox LatitudeColumncomboBox2;
		public System.Windows.Forms.ComboBox LongitudeColumncomboBox2;
		public System.Windows.Forms.RadioButton InSameRowradioButton2;
		public System.Windows.Forms.RadioButton InSameColumnradioButton;
		public System.Windows.Forms.Button button16;
		public System.Windows.Forms.ComboBox targetexcelnamecomboBox1;
		public System.Windows.Forms.CheckBox isconnectotherline;
		public System.Windows.Forms.CheckBox checkBox2;
		public System.Windows.Forms.CheckBox checkBox3;
		public System.Windows.Forms.CheckBox checkBox4;
		public int NormalIconColor;
		public int NormalIconScal;
		public int HighlightIconColor;
		public int HighlightLabelColor;
		public int NormalIconHref;
		public int HighlightIconHref;
		public int NormalLabelScal;
		public int HighlightIconScale;
		public int NormalLabelColor;
		public int HighlightLabelScale;
		private string description;
		private string yyfg;
		private string IconSyle;
		private string kmldata;
		public string plackname;
		public string modelHeadingText;
		public int NormalLineColor;
		public int NormalLineScale;
		public int HighlightLineColor;
		public int HighlightLineScale;
		public System.Windows.Forms.RadioButton radioButton1isinsamexls;
		public int modelHeadingIndex;

		public System.Windows.Forms.CheckBox checkBox5DMS;
		public System.Windows.Forms.RadioButton InSameColumnradioButtonAndName;
		public System.Windows.Forms.CheckBox PTKcheckBox5;
		public System.Windows.Forms.ComboBox modelHeadingcomboBox2;
		public bool isreg=false;
		public bool cantuse=false;
		public System.Collections.Generic.List<System.Drawing.PointF> p;
		/// <summary>
		/// Splits the text form of decimal degrees into whole degrees, whole minutes and rounded
		/// seconds. For example, 30.5125 gives 30°30′45″. Splitting on '.' assumes the current
		/// culture writes a dot as the decimal separator.
		/// </summary>
		private string ConvertLogLatToString(double lon)
		{
			
			string logreturn = null;
			string templogs = lon.ToString();
			string[] temps = templogs.Split('.');
			logreturn = logreturn + temps[0] + "°";
			double dftxt3;
			dftxt3 = (lon - System.Convert.ToDouble(temps[0])) * 60;
			string[] tepms2 = dftxt3.ToString().Split('.');
			logreturn = logreturn + tepms2[0] + "′";
		
			// When the minutes come out whole, as 116.25 giving 15, there is no fraction, so no
			// seconds part is written.
			if(tepms2.Length>1)
			{
				double re1 = Math.Round((dftxt3 - System.Convert.ToDouble(tepms2[0])) * 60, 0);
				logreturn = logreturn + re1.ToString() + "″";
			}
			return logreturn;
		}
		//定义model文件路径值
		string modelforldertemp;
		string modelforlder;
		string modelcollection;
		string modellatlon;
		bool isSameRow;
		bool isinsamexls;
		bool isSameColumAndName;
		int xlscount;
		public System.Collections.ArrayList DatagridViewHeadText = new System.Collections.ArrayList();
		public System.Collections.ArrayList pointnamearray = new System.Collections.ArrayList();
		public System.Collections.ArrayList pointdescriptionarray = new System.Collections.ArrayList();
		public System.Collections.ArrayList pointpicturearray = new System.Collections.ArrayList();
		WindowsApplication1.KML转换类 km = new WindowsApplication1.KML转换类();
		/// <summary>
		/// Builds a .kmz at savepath, with its extension changed to .kmz. The archive holds one
		/// model placemark per usable row, the models, their textures and the .kml. All settings
		/// are read from the controls and per-run state is cleared before any row is read.
		/// Non-numeric text in the row boxes makes Convert.ToInt32 throw.
		/// </summary>
		public void CreatModelButton_Click(object sender, System.EventArgs e, string savepath)
		{
			if (cantuse)
			{
				MessageBox.Show("限止使用此功能,注册后才能使用");
				return;
			}
			// The button stays disabled while the archive is built and is re-enabled at the end.
			CreatModelButton.Enabled = false;
			//赋值数据

			TablehasLonStart = System.Convert.ToInt32(textBox1.Text);
			LonLatStartRow = System.Convert.ToInt32(textBox6.Text) - 1;
			LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
			LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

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
			modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;

			//清空类存储数据
			pointnamearray.Clear();
			pointdescriptionarray.Clear();
			pointpicturearray.Clear();

			description = "";
			yyfg = "";
			kmldata = "";
			IconSyle = "";
			plackname = "";
			modelist.Clear();
			modelcollection="";
			//允许获得点名
			for (int i = 0; i < IconNameColumns.Items.Count; i++)
			{
				if (IconNameColumns.GetItemChecked(i))
				{
					pointnamearray.Add(i.ToString());
				}
			}
			for (int i2 = 0; i2 < IconInnerTextColumns.Items.Count; i2++)
			{
				if (IconInnerTextColumns.GetItemChecked(i2))
				{
					pointdescriptionarray.Add(i2.ToString());
				}
			}
			for (int i3 = 0; i3 < IconInnerImageColumns.Items.Count; i3++)
			{
				if (IconInnerImageColumns.GetItemChecked(i3))
				{
					pointpicturearray.Add(i3.ToString());
				}
			}
			// The loop starts at LonLatStartRow - 1, so a row entry of 3 gives LonLatStartRow 2
			// and a first grid index of 1. A row is skipped when its longitude cell is null or
			// blank, or when its model cell reads 无.
			for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount; j++)
			{
				//判断行长度是不是无值
                if (dataGridView1[LongitudeColumn, j].Value != null && dataGridView1[LongitudeColumn, j].Value.ToString().Trim() != ""&&dataGridView1[ModelColumnscomboBox1.SelectedIndex, j].Value.ToString()!="无")
                {
					
					//3D模型部分
					if (isShare3dModel)
					{
						
						//取消输出模型的路径
						modelforldertemp = Path.GetFileName(ShareModePathtextBox2.Text);
						// The shared model is listed once, however many rows use it. An empty path
						// box adds nothing.
						if (!modelist.Contains(ShareModePathtextBox2.Text)&&ShareModePathtextBox2.Text.Trim()!="")
						{
							modelist.Add(ShareModePathtextBox2.Text);
						}
					}
					
					else
					{
						//取消输出模型的路径2
						modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + dataGridView1[ModelColumnscomboBox1.SelectedIndex, j].Value.ToString();
						
						// Each distinct model file is packed once, even when many rows name it.
						// Rows with a blank model cell add no file.
						if (!modelist.Contains(modelforldertemp) && dataGridView1[ModelColumnscomboBox1.SelectedIndex, j].Value.ToString().Trim() != "")
						{
							modelist.Add(modelforldertemp);
						}

						// Only the bare file name goes into the placemark, because the zip puts
						// every file at its root and the href has to be relative to that root.
						modelforldertemp = Path.GetFileName(modelforldertemp);

					}
					plackname = creatpointname(j);

					//判断模型有没有对应的方向
					if (modelHeadingcomboBox2.Text != "无")
					{
						if (dataGridView1[modelHeadingIndex, j].Value.ToString() != "")
						{
							modelHeadingText = dataGridView1[modelHeadingIndex, j].Value.ToString();
						}
						else
						{
							modelHeadingText = "0";
						}
					}
					else
					{
						modelHeadingText = "0";
					}
					//判断3D模型的坐标类型
					if (checkBox5DMS.Checked)
					{
						// Coordinates are written longitude first, then latitude, as KML expects.
						// Both parts go through the same conversion, and the DMS box takes
						// precedence over the PTK box.
						modellatlon = dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString());
						
						// Each model placemark is named after the row's point name with 模型
						// appended.
						modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
					}
					else if (PTKcheckBox5.Checked)
					{modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()), modelHeadingText);

					}
					else
					{  modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString(), modelHeadingText);

					}
					
				}
				}
			//输出坐标谷歌的kml文件
			if (Path.GetExtension(savepath) != ".kml")
			{
				savepath = savepath + ".kml";
			}
			// The document name is the save file's base name. km.modekmlhead has to leave a <name>
			// element open for the closing tag here to match.
			string kmlcontent = km.modekmlhead + System.IO.Path.GetFileNameWithoutExtension(savepath) 
			                   + "</name>" + modelcollection + km.modekmlend;
			File.WriteAllText(savepath, kmlcontent);
			string[] modelpaths = ShareModePathtextBox2.Text.Split('\\');
			// The document is packed together with the models, and it is removed only after the
			// archive is saved.
			modelist.Add(savepath);


			if (isShare3dModel)
			{
		     // Only the name of the .dae's parent folder is taken, not its full path.
		     // C:\m\tree\a.dae gives tree\texture0.png, which resolves against the current
		     // directory. A path with fewer than two parts throws here.
		     modelpaths = ShareModePathtextBox2.Text.Split('\\');
				modelist.Add(modelpaths[modelpaths.Length - 2] + "\\texture0.png");
				modelist.Add(modelpaths[modelpaths.Length - 2] + "\\texture1.png");
				modelist.Add(modelpaths[modelpaths.Length - 2] + "\\texture2.png");
				modelist.Add(modelpaths[modelpaths.Length - 2] + "\\texture3.png");
				modelist.Add(modelpaths[modelpaths.Length - 2] + "\\texture4.png");
			}
			else
			{
				// Five texture files, texture0 to texture4, are always added, whatever models the
				// rows name.
				modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture0.png");
				modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture1.png");
				modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture2.png");
				modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture3.png");
				modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture4.png");
			}
			Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
			var contentsss = modelist.OfType<string>();
			// The empty directory path puts every entry, the .kml included, at the archive root,
			// so all file names share one flat namespace.
			zip.AddFiles(contentsss,"");
			zip.Save(Path.ChangeExtension(savepath,".kmz"));
			// The .kml is only a staging file for the archive and is deleted once the .kmz is
			// written beside it.
			File.Delete(savepath);
			modelist.Clear();
			contentsss = modelist.OfType<string>();
			CreatModelButton.Enabled = true;
		}
		private void button8_Click(object sender, System.EventArgs e)
		{
			if (this.folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				modelforlder = this.folderBrowserDialog1.SelectedPath;
				ModelSourceFoldertextBox2.Text = modelforlder;
			}
		}
		public bool isHightlightMode;
		private System.Collections.ArrayList modelist;
		private bool isShare3dModel;
		private void HighlightModeCheckedBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (HighlightModeCheckedBox.Checked == true)
			{
				isHightlightMode = true;
			}
			else
			{
				isHightlightMode = false;
			}
		}
		private void button9_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "dae模型|*.dae";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
			ShareModePathtextBox2.Text = openFileDialog1.FileName;
			}
		}
		private void ShareModelcheckBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ShareModelcheckBox1.Checked == true)
			{
				isShare3dModel = true;
			}
			else
			{
				isShare3dModel = false;
			}
		}
		private void button10_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < IconNameColumns.Items.Count; i++)
			{
				IconNameColumns.SetItemChecked(i, true);
			}
		}
		/// <summary>
		/// Inverts each item's check state.
		/// </summary>
		private void button11_Click(object sender, System.EventArgs e)
		{
			for (int i = 0; i < IconNameColumns.Items.Count; i++)
			{
				if (IconNameColumns.GetItemChecked(i))
				{
					IconNameColumns.SetItemChecked(i, false);
				}
				else
				{
					IconNameColumns.SetItemChecked(i, true);
				}
			}
		}
		private void button13_Click(object sender, System.EventArgs e)
		{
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
		/// Checks every text column from index j on. A j at or past the item count checks nothing.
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
			for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
			{
				IconInnerImageColumns.SetItemChecked(i, true);
			}
		}
		private void button14_Click(object sender, System.EventArgs e)
		{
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
			KML处理专家.关于 xk = new KML处理专家.关于();
			xk.Show();
		}
		private void checkBox1_CheckedChanged_1(object sender, System.EventArgs e)
		{
		}
		private bool isSameColumn;
		private void InSameColumnradioButton_CheckedChanged(object sender, System.EventArgs e)
		{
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
			if (radioButton1isinsamexls.Checked)
				isinsamexls = true;
			else
				isinsamexls = false;
		}
		private void button16_Click(object sender, System.EventArgs e)
		{
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				searthxlstokml(folderBrowserDialog1.SelectedPath);
			}
		}
		/// <summary>
		/// Walks the folder depth-first. It converts each file whose name ends in .xls in any
		/// letter case (.xlsx is not matched) before descending into subfolders. Each table is
		/// loaded into the grid, and the checked outputs are written next to it as name.kml,
		/// name线段.kml and name线条.kml.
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
						createpoint20151213(Path.ChangeExtension(d.FullName, ".kml"));
					}
					if (isconnectotherline.Checked)
					{
						createbridge(Path.GetDirectoryName(d.FullName));
					}
					if (checkBox4.Checked)
					{
						createline20151208(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线段.kml");
					}
					if (checkBox3.Checked)
					{
						creatline(Path.GetDirectoryName(d.FullName) + "//" + Path.GetFileNameWithoutExtension(d.FullName) + "线条.kml");
					}
					// button16 shows the running count of converted tables.
					xlscount++;
					button16.Text = xlscount.ToString();
				}
			}

			{
				DirectoryInfo[] DhsubDir = folderinfo.GetDirectories();
				foreach (DirectoryInfo dir in DhsubDir)
				{
					searthxlstokml(dir.FullName);
				}
			}
		}
		/// <summary>
		/// Same walk as searthxlstokml for .csv files, but it uses createpoint and
		/// createlinesegment for the point and segment outputs.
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
		/// <summary>
		/// Opening a table rebuilds every column chooser from the grid's headers, so the grid must
		/// be filled before the loop below runs.
		/// </summary>
		private void button17_Click(object sender, System.EventArgs e)
		{
			listBox1.Items.Clear();
			openFileDialog1.Filter = "EXCEL文件|*.xls|CSV文件|*.csv";
			if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				this.filename = this.openFileDialog1.FileName;
				if (filename.EndsWith(".xls"))
				{
					GetDataFromExcelWithAppointSheetName(filename);
				}
				else if (filename.EndsWith(".csv"))
				{
					GetDataSetFromCSV(Directory.GetParent(filename).ToString(), Path.GetFileName(filename));
				}
				((System.Data.DataTable)dataGridView1.DataSource).Columns.Add("无");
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

				isXlsFileOpen = true;
			}
		}
		private void NormalLineColorButton8_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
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


		}
		/// <summary>
		/// Ids and colors are inserted without XML escaping, so they must not contain characters
		/// such as &amp; or &lt;. KML reads colors as aabbggrr hex.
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
		/// styleurl must equal an id written by creatpolygonStyle in the same document, and the #
		/// is added here. coordnates is a KML coordinate list, and a LinearRing has to end on its
		/// first point.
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
		/// Uses the shoelace method over the ring p[0..n-1]. The ring need not repeat its first
		/// point, because T starts at n - 1 and the first edge runs from the last vertex back to
		/// p[0]. Returns 1 for fewer than 3 vertices and leaves every ref argument unchanged.
		/// Returns 2 for zero signed area, setting area to 0 but leaving Centroid and length
		/// unchanged. Only a 0 return fills all three. Example: the square (0,0),(1,0),(1,1),(0,1)
		/// gives s = 2, area 1, centroid (0.5,0.5) and length 4.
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
			if (n < 3) return 1;
			int T = n - 1;
			float areatemp = 0;
			float lengthtemp = 0;
			for (int i = 0; i < n; i++)
			{
				float d = 0;
				d = p[T].X * p[i].Y - p[i].X * p[T].Y;
				s += d;
				//计算重心坐标，由于重心坐标计算时必须用原始面积，所以这一块也不能在一循环计算
				x += (p[i].X + p[T].X) * d;
				y += (p[i].Y + p[T].Y) * d;
				//计算周长
				lengthtemp += Convert.ToSingle(Math.Sqrt(Convert.ToDouble((p[i].X - p[T].X) * (p[i].X - p[T].X)
																			   + (p[i].Y - p[T].Y) * (p[i].Y - p[T].Y))));
				//最后，把自身作为起始点传递给下一个i在使用
				T = i;
			}
			area = s / 2; ;
			if (s != 0)
			{
				// s is twice the signed area, so dividing by 3 * s is the usual division by 6 *
				// area. The sign of s cancels against the sums, so clockwise and counterclockwise
				// rings give the same centroid.
				Centroid.X = (float)(x / (3 * s));
				Centroid.Y = (float)(y / (3 * s));
				length = lengthtemp;
				// The area is made positive only after the centroid is taken, because the centroid
				// needs the signed value. A clockwise ring has negative s.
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
