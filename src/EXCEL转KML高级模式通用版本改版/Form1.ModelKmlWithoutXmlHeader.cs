/*
 * Builds a KML folder of 3D model placemarks from the data grid rows and adds the model files
 * those placemarks reference to the given zip archive. The method first copies the current UI
 * selections into form-level fields and resets the shared accumulators. It then walks the grid
 * rows and appends one placemark per usable row to modelcollection, while modelist gathers the
 * distinct model file paths. Those paths, plus optional default textures, go into the zip.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;


namespace EXCEL转KML高级模式通用版本改版
{
	public partial class Form1 : Form
		
	{	
		/// <summary>
		/// When cantuse is set, only the message is shown, and the returned folder wraps whatever
		/// modelcollection already held.
		/// </summary>
		public string createModelWithoutXmlHeader2016616(Ionic.Zip.ZipFile z)
		{	if(cantuse)
			{
				MessageBox.Show("限止使用此功能,注册后才能使用");
			}
			else
			{
			CreatModelButton.Enabled=false;
			// The entered start row is lowered by one here and again in the row loop. An entry of
			// 3 gives LonLatStartRow 2, so the loop starts at grid index 1.
			TablehasLonStart =Convert.ToInt32(textBox1.Text);LonLatStartRow=Convert.ToInt32(textBox6.Text)-1;
			LongitudeColumn=LongitudeColumncomboBox1.SelectedIndex;LatitudeColumn=LatitudeColumncomboBox1.SelectedIndex;
			
			 
			NormalIconColor=NormalIconColorcomboBox7.SelectedIndex;
			NormalIconScal=NormalIconScalcomboBox6.SelectedIndex;
			NormalIconHref=NormalIconHrefcomboBox5.SelectedIndex;
			HighlightIconColor=HighlightIconColorcomboBox9.SelectedIndex;
			HighlightIconScale=HighlightIconScalecomboBox8.SelectedIndex;
			HighlightIconHref=HighlightIconHrefcomboBox4.SelectedIndex;
			NormalLabelScal=NormalLabelScalcomboBox3.SelectedIndex;
			NormalLabelColor=NormalLabelColorcomboBox1.SelectedIndex;
			HighlightLabelScale=HighlightLabelScalecomboBox10.SelectedIndex;
			HighlightLabelColor=HighlightLabelColorcomboBox11.SelectedIndex;
			NormalLineColor=NormalLineColorcomboBox13.SelectedIndex;NormalLineScale=NormalLineScalecomboBox12.SelectedIndex;
			HighlightLineColor=HighlightLineColorcomboBox15.SelectedIndex;

			HighlightLineScale=HightlightLineScalecomboBox14.SelectedIndex;modelHeadingIndex=modelHeadingcomboBox2.SelectedIndex;
			// These lists and strings are form fields that persist between calls, and
			// modelcollection grows with +=, so they must be emptied before each run.
			pointnamearray.Clear();pointdescriptionarray.Clear();pointpicturearray.Clear();
			description="";yyfg="";kmldata="";IconSyle="";plackname="";modelist.Clear();modelcollection="";
			if(ShareModePathtextBox2.Text=="")
			{
				ShareModePathtextBox2.Text= Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar +"SUPreview2.dae";
				
			}
			
			// Each checked column is recorded by its index, stored as a string.
			for (int x=0;x<IconNameColumns.Items.Count;x++)
			{
				if(IconNameColumns.GetItemChecked(x))
				{
					pointnamearray.Add(x.ToString());
				}
			}
			for (int x=0;x<IconInnerTextColumns.Items.Count;x++)
			{
				if(IconInnerTextColumns.GetItemChecked(x))
				{
					pointdescriptionarray.Add(x.ToString());
				}
			}
			
			
			for (int x=0;x<IconInnerImageColumns.Items.Count;x++)
			{
				if(IconInnerImageColumns.GetItemChecked(x))
				{
					pointpicturearray.Add(x.ToString());
				}
			}
			for(int y=LonLatStartRow-1;y<dataGridView1.RowCount;y++)
			{
				// A row is skipped when its longitude is null or blank or its latitude is null. A
				// blank latitude still passes.
				if((dataGridView1[LongitudeColumn,y].Value!=null)&&(dataGridView1[LongitudeColumn,y].Value.ToString().Trim()!="")&&(dataGridView1[LatitudeColumn,y].Value!=null))
				{	
					if(isShare3dModel)
					{
						// In shared mode every placemark names the same file, and modelist keeps
						// its full path only once.
						modelforldertemp = Path.GetFileName( ShareModePathtextBox2.Text); 
						if((!modelist.Contains(ShareModePathtextBox2.Text))&&(ShareModePathtextBox2.Text.Trim()!=""))
						modelist.Add(ShareModePathtextBox2.Text);
					
					}
					else
					{
						// Each row names its own model file inside the source folder. A blank cell
						// adds nothing to modelist, but the placemark is still written.
						modelforldertemp=this.ModelSourceFoldertextBox2.Text+"\\"+ Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex,y].Value);
						if((!modelist.Contains(modelforldertemp))&&(Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex,y].Value).Trim()!=""))
							modelist.Add(modelforldertemp);
						modelforldertemp = Path.GetFileName( modelforldertemp); 
					}
					
						plackname=creatpointname(y);
						// The heading comes from the chosen column unless the combo shows "未选定";
						// an empty cell or no column gives "0".
						if(modelHeadingcomboBox2.Text!="未选定")
						{
							if(Convert.ToString(this.dataGridView1[modelHeadingIndex,y].Value)!="")
							{
						     modelHeadingText=this.dataGridView1[modelHeadingIndex,y].Value.ToString();
							}
						    else
							{
						     modelHeadingText="0";
							}
						}
						else
						{
							modelHeadingText="0";
						}
				// The radio buttons choose how the grid's coordinates are converted. Each branch
				// writes longitude first, then latitude.
				if(this.rB_dmsStyle.Checked)
				{
					modellatlon=this.dmf2d(dataGridView1[LongitudeColumn,y].Value.ToString())+","+this.dmf2d(dataGridView1[LatitudeColumn,y].Value.ToString());
					modelcollection +=km.creat3dplacemark(plackname+"模型", modelforldertemp, modellatlon, modelHeadingText);
				}
				else if (this.rb_dfmne.Checked)
				{
					modelcollection +=km.creat3dplacemark(plackname+"模型", modelforldertemp ,PTKdmf2d(dataGridView1[LongitudeColumn,y].Value.ToString())+","+PTKdmf2d(dataGridView1[LatitudeColumn,y].Value.ToString()) ,modelHeadingText);
				}
				else if (this.rbDMSLikeDStyle.Checked)
				{
					modelcollection +=km.creat3dplacemark(plackname+"模型", modelforldertemp ,RTKdmf2d(dataGridView1[LongitudeColumn,y].Value.ToString())+","+RTKdmf2d(dataGridView1[LatitudeColumn,y].Value.ToString()) ,modelHeadingText);
				}
				else
				{
					modelcollection +=km.creat3dplacemark(plackname+"模型", modelforldertemp ,dataGridView1[LongitudeColumn,y].Value.ToString()+","+dataGridView1[LatitudeColumn,y].Value.ToString() ,modelHeadingText);
				}
					
				}
			}
			if(chkboxModelDefault.Checked)
			{
				// The shared model path is split into its folder and its file name. For
				// C:\m\tree\a.dae, this adds C:\m\tree\texture0.png through texture4.png.
				savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
							
				// These five texture paths are added without a duplicate check, after the grid
				// loop, so they are packed together with the models.
				modelist.Add(savepathsplit[savepathsplit.Length-2]+"\\texture0.png");
				modelist.Add(savepathsplit[savepathsplit.Length-2]+"\\texture1.png");
				modelist.Add(savepathsplit[savepathsplit.Length-2]+"\\texture2.png");
				modelist.Add(savepathsplit[savepathsplit.Length-2]+"\\texture3.png");
				modelist.Add(savepathsplit[savepathsplit.Length-2]+"\\texture4.png");
			}
			
			
			System.Collections.Generic.IEnumerable<string> query =modelist.OfType<string>();  		 
			// An empty directory-in-archive places every file at the zip root, keeping only file
			// names, which matches the bare file names written into the placemarks.
			z.AddFiles(query, ""); 
			// The list is emptied once its paths are in the archive, so the next call starts
			// fresh.
			modelist.Clear();
			query =modelist.OfType<string>();  
			}
			
			return "<Folder><name>模型</name>"+modelcollection+"</Folder>";
		}//生成模型
	}
}
