#define debug20161021
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.Sockets;
using System.Windows.Forms;

using FolderSelect;

#if debug20161021
    using 读取EXCEL;
    using IdentityCheck;
    using 带有缩略图的打开图片文件窗体;
    using GMap.NET;
    using ImageGlass;
    using PointLatLngAlt = GMap.NET.PointLatLngAlt;
    using PointLatLng = GMap.NET.PointLatLng;
    using PointD = GMap.NET.PointD;
    using temp20161021.MAP模式;
    using Ionic.Zip;
    using System.Collections;
    using System.Data.SQLite;
    using SQLiteHelper;
    using GPSConvert;
#endif
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        public void createpoint2015627(string savefilename)
        {
           
           if (!cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
                
            }
         
            button3.Enabled = false;
            
            TablehasLonStart =Convert.ToInt32( this.textBox1.Text);//处理的开始行列
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                this.button3.Enabled = true;return;
              
            }
            if (LatitudeColumncomboBox1.Text == "无")
            {
                this.button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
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
            kindtag = this.comboBox1kindtag.SelectedIndex;


            #region 读取行列值数组
            pointnamearray.Clear();//生成内部KML文档使用数据
            pointdescriptionarray.Clear();//生成内部KML文档使用数据
            pointpicturearray.Clear();//生成内部KML文档使用数据
            targetexcellist.Clear();//生成内部KML文档使用数据
            htmltablelist.Clear();//生成内部KML文档使用数据


            description = "";//生成内部KML文档使用数据
            yyfg = "";//生成内部KML文档使用数据
            kmldata = "";//生成内部KML文档使用数据
            kmldata2 = "";
            IconSyle = "";//生成内部KML文档使用数据
            plackname = "";

            //生成图标至表格名使用数据
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            //生成内部KML文档使用数据
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }
            #endregion

            if (this.comboBox1kindtag.Text != "无")
            {
                
                    temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                    System.Text.StringBuilder pointcolect2 = new System.Text.StringBuilder();
              
                for (int row =LonLatStartRow-1; row < this.dataGridView1.RowCount-1; row++)
                {
                    if (dataGridView1[kindtag, row].Value.ToString() == temp1)
                    {
                        if (dataGridView1[LongitudeColumn, row].Value != null)
                        {
                        if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "")
                        {
                            plackname = creatpointname(row);


                            if (!IsShareIconMode)
                            {


                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
                                    }
                                    else
                                    {
                                        yyfg = plackname + row.ToString() + "号塔";
                                    }
                                }
                                else
                                {
                                    yyfg = plackname + row.ToString() + "号塔正常";
                                }
                            }
                            else
                            {
                                        yyfg = "ABC";
                            }
                            
                            
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                            for (int i = 0; i < pointdescriptionarray.Count; i++)
                            {
                                description =
                                    description + "<hr>"

                                    + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()
                                    + ":"
                                    + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), row].Value.ToString()
                                    + "</hr>";
                            }
                            for (int j = 0; j < htmltablelist.Count; j++)
                            {
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), row].Value.ToString());
                            }

                            if (!isreg)
                            { description = description + System.Environment.NewLine + advertisement;

                            }
                            else
                            {
                                if (!checkBox1.Checked)//判定是否去除遨告
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                            }


                            if (this.checkBox5DMS.Checked)
                            {
                                kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                            }
                            else
                            { if(PTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+ description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                }
                                else
                                {if(RTKcheckBox5.Checked)
                                    {
                                        kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                        kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+ description+ cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    }
                                else
                                    {
                                        kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                        kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                    }
                                    
                                }
                            
                                
                            }
                            
                        }
                        description = "";



                        if (NormalIconColorcomboBox7.Text == "无")
                        {

                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else
                        {


                            if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                            {
                                if (this.checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                                }

                            }
                            else
                            {

                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                        }

                        if (NormalIconScalcomboBox6.Text == "无")
                        {

                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else
                        {
                            if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                            {
                                if (this.checkBox6.Checked)
                                {
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / this.numericUpDown8.Value * this.numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString();
                                }
                            }
                            else
                            {
                                if (this.checkBox6.Checked)
                                {
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }
                        }
                        if (NormalIconHrefcomboBox5.Text == "无")
                        {

                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                        else
                        {
                            if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
                            }
                            else
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                        }
                        if (NormalLabelColorcomboBox1.Text == "无")
                        {

                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        else
                        {
                            if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                        }
                        if (NormalLabelScalcomboBox3.Text == "无")
                        {

                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else
                        {
                            if (this.checkBox6.Checked)
                            {
                                if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = "0.0";
                                }
                            }
                            else
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                        }

                        if (HighlightIconColorcomboBox9.Text == "无")
                        {

                            HighlightIconColord = this.ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        else
                        {
                            if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                        }
                        if (HighlightIconScalecomboBox8.Text == "无")
                        {


                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        else
                        {
                            if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                        }
                        if (HighlightIconHrefcomboBox4.Text == "无")
                        {

                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                        else
                        {
                            if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
                            }
                            else
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();//默认小箭头
                            }
                        }
                        if (HighlightLabelColorcomboBox11.Text == "无")
                        {

                            HighlightLabelColord = this.ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
                        else
                        {
                            if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                        }
                        if (HighlightLabelScalecomboBox10.Text == "无")
                        {

                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                        else
                        {
                            if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                        }

                        if (ShareIconCheckedBox.Checked)//如果是输出共享图标的代码
                        {

                            if (isHightlightMode)
                            {
                                IconSyle = cr.creatpointarraystyle(
                                 "ABC",ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),NormalIcon.BackgroundImage.Tag.ToString(),ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(),ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(),HiglightIcon.BackgroundImage.Tag.ToString(),ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                            }
                            else
                            {
                                IconSyle = cr.creatzdyplacemarkstyle("ABC",ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                                                                                                                  NormalIcon.BackgroundImage.Tag.ToString(),
                                                                                                                                 ToHexColor(NormalLabelColorbutton8.BackColor),
                                                                                                                                 NormalLabelScale.Value.ToString());
                            }
                        } 
                        else
                        { 
                        
                        
                            if (isHightlightMode)
                            {
                              if (!checkBoxXmlStyle.Checked)
                              {
                                  IconSyle = IconSyle + creatzdyiconfrom(plackname + row.ToString() + "号塔")
                                                                        + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                                                        + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                              }
                              else
                              {
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex,row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex,row].Value.ToString();
                                  }
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();
                                  }
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();
                                  }
                              }
                            }
                            else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                        }
                    }
                    else {
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        temp1 = dataGridView1[kindtag, row].Value.ToString();
                        pointcolect.Append(kmldata);
                        pointcolect2.Append(kmldata2);
                        kmldata = null;
                        kmldata2 = null;
                        row--;
                    }
                }

           
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";

                pointcolect.Append(kmldata);
                pointcolect2.Append(kmldata2);
               
                
                kmldata3 = kmlstartconname + 
                    Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + 
                    "</name>"
                    + IconSyle + pointcolect.ToString() + "</Document></kml>";
              
                kmldata2 = kmlstartconname +
                    Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) +
                    "</name>"
                    + IconSyle + pointcolect2.ToString() + "</Document></kml>";
                
              
                if (System.IO.Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }

              
                
                System.IO.File.WriteAllText(savefilename, kmldata3);
                this.pics.Add(savefilename);
                using (ZipFile zip1 = new ZipFile())
                {
                    IEnumerable<String> filenames = this.pics.OfType<string>();
                    zip1.AddFiles(filenames, "files");
                    zip1.Save(Path.ChangeExtension(savefilename, ".kmz"));
                }
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                pics.Clear();
            }
            else
            {
                for (int row = LonLatStartRow - 1; row < this.dataGridView1.RowCount; row++)
                { if (dataGridView1[LongitudeColumn, row].Value != null && dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != ""
                    && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != ""
                    )
                {

                    plackname = creatpointname(row);

                   if (!IsShareIconMode)
                   {


                       if (isHightlightMode)
                       {
                           if (checkBoxXmlStyle.Checked)
                           {
                               yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
                           }
                           else
                           {
                               yyfg = plackname + row.ToString() + "号塔";
                           }
                       }
                       else
                       {
                           yyfg = plackname + row.ToString() + "号塔正常";
                       }
                   }
                   else
                   {
                           yyfg = "ABC";
                   }
                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                    kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                    for (int i = 0; i < pointdescriptionarray.Count; i++)
                    {
                        description =
                            description + "<hr>"

                            + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()
                            + ":"
                            + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), row].Value.ToString()
                            + "</hr>";
                    }

                    



                    
            
                                
                   
                    for (int j = 0; j < htmltablelist.Count; j++)
                    {
                        description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), row].Value.ToString());
                    }

                    if (!isreg)
                    {
                        description = description + System.Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!checkBox1.Checked)//判定是否去除遨告
                        {
                            description = description + System.Environment.NewLine + advertisement;
                        }
                    }


                    if (this.checkBox5DMS.Checked)
                    {
                        kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                        kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+ description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                    }
                    else
                    {
                        if (PTKcheckBox5.Checked)
                        {
                            kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+ description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                        }
                        else
                        {
                            if (RTKcheckBox5.Checked)
                            {
                                kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                kmldata = kmldata  + cadathead+creatpointinnerpictureforkmz(row)+description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                kmldata2 = kmldata2 + cadathead+creatpointinnerpicture(row)+description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                            }
                            
                        }

                       
                    }
                description = "";



                if (NormalIconColorcomboBox7.Text == "无")
                {

                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                }
                else
                {


                    if (dataGridView1[NormalIconColor, row].Value.ToString().Trim()!= "")
                    {
                        if (this.checkBox5.Checked)
                        {
                            NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
                        }
                        else
                        {
                            NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                        }

                    }
                    else
                    {

                        NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                    }
                }

                if (NormalIconScalcomboBox6.Text == "无")
                {

                    NormalIconScald = NormalIconScale.Value.ToString();
                }
                else
                {
                    if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                    {
                        if (this.checkBox6.Checked)
                        {
                            NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / this.numericUpDown8.Value * this.numericUpDown6.Value).ToString();
                        }
                        else
                        {
                            NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString().Trim();
                        }
                    }
                    else
                    {
                        if (this.checkBox6.Checked)
                        {
                            NormalIconScald = "0.0";
                        }
                        else
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                    }
                }
                if (NormalIconHrefcomboBox5.Text == "无")
                {

                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                }
                else
                {
                    if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                    {
                        NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
                    }
                    else
                    {
                        NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                    }
                }
                if (NormalLabelColorcomboBox1.Text == "无")
                {

                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                }
                else
                {
                    if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                    {
                        NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
                    }
                    else
                    {
                        NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                    }
                }
                if (NormalLabelScalcomboBox3.Text == "无")
                {

                    NormalLabelScald = NormalLabelScale.Value.ToString();
                }
                else
                {
                    if (this.checkBox6.Checked)
                    {
                        if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else
                        {
                            NormalLabelScald = "0.0";
                        }
                    }
                    else
                    {
                        NormalLabelScald = NormalLabelScale.Value.ToString();
                    }
                }

                if (HighlightIconColorcomboBox9.Text == "无")
                {

                    HighlightIconColord = this.ToHexColor(HiglightIconColorButton.BackColor);
                }
                else
                {
                    if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                    {
                        HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
                    }
                    else
                    {
                        HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                    }
                }
                if (HighlightIconScalecomboBox8.Text == "无")
                {


                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                }
                else
                {
                    if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                    {
                        HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                    }
                    else
                    {
                        HighlightIconScaled = HiglightIconScal.Value.ToString();
                    }
                }
                if (HighlightIconHrefcomboBox4.Text == "无")
                {

                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                }
                else
                {
                    if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                    {
                        HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
                    }
                    else
                    {
                        HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();//默认小箭头
                    }
                }
                if (HighlightLabelColorcomboBox11.Text == "无")
                {

                    HighlightLabelColord = this.ToHexColor(HiglightLabelColorbutton.BackColor);
                }
                else
                {
                    if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                    {
                        HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
                    }
                    else
                    {
                        HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                    }
                }
                if (HighlightLabelScalecomboBox10.Text == "无")
                {

                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                }
                else
                {
                    if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                    {
                        HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                    }
                    else
                    {
                        HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                    }
                }

                       if (ShareIconCheckedBox.Checked)//如果是输出共享图标的代码
                        {

                            if (isHightlightMode)
                            {
                                IconSyle = cr.creatpointarraystyle(
                                 "ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor),HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());                  
                                
                            }
                            else
                            {
                                 IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                            }
                        }
                        else
                        {
                   

                            if (isHightlightMode)
                            {
                              if (!checkBoxXmlStyle.Checked)
                              {
                                  IconSyle = IconSyle + creatzdyiconfrom(plackname + row.ToString() + "号塔")
                                                                        + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                                                        + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                              }
                              else
                              {
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();
                                  }
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();
                                  }
                                  if (!this.IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()))
                                  {
                                      IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();
                                  }
                              }
                            }
                            else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                }
            }
                kmldata = kmlstartconname + 
                    Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + 
                    "</name>" 
                    + IconSyle + kmldata + "</Document></kml>";
                kmldata2 = kmlstartconname +
                    Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) +
                    "</name>"
                    + IconSyle + kmldata2 + "</Document></kml>";


                if (System.IO.Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }

              
                
                System.IO.File.WriteAllText(savefilename, kmldata);
                this.pics.Add(savefilename);
                using (ZipFile zip1 = new ZipFile())
                {
                    IEnumerable<String> filenames = this.pics.OfType<string>();
                    zip1.AddFiles(filenames, "files");
                    zip1.Save(Path.ChangeExtension(savefilename, ".kmz"));
                }
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                pics.Clear();
            }
            this.button3.Enabled = true;
        }

    }
}
