/*
 * Turns the rows of dataGridView1 into KML placemarks and writes two outputs for the path it is
 * given: a KMZ archive and a plain KML file. The handler copies the column choices and style
 * settings from the form's combo boxes, checked lists and check boxes into fields. It then walks
 * the grid from the chosen start row and builds each placemark twice in parallel strings: one with
 * creatpointinnerpictureforkmz markup for the archive and one with creatpointinnerpicture markup
 * for the plain file. Style text collects in IconSyle. When a kind column is chosen, runs of rows
 * with equal kind values go into named Folders. The archive KML is then zipped with the paths in
 * pics and replaced on disk by the plain KML.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using 读取EXCEL;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using OpenExcel;
using Ionic.Zip;
using ImageGlass;
using MapMode;
using photoSprite;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using ArcEngine3;
using photo;
using scopeTop;
using Exif;
using System.ServiceModel;
using DXJ.Teresa.GIS;
using System.Management;
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 按当前设置将表格数据转换为kml及kmz文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void button3_Click(object sender, EventArgs e,string savefile)
        {
            // When cantuse is set, the user sees the registration notice before the conversion
            // proceeds.
            if (cantuse == true)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");

            }
            // Disabling the button stops the conversion from being started again while it runs.
            // Each early return below re-enables it first, and the last line of the method
            // re-enables it after a normal run.
            button3.Enabled = false;//转换开始时锁定按钮，这样不用等待转换完毕就能设置转换方案
            // Convert.ToInt32 throws a FormatException if the text box holds anything that is not
            // a whole number, so both text boxes must contain integers before the button is used.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The text box holds a one-based row number and this field is one less. The loops then
            // start one row earlier again, at LonLatStartRow - 1. For example, "3" gives
            // LonLatStartRow 2, and the first grid row read is index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // "无" is the combo box entry for no column. Without both a longitude and a latitude
            // column no placemark can be placed, so the method restores the button and stops.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            // This is the same guard for latitude. Here the button is re-enabled before the
            // message box rather than after it.
            if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // Each combo box's SelectedIndex is used directly as a dataGridView1 column index. The
            // order of the combo items must therefore match the order of the grid columns.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // These style column indexes are read from the grid only when the matching combo box
            // text is not "无". Otherwise the button colours and numeric controls supply the value
            // for every row.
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
            // All accumulators are reset so that a second click does not carry placemarks, styles
            // or descriptions over from the previous run.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            description = "";
            yyfg ="";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            // Each checked list box stores the positions of its checked items as strings. Those
            // positions are column indexes, and they are parsed back with Convert.ToInt32 when the
            // cells are read, as in the description loop.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)//获取转换的名称列表
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)//获取展示名称列表
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)//获取图片列表
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < targetexcelname.Items.Count; i++)//获取目标表格列表
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }
            // In kind mode, rows are grouped by the text in the kind column in the order they
            // appear. Only consecutive equal values share a Folder. For example, kinds A, A, B, A
            // give three Folders named A, B and A, holding 2, 1 and 1 placemarks.
            if (comboBox1kindtag.Text != "无")//按列中的种类转换
            {
                #region kindselect
                // The first folder name comes from the first converted row.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                // kmlfolders2 collects the Folders for the plain KML. The Folders for the archive
                // KML go into pointcolect instead.
                string kmlfolders2 = "";
                // The upper bound RowCount - 1 leaves the last grid row out of kind mode. The loop
                // index can step back by one when a Folder closes.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // A row whose kind matches the open Folder's name adds a placemark. Any other
                    // value closes the Folder in the else branch.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {
                        // Only the longitude cell is tested for null. The Trim test below then
                        // skips rows whose longitude or latitude text is blank.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = creatpointname(i);
                                // yyfg becomes the style reference written after cadatend. In
                                // non-shared mode it names this row's own styles: for example,
                                // plackname "T" at row 5 gives "T5号塔" in highlight mode or
                                // "T5号塔正常" otherwise. Shared mode points every placemark at "ABC".
                                // This choice follows IsShareIconMode, but the styles are emitted
                                // according to ShareIconCheckedBox.Checked, so the two flags must
                                // agree for each reference to resolve.
                                if (IsShareIconMode == false)//如果是非共享点位模式需做去除非高亮设置，共享点位模式不需做处理
                                {
                                    if (isHightlightMode == true)
                                        yyfg = plackname + i.ToString() + "号塔";
                                    else
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                }else{
                                    yyfg = "ABC";
                                }
                                //创建基本结构
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname +plackname + condescriptiontxt;
                                for (int w = 0; w < pointdescriptionarray.Count; w++)//数据注入点描述
                                {
                                    // Each checked description column adds one fragment built from
                                    // the column header and the cell text. For example, a header
                                    // "Height" with cell "30" adds "<hr>Height:30</hr>". A null
                                    // cell here throws on ToString.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[w])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[w]), i].Value.ToString() + "</hr>";
                                }
                                // The advertisement text is appended unless isreg is true and
                                // checkBox1 is checked. In that case only a line break is added.
                                if(isreg==false)
                                {
                                    description = description + System.Environment.NewLine + advertisementtag;
                                }else if(checkBox1.Checked==false)
                                {
                                    description = description + System.Environment.NewLine + advertisementtag;
                                }else
                                {
                                    description = description + System.Environment.NewLine;
                                }
                                // The coordinate format is chosen by the first checked box in this
                                // order: checkBox5DMS, then PTKcheckBox5, then RTKcheckBox5. Each
                                // converter is applied to longitude and latitude separately, and
                                // the results are joined as "lon,lat", the order KML expects.
                                if (checkBox5DMS.Checked==true)//判断判定的度数据为度分秒还是单一度
                                {
                                    // The description sits between cadathead and cadatend,
                                    // followed by the style reference, the yyyy fragment, the
                                    // coordinates and the closing qjzbsj fragment. Only the
                                    // picture call differs between the archive string and the
                                    // plain string.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }else if (PTKcheckBox5.Checked==true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else//非度分秒格式为纯小数格式
                                {
                                    // With no conversion box checked, the cell text is copied into
                                    // the coordinates unchanged, so it must already be decimal
                                    // degrees.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // The description is reset here, so the next row starts with an empty
                            // description.
                            description = "";//清空节点描述转入下一组
                            // Each style value is resolved in the same three steps. If the combo
                            // box is "无", the control default is used. If the row's cell is
                            // non-blank, the cell supplies the value. If the cell is blank, the
                            // control default is used again.
                            if (NormalIconColorcomboBox7.Text == "无")//导入点的颜色
                            {
                                NormalIconColord = Form1.ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                // With checkBox5 checked, the cell is treated as a level and
                                // getColorFromLevelNumber maps it to a colour. Otherwise the cell
                                // text is used directly as the colour string.
                                if(checkBox5.Checked==true)
                                {
                                    NormalIconColord = getColorFromLevelNumber((dataGridView1[NormalIconColor, i].Value.ToString()));
                                }else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }
                          
                            }
                            else
                            {
                                NormalIconColord = Form1.ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            if (NormalIconScalcomboBox6.Text == "无")//导入点的比例
                            {

                                // The scale comes from the numeric control's value converted to a
                                // string, so it follows the current culture's number format.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox6.Checked == true)
                                {
                                    // With checkBox6 checked, the cell value scales the icon above
                                    // the base size: base + cell / numericUpDown8 ×
                                    // numericUpDown6. For example, base 1.0, cell "50",
                                    // numericUpDown8 100 and numericUpDown6 2 give 1.0 + 0.5 × 2 =
                                    // 2.0. A non-numeric cell makes decimal.Parse throw, and
                                    // numericUpDown8 at 0 throws DivideByZeroException.
                                    NormalIconScald = ( NormalIconScale.Value+decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString())/numericUpDown8.Value*numericUpDown6.Value).ToString();
                                }else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                               
                            }
                            else
                            {
                                // With checkBox6 checked, a blank scale cell gives the icon scale
                                // 0.0 instead of falling back to the default size.
                                if (checkBox6.Checked == true)
                                {
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                               
                            }
                            if (NormalIconHrefcomboBox5.Text == "无")//导入点的样式
                            {
                                // The icon link is read from the Tag of the preview image, so
                                // NormalIcon must have a BackgroundImage whose Tag is set, or this
                                // line throws.
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                            }
                            else
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            if (NormalLabelColorcomboBox1.Text == "无")//导入字体颜色
                            {
                                NormalLabelColord = Form1.ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = Form1.ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            // The label scale cell only decides between values and is never read
                            // as a number. With checkBox6 checked, a non-blank cell gives the
                            // default label scale and a blank cell gives 0.0.
                            if (NormalLabelScalcomboBox3.Text == "无")//导入字体大小
                            {

                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked == true)
                            {
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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
                            // The highlight colour, scale, link and label settings use the same
                            // three-step fallback. Any cell text is copied as-is, with no level
                            // mapping and no scaling.
                            if (HighlightIconColorcomboBox9.Text == "无")//没有高亮点高亮图片设置将转换至到kmz文件中
                            {
                                HighlightIconColord = Form1.ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = Form1.ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                HighlightLabelColord = Form1.ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = Form1.ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            // In shared mode IconSyle is replaced on every row, not appended to.
                            // It holds one "ABC" style built only from the control defaults, so
                            // the per-row values resolved above do not reach the output.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", Form1.ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), Form1.ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", Form1.ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                                //任何情况都只要一个图标
                            }else if(isHightlightMode)
                            {
                              // In highlight mode each row adds three style pieces whose ids come
                              // from the point name and row index. For plackname "T" at row 5, the
                              // ids are "T5号塔", "T5号塔正常" and "T5号塔高亮". The first is the id that
                              // the placemark's style reference names.
                              IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString()+ "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                            }else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                    } else
                    {
                        // A change of kind closes the open Folder, named after the previous kind.
                        // SecurityElement.Escape turns XML special characters into entities, so a
                        // kind such as "A&B" is written as "A&amp;B".
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmlfolders2 = kmlfolders2 + "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        // The new kind value becomes the name of the next Folder.
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        pointcolect.Append(kmldata);
                        // Setting the strings to null has the effect of emptying them, because
                        // string concatenation treats null as an empty string.
                        kmldata = null;
                        kmldata2 = null;
                        // The row is read again so it goes into the new folder.
                        i--;
                    }
                }
                // The loop only closes a Folder when the kind changes, so the last group is
                // wrapped and appended here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                kmlfolders2 = kmlfolders2 + "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                // The header fragment is followed directly by the file name and "</name>", so it
                // must end inside an open name element. The name is taken before any ".kml" is
                // added, so for a path "report.txt" the Document is named "report".
                kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + kmlfolders2 + "</Document></kml>";
                // The extension check is case-sensitive. For example, "a.KML" becomes "a.KML.kml",
                // and "report.txt" becomes "report.txt.kml".
                if (Path.GetExtension(savefile) != ".kml")
                    savefile = savefile + ".kml";
                // The archive version of the KML is written to disk first so that it can be added
                // to the archive next to the picture paths collected in pics.
                File.WriteAllText(savefile, kmldata3);//转换后的kml内容
                pics.Add(savefile);
                // Every path in pics, including the KML just written, is stored under a "files"
                // folder in the archive. The archive is saved beside the KML with the extension
                // changed to .kmz.
                ZipFile zip = new ZipFile();
                var temppp = pics.OfType<String>();
                zip.AddFiles(temppp, "files");
                zip.Save(Path.ChangeExtension(savefile,".kmz"));//转换后的kmz内容
                // Once the archive is saved, the temporary archive KML is removed and the same
                // path is rewritten with the plain version, which uses the other picture markup.
                File.Delete(savefile);
                File.WriteAllText(savefile,kmldata2);
                // Clearing pics means the next conversion packs only the paths it adds itself.
                pics.Clear();
                temppp = pics.OfType<String>();
                #endregion
            }
            else//不按类别转换
            {
                #region 非kind模式打包
                    // Without a kind column every placemark goes straight into the Document. This
                    // loop runs up to RowCount, so it includes the last grid row. Rows whose
                    // longitude cell is null are skipped.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // The name and style reference are built the same way as in kind
                                // mode, with the same rule that IsShareIconMode and
                                // ShareIconCheckedBox must agree.
                                plackname = creatpointname(i);
                                if (IsShareIconMode == false)//如果是非共享点位模式需做去除非高亮设置，共享点位模式不需做处理
                                {
                                    if (isHightlightMode == true)
                                        yyfg = plackname + i + "号塔";
                                    else
                                        yyfg = plackname + i + "号塔正常";
                                }
                                else
                                {
                                    yyfg = "ABC";
                                }
                                //创建基本结构
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                for (int w = 0; w < pointdescriptionarray.Count; w++)//数据注入点描述
                                {
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[w])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[w]), i].Value.ToString() + "</hr>";
                                }
                                // The advertisement rule is the same as in kind mode. When it is
                                // not added, no line break is appended in this branch.
                                if (isreg == false)
                                {
                                    description = description + System.Environment.NewLine + advertisementtag;
                                }
                                else if (checkBox1.Checked == false)
                                {
                                    description = description + System.Environment.NewLine + advertisementtag;
                                }
                                // The same format priority applies: checkBox5DMS, then
                                // PTKcheckBox5, then RTKcheckBox5, then raw decimal text.
                                if (checkBox5DMS.Checked == true)//判断判定的度数据为度分秒还是单一度
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (PTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else//非度分秒格式为纯小数格式
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }

                                // In this branch the reset and all the style steps below sit
                                // inside the coordinate check. Only rows that produced a placemark
                                // contribute styles.
                                description = "";//清空节点描述转入下一组
                                // The icon colour uses the same fallback as in kind mode: "无" uses
                                // the button colour, and a non-blank cell is used directly or
                                // through getColorFromLevelNumber when checkBox5 is checked.
                                if (NormalIconColorcomboBox7.Text == "无")//导入点的颜色
                                {
                                    NormalIconColord = Form1.ToHexColor(NormalIconColorButton8.BackColor);
                                }
                                else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
                                    {
                                        NormalIconColord = getColorFromLevelNumber((dataGridView1[NormalIconColor, i].Value.ToString()));
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    NormalIconColord = Form1.ToHexColor(NormalIconColorButton8.BackColor);
                                }
                                if (NormalIconScalcomboBox6.Text == "无")//导入点的比例
                                {

                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                                else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // The scaling formula is the same: base + cell /
                                        // numericUpDown8 × numericUpDown6. A non-numeric cell or
                                        // numericUpDown8 at 0 throws.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }
                                if (NormalIconHrefcomboBox5.Text == "无")//导入点的样式
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                                else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                                if (NormalLabelColorcomboBox1.Text == "无")//导入字体颜色
                                {
                                    NormalLabelColord = Form1.ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                                else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = Form1.ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                                if (NormalLabelScalcomboBox3.Text == "无")//导入字体大小
                                {

                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else if (checkBox6.Checked == true)
                                {
                                    // As in kind mode, this cell only decides between the default
                                    // label scale and 0.0.
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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
                                if (HighlightIconColorcomboBox9.Text == "无")//没有高亮点高亮图片设置将转换至到kmz文件中
                                {
                                    HighlightIconColord = Form1.ToHexColor(HiglightIconColorButton.BackColor);
                                }
                                else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = Form1.ToHexColor(HiglightIconColorButton.BackColor);
                                }
                                if (HighlightIconScalecomboBox8.Text == "无")
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                                else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                                if (HighlightIconHrefcomboBox4.Text == "无")
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }
                                else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }
                                if (HighlightLabelColorcomboBox11.Text == "无")
                                {
                                    HighlightLabelColord = Form1.ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                                else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = Form1.ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                                if (HighlightLabelScalecomboBox10.Text == "无")
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                                else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                                // Shared mode again keeps a single "ABC" style built from the
                                // defaults. The other two branches append per-row styles.
                                if (ShareIconCheckedBox.Checked)
                                {
                                    if (isHightlightMode)
                                    {
                                        IconSyle = cr.creatpointarraystyle("ABC", Form1.ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), Form1.ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                    }
                                    else
                                    {
                                        IconSyle = cr.creatzdyplacemarkstyle("ABC", Form1.ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), Form1.ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                    }
                                }
                                else if (isHightlightMode)
                                {
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                               
                            }
                        }
                    }
        
                    saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                    // Both documents are assembled from the header, the file name, the collected
                    // styles and the bare placemarks, with no Folder level.
                    kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";
                    // The same case-sensitive ".kml" suffix rule applies.
                    if (Path.GetExtension(savefile) != ".kml")
                        savefile = savefile + ".kml";
                    // The steps run in the same order as in kind mode: write the archive version,
                    // zip it with pics into the .kmz, then rewrite the path with the plain
                    // version.
                    File.WriteAllText(savefile, kmldata);//转换后的kml内容
                    pics.Add(savefile);
                    ZipFile zip = new ZipFile();
                    var temppp = pics.OfType<String>();
                    zip.AddFiles(temppp, "files");
                    zip.Save(Path.ChangeExtension(savefile, ".kmz"));//转换后的kmz内容
                    File.Delete(savefile);
                    File.WriteAllText(savefile, kmldata2);
                    // pics is emptied so that image paths from this run are not packed into the
                    // next archive.
                    pics.Clear();
                    temppp = pics.OfType<String>();
            }
            #endregion
            // The button is re-enabled only after both files are written. An exception anywhere
            // above leaves it disabled.
            button3.Enabled = true;//锁定转换按钮解除
        }
    }
}
