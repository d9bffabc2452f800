/*
 * Turns a range of grid rows into one KML LineString placemark and writes it to a .kml file. It
 * also gates features at form load through registry subkeys, USB serial matches and a
 * registry-backed trial counter, and it saves or restores the form's control settings in an INI
 * file. Both button5_Click overloads copy the same UI settings into fields, build one coordinate
 * tuple per non-blank row, wrap the tuples in style and placemark text, and write the document.
 * Form1_Load sets isreg and cantuse, which the click handlers check first. savetoini and
 * readfromini walk the control tree recursively and must agree on section names, key names and
 * value formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data.SQLite;
using Ionic.Zip;
using System.ServiceModel;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {  
        /// <summary>
        /// Path-taking variant of the export. It does the same row-to-line conversion as the dialog
        /// variant but writes straight to savefile, takes every vertex height from the up-down
        /// control, and adds no attribute table to the description. When cantuse is set it shows
        /// the message and returns before touching the button.
        /// </summary>
        public void button5_Click(object sender, EventArgs e, string savefile)
        {

            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // Disabled for the duration of the work and re-enabled on the last line; an exception
            // thrown in between leaves it disabled.
            button5.Enabled = false;
            // Convert.ToInt32 throws FormatException on non-numeric text. LonLatStartRow is the
            // typed row number minus one, and the loop below starts one lower still, so typing 3
            // gives LonLatStartRow 2 and a first grid row index of 1.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // These SelectedIndex copies are -1 when a combo box has nothing selected. The
            // longitude and latitude indexes are used below as grid column indexes, so they must
            // point at real columns.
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
            // The three lists are rebuilt from scratch so indexes from an earlier run do not
            // linger; each holds, as strings, the positions of the checked items in the matching
            // checked list box.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i) == true)
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i) == true)
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            // Cleared so text from an earlier export is not concatenated into this one.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            string str = "";

            string desscription = "";
            // Unregistered runs get the advertisement text at the start of the description.
            if (isreg == false)
            {
                desscription += advertisement;
            }
            // creatpointname receives the first and last row indexes of the range; LonLatStartRow
            // 2 and RowCount 10 give creatpointname(1) and creatpointname(7).
            desscription += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            // Runs from LonLatStartRow-1 up to RowCount-2 inclusive, so RowCount 10 covers rows 1
            // through 8. Each kept row adds one "lon,lat,height" line, the tuple order KML uses in
            // coordinates.
            for (int i = LonLatStartRow-1; i < dataGridView1.RowCount-1; i++)
            {
                // Rows with a blank longitude or latitude after trimming are skipped rather than
                // emitted as empty tuples. A cell whose Value is null throws here, so every cell
                // in the range must hold a value.
                if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    // Only one conversion applies, checked in the order DMS, PTK, RTK, then the
                    // raw cell text; if several boxes are checked, the earliest one wins.
                    if (checkBox5DMS.Checked == true)
                    {
                        str += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else if (PTKcheckBox5.Checked == true)
                    {
                        str += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else if (RTKcheckBox5.Checked == true)
                    {
                        str += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";


                    }
                    else
                    {
                        str += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                }
            }


            // The style is registered under the id ABC, which the placemark refers to through
            // styleUrl #ABC, so both strings must change together. Colors come from the button
            // BackColor values through ToHexColor and widths come from the up-down controls, not
            // from the combo-box indexes copied above.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            saveFileDialog1.Filter = "KML文件|*.kml";
            
            // The placemark is built by plain concatenation in this order: conplacemarkname, the
            // route name, condescriptiontxt, the description, textBox2's text as-is, the style
            // reference, a LineString with tessellate 1, the altitudeMode text from
            // LineModecomboBox1, linemodend, the coordinate lines and lineplaceend.
            kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + desscription + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + str + lineplaceend;

            // The extension test is case-sensitive, so route.KML becomes route.KML.kml and
            // route.txt becomes route.txt.kml.
            if (Path.GetExtension(savefile) != ".kml")
            {
                savefile += ".kml";
            }
            // File.WriteAllText creates or overwrites the file. The document name is the file name
            // without its last extension, so route.txt.kml is named route.txt.
            File.WriteAllText(savefile, kmlstartconname + Path.GetFileNameWithoutExtension(savefile) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
            button5.Enabled = true;

        }
        /// <summary>
        /// Dialog variant of the export. When cantuse is set it only shows the message. Otherwise
        /// it builds the line, asks for a file with saveFileDialog1 and writes only if the user
        /// confirms. Unlike the path variant, it adds an HTML table of the checked description
        /// columns and can take each vertex height from a grid column.
        /// </summary>
        public void button5_Click(object sender, EventArgs e)
        {
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
            button5.Enabled = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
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
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i) == true)
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i) == true)
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";

            string str = "";

            string desscription = "";
            if (isreg == false)
            {
                desscription += advertisement;
            }
            desscription += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            // For each checked description column, one table row pairs the column header text with
            // a cell value. Both pass through SecurityElement.Escape, which replaces &, <, >,
            // quotes and apostrophes with entities so they cannot break the surrounding KML.
            for (int i = 0; i < pointdescriptionarray.Count; i++)
            {
                desscription += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), aa].Value.ToString()) + "</td></tr>";
            }
            // The whole description, including the advertisement and route text that come before
            // the rows, is wrapped in one bordered table.
            desscription = "<table border=\"1\">" + desscription + "</table>";
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
            {
                if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                 
                    // Choosing 无 in comboBoxLineHight applies the up-down height to every vertex.
                    // Any other choice reads the height from column LineHight of the current row,
                    // so a cell holding 35 gives the tuple lon,lat,35.
                    if (comboBoxLineHight.Text == "无")
                    {
                        LineHightd = LineHightNumbericUpdown.Value.ToString();
                    }
                    else
                    {
                        LineHightd = dataGridView1[LineHight, i].Value.ToString();
                    }
                    if (checkBox5DMS.Checked == true)
                    {
                        str += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";
                    }
                    else if(PTKcheckBox5.Checked==true)
                    {
                        str += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";

                    }
                    else if (RTKcheckBox5.Checked == true)
                    {
                        str += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";


                    }
                    else
                    {
                        str += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + "\r\n";
                    }
                }
            }


            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            saveFileDialog1.Filter = "KML文件|*.kml";
            // When the dialog is cancelled nothing is written and kmldata stays empty; the button
            // is re-enabled either way.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + desscription + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + str + lineplaceend;


                // savefile may gain .kml below, but the document name is taken from the dialog's
                // FileName, so picking route.txt saves route.txt.kml with the name route.
                string savefile = saveFileDialog1.FileName;
                if (Path.GetExtension(savefile) != ".kml")
                {
                    savefile += ".kml";
                }
                File.WriteAllText(savefile, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
            }
            button5.Enabled = true;
            }
            MessageBox.Show("已经生成");

        }

        
        /// <summary>
        /// Starts with every feature button disabled, then re-enables buttons from registry subkeys
        /// or USB matches. It runs the trial counter when neither registers the copy, loads the
        /// default pushpin icons, and finally sets is1, is2 and is3 from the same subkeys.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            
           
            button4.Enabled = false;
            button5.Enabled = false;
            button6.Enabled = false;
            button7.Enabled = false;
            button16.Enabled = false;
            button17.Enabled = false;
            button18.Enabled = false;
            button19.Enabled = false;
            CreatModelButton.Enabled = false;
           
            chkboxModelDefault.Checked = true;
            // Each subkey name of retkey is compared with the sr.GetRNum1 results for "3", "2" and
            // "1". A match on 3 enables all nine buttons, a match on 2 enables button4, button5,
            // button18 and button19, and a match on 1 enables button4, button5 and button18. Any
            // match sets isreg, which skips the trial counter, but this loop leaves cantuse
            // unchanged.
            foreach (string key in retkey.GetSubKeyNames())
            {
                if (key == sr.GetRNum1("3"))
                {
                    isreg = true;
                    button4.Enabled = true;
                    button5.Enabled = true;
                    button6.Enabled = true;
                    button7.Enabled = true;
                    button16.Enabled = true;
                    button17.Enabled = true;
                    button18.Enabled = true;
                    button19.Enabled = true;
                    CreatModelButton.Enabled = true;
                }
                if (key == sr.GetRNum1("2"))
                {
                    isreg = true;
                    button4.Enabled = true;
                    button5.Enabled = true;
                    button18.Enabled = true;
                    button19.Enabled = true;

                }
                if (key == sr.GetRNum1("1"))
                {
                    isreg = true;
                    button4.Enabled = true;
                    button5.Enabled = true;
                    button18.Enabled = true;

                }
            }


            // Serials from matchDriveLetterWithSerial are compared with usbserailnumberList. Any
            // exact, case-sensitive match registers the copy fully, clearing cantuse and enabling
            // every feature button.
            WindowsFormsApplication7.GetUSBSerailNumber ob = new WindowsFormsApplication7.GetUSBSerailNumber();
            List<string> templist = ob.matchDriveLetterWithSerial();
            foreach (string s in templist)
            {
                foreach (string s1 in usbserailnumberList)
                {
                    if (s.Equals(s1))
                    {
                        isreg = true;
                        cantuse = false;
                        button4.Enabled = true;
                        button5.Enabled = true;
                        button6.Enabled = true;
                        button7.Enabled = true;
                        button16.Enabled = true;
                        button17.Enabled = true;
                        button18.Enabled = true;
                        button19.Enabled = true;
                        CreatModelButton.Enabled = true;
                    }
                }
            }

            // Registered copies only get the welcome message; the trial counter below is neither
            // read nor advanced.
            if (isreg)
            {
                MessageBox.Show("欢迎使用星图软件,软件文件夹内带详细说明书,或不清楚,请参看软件说明书");
            }
            else
            {
                // Registry.GetValue returns null when the key itself is missing, and casting that
                // null to int throws, so the catch creates the DWORD cs with value 0 on first run.
                // If only the value is missing, the default 0 is returned and no exception occurs.
                // Writing under HKEY_LOCAL_MACHINE normally needs administrator rights.
                try
                {
                    int a;

                    a = (int)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs",0);
                    MessageBox.Show("您已经使用了" + a + "次！", "信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                }
                catch
                {
                    MessageBox.Show("欢迎使用本软件！", "信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", 0, Microsoft.Win32.RegistryValueKind.DWord);

                }

                // The count shown above is the value before this start is counted. Below 30 it is
                // incremented, and passing an int to SetValue stores a DWORD. A fresh machine
                // reads 0 and stores 1. The start that reads 29 stores 30, and the next start
                // reads 30, sets cantuse and stops counting.
                int c = (int)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs",0);
                if (c < 30)
                {
                    int b;
                    b = c + 1;
                    Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", b);
                }
                else
                {
                    // cantuse makes both button5_Click variants show the registration message
                    // instead of exporting. The stored value stays at 30, so every later start
                    // lands here.
                    cantuse = true;
                   

                    DialogResult result = MessageBox.Show("试用次数已到！您是否需要注册？", "信息", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Choosing Yes opens photo2kml.Form2 modally. When it closes, Load
                        // continues with the flags as set above.
                        photo2kml.Form2 gui = new photo2kml.Form2();
                        gui.ShowDialog();

                    }
                    else
                    {
                        MessageBox.Show("很抱歉，你使用的功能有限制，有你的支持，我们才能开发出更强大的软件,感谢长久以来对我们关注，你还可以继续使用部分功能！");
                    }

                }

            }
    
            // Both icons start as the yellow and red pushpins from the 图标\pushpin folder under the
            // startup directory; Image.FromFile throws if either file is missing. The full path
            // goes into the image's Tag because savetoini writes the Tag and readfromini rebuilds
            // the path from it.
            NormalIcon.BackgroundImage = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath + "\\图标\\pushpin", "ylw-pushpin.png"));
            NormalIcon.BackgroundImage.Tag = Path.Combine(Application.StartupPath + "\\图标\\pushpin", "ylw-pushpin.png");

            HiglightIcon.BackgroundImage = System.Drawing.Image.FromFile(Path.Combine(Application.StartupPath + "\\图标\\pushpin", "red-pushpin.png"));
            HiglightIcon.BackgroundImage.Tag = Path.Combine(Application.StartupPath + "\\图标\\pushpin", "red-pushpin.png");
            
           
          
            
            // Turns off the WinForms check that throws when a control is touched from a thread
            // other than the one that created it. The setting is static, so it applies to every
            // control in the process.
            Control.CheckForIllegalCrossThreadCalls = false;//设置异常检查
            
            // A separate pass over the same subkeys; each matching key sets its own flag among
            // is3, is2 and is1, independently of the others.
            foreach (string key in retkey.GetSubKeyNames())
            {
                if (key == sr.GetRNum1("3"))
                {
                    is3 = true;
                }
                if (key == sr.GetRNum1("2"))
                {
                    is2 = true;

                }
                if (key == sr.GetRNum1("1"))
                {
                    is1 = true;

                }

            }

        }

        
        /// <summary>
        /// Writes colors, radio states, icon paths and column headers into the INI file at
        /// iniFilePath. It then recursively writes the state of every leaf control under cls.
        /// readfromini reads the same sections and keys back.
        /// </summary>
        public void savetoini(Control cls ,string iniFilePath)
        {
             读取EXCEL.INIClass ini = new 读取EXCEL.INIClass(iniFilePath);
             // Colors are stored as ToArgb signed integers, so opaque red is -65536, which
             // Color.FromArgb in readfromini turns back into the same color.
             ini.IniWriteValue("color", NormalIconColorButton8.Name, NormalIconColorButton8.BackColor.ToArgb().ToString());
             ini.IniWriteValue("color", NormalLabelColorbutton8.Name, NormalLabelColorbutton8.BackColor.ToArgb().ToString());
             ini.IniWriteValue("color", HiglightLabelColorbutton.Name, HiglightLabelColorbutton.BackColor.ToArgb().ToString());
             ini.IniWriteValue("color", HiglightIconColorButton.Name, HiglightIconColorButton.BackColor.ToArgb().ToString());
             ini.IniWriteValue("color", NormalLineColorButton8.Name, NormalLineColorButton8.BackColor.ToArgb().ToString());
            
             ini.IniWriteValue("color", HighLightLineColorbutton9.Name, HighLightLineColorbutton9.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", button20.Name, button20.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", button21.Name, button21.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", button22.Name, button22.BackColor.ToArgb().ToString());
            
             ini.IniWriteValue("color", button23.Name, button23.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", button24.Name, button24.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", button25.Name, button25.BackColor.ToArgb().ToString());
           
             ini.IniWriteValue("color", button26.Name, button26.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", pfillcolorbutton20.Name, pfillcolorbutton20.BackColor.ToArgb().ToString());
             
             ini.IniWriteValue("color", outerlinecolorbutton21.Name, outerlinecolorbutton21.BackColor.ToArgb().ToString());


            // Only these four radio buttons are written. bool.ToString gives "True" or "False"
            // with a capital letter, which matches the comparison in readfromini.
            ini.IniWriteValue("radiobutton", InSameColumnradioButton.Name, InSameColumnradioButton.Checked.ToString());
            ini.IniWriteValue("radiobutton", InSameRowradioButton2.Name, InSameRowradioButton2.Checked.ToString());
            ini.IniWriteValue("radiobutton", radioButton1isinsamexls.Name, radioButton1isinsamexls.Checked.ToString());

            ini.IniWriteValue("radiobutton", InSameColumnradioButtonAndName.Name, InSameColumnradioButtonAndName.Checked.ToString());

            //图标存储设定
            ini.IniWriteValue("normalicon", "tag", NormalIcon.BackgroundImage.Tag.ToString());
            // The Tag holds the full image path set in Form1_Load or readfromini; a
            // BackgroundImage without a Tag throws here.
            ini.IniWriteValue("higlighticon", "tag", HiglightIcon.BackgroundImage.Tag.ToString());
            // Column headers go under the datacolumn section with keys 0, 1, 2 and so on.
            for (int i = 0; i < DatagridViewHeadText.Count; i++)
            {
                ini.IniWriteValue("datacolumn", i.ToString(), DatagridViewHeadText[i].ToString());
            }
            // The count saved here is the longitude combo box's item count, not
            // DatagridViewHeadText.Count. readfromini uses it as the number of comboxtext entries
            // to read back.
            ini.IniWriteValue("datacolumncount", "count", LongitudeColumncomboBox1.Items.Count.ToString());

            
            foreach (Control c in cls.Controls)
            {
                // tempcount is reset for each control. Only the longitude combobox writes
                // "comboxtext", matching the count stored in "datacolumncount".
                int tempcount = 0;
                // Controls with children are walked recursively, each call opening a fresh
                // INIClass on the same path. NumericUpDown reports child controls of its own,
                // which is why it is also handled in this branch.
                if (c.HasChildren == true)
                {
                    savetoini(c, iniFilePath);
                    if (c.GetType() == typeof(NumericUpDown))
                    {
                        NumericUpDown nud = c as NumericUpDown;
                        ini.IniWriteValue("numberupdow", nud.Name, nud.Value.ToString());
                    }

                }
                else
                {
                    // Type checks use exact GetType equality, so classes derived from these
                    // controls are not saved.
                    if (c.GetType() == typeof(NumericUpDown))
                    {
                        NumericUpDown nud = c as NumericUpDown;
                        ini.IniWriteValue("numberupdow", nud.Name, nud.Value.ToString());
                    }
                    if (c.GetType() == typeof(ComboBox))
                    {
                        ComboBox nud = c as ComboBox;
                        // A combo box showing 无 is stored as -1, which readfromini treats as no
                        // selection. Otherwise its SelectedIndex is stored, which is itself -1
                        // when nothing is selected.
                        if (nud.Text != "无")
                        {
                            ini.IniWriteValue("combox", nud.Name, nud.SelectedIndex.ToString());
                        }
                        else
                        {
                            ini.IniWriteValue("combox", nud.Name, "-1");
                        }
                        // The longitude combo box is the single source of column names. Its items
                        // are written under comboxtext, and readfromini reuses them to refill
                        // every column combo box and checked list box.
                        if (nud == LongitudeColumncomboBox1)
                        {
                            ini.IniWriteValue("comboxcount", "count", nud.Items.Count.ToString());
                            for (int i = 0; i < nud.Items.Count; i++)
                            {
                                ini.IniWriteValue("comboxtext", i.ToString(), nud.Items[i].ToString());
                            }
                        }
                        tempcount++;
                    }
                    if (c.GetType() == typeof(TextBox))
                    {
                        TextBox nud = c as TextBox;
                        ini.IniWriteValue("textbox", nud.Name, nud.Text);
                    }
                    if (c.GetType() == typeof(CheckedListBox))
                    {
                        string CheckListString = "";
                        CheckedListBox ckl = c as CheckedListBox;

                       
                        // Checked indexes are joined with a trailing comma: items 0 and 2 checked
                        // give "0,2,", and none checked gives an empty string.
                        for (int i = 0; i < ckl.Items.Count; i++)
                        {
                            if (ckl.GetItemChecked(i) == true)
                            {
                                CheckListString = CheckListString + i.ToString() + ",";
                            }
                        }
                        ini.IniWriteValue("checkedlistbox", ckl.Name, CheckListString.ToString());
                    }
                    // Check boxes are saved as lowercase true or false, which readfromini compares
                    // against exactly.
                    if (c.GetType() == typeof(CheckBox))
                    {
                        CheckBox tchck = c as CheckBox;
                        if (tchck.Checked)
                        {
                            ini.IniWriteValue("checkbox", tchck.Name, "true");
                        }
                        else
                        {
                            ini.IniWriteValue("checkbox", tchck.Name, "false");
                        }
                    }
                }
            }



        }
        /// <summary>
        /// Restores what savetoini wrote: colors, icon images, then a recursive pass that refills
        /// combo boxes and checked list boxes with the saved column names and reapplies selections
        /// and states. It ends by setting the default model path when chkboxModelDefault is
        /// checked.
        /// </summary>
        public void readfromini(Control cls, string iniFilePath1)
        {
             读取EXCEL.INIClass ini = new 读取EXCEL.INIClass(iniFilePath1);

             // Each of the fifteen color entries must hold an integer string, or Convert.ToInt32
             // throws FormatException.
             NormalIconColorButton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalIconColorButton8.Name)));

             NormalLabelColorbutton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalLabelColorbutton8.Name)));

             HiglightLabelColorbutton.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HiglightLabelColorbutton.Name)));

             HiglightIconColorButton.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HiglightIconColorButton.Name)));

             NormalLineColorButton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalLineColorButton8.Name)));

             HighLightLineColorbutton9.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HighLightLineColorbutton9.Name)));

             pfillcolorbutton20.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", pfillcolorbutton20.Name)));

             outerlinecolorbutton21.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", outerlinecolorbutton21.Name)));

             button20.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button20.Name)));
             
             button21.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button21.Name)));
            
             button22.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button22.Name)));
            
             button23.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button23.Name)));
             
             button24.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button24.Name)));
            
             button25.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button25.Name)));
             
             button26.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button26.Name)));
             

              //图标读设定
              string[] ss = ini.IniReadValue("normalicon", "tag").Split(new char[] { '\\', '/' });
              // Only the last two segments of the saved Tag are kept and rejoined under the
              // current startup folder. A saved C:\app\图标\pushpin\red-pushpin.png therefore loads
              // 图标\pushpin\red-pushpin.png from wherever the program now runs. A Tag with fewer
              // than two segments makes the index negative and throws.
              NormalIcon.BackgroundImage = Image.FromFile(Application.StartupPath + "\\图标\\" + ss[ss.Length -2] + "\\" + ss[ss.Length -1]);
            

              string[] ss1 = ini.IniReadValue("higlighticon", "tag").Split(new char[] { '\\', '/' });
              HiglightIcon.BackgroundImage = Image.FromFile(Application.StartupPath + "\\图标\\" + ss1[ss1.Length-2] + "\\" + ss1[ss1.Length-1]);


              // The Tags are reset to the rebuilt paths so a later savetoini records the current
              // location.
              NormalIcon.BackgroundImage.Tag = Application.StartupPath + "\\图标\\" + ss[ss.Length-2] + "\\" + ss[ss.Length-1];
              HiglightIcon.BackgroundImage.Tag = Application.StartupPath + "\\图标\\" + ss1[ss1.Length-2] + "\\" + ss1[ss1.Length-1];
           
              // columncount sets how many comboxtext entries are read into each rebuilt list
              // below. It is a field, so it keeps this value after the method returns.
              columncount = Convert.ToInt32(ini.IniReadValue("datacolumncount", "count"));

              foreach (Control c in cls.Controls)
              {
                  if (c.HasChildren == true)
                  {
                      readfromini(c, iniFilePath1);
                      if (c.GetType() == typeof(NumericUpDown))
                      {
                          NumericUpDown nud = c as NumericUpDown;
                          // A blank stored value leaves Value unchanged. A value outside the
                          // control's Minimum and Maximum makes the setter throw
                          // ArgumentOutOfRangeException.
                          if (ini.IniReadValue("numberupdow", nud.Name).Trim() != "")
                              nud.Value = Convert.ToDecimal(ini.IniReadValue("numberupdow", nud.Name));
                      }
                  }
                  else
                  {

                      if (c.GetType() == typeof(ComboBox))
                      {
                          ComboBox Cbox = c as ComboBox;
                          // Every combo box is cleared and refilled with columncount saved column
                          // names; columncount 4 reads comboxtext keys 0 through 3.
                          Cbox.Items.Clear();
                          for (int i = 0; i < columncount; i++)
                          {
                              // These four named combo boxes hold KML altitude modes instead. They
                              // are cleared and refilled on every loop pass, so they end with the
                              // five modes once, but stay empty when columncount is 0.
                              if (Cbox.Name != "LineModecomboBox1" && Cbox.Name != "polygonHeightModecomboBox1" && Cbox.Name != "comboBox1LineMode" && Cbox.Name != "comboBox2")
                              {
                                  Cbox.Items.Add(ini.IniReadValue("comboxtext", i.ToString()));
                              }
                              else
                              {
                                  Cbox.Items.Clear();
                                  string[] sText = { "clampToGround", "relativeToSeaFloor", "clampToSeaFloor", "relativeToGround", "absolute" };
                                  foreach (string s1 in sText)
                                  {
                                      Cbox.Items.Add(s1);
                                  }
                              }
                          }
                          // The saved index is applied only when the list has more than one item
                          // and the value is neither -1 nor blank. An index past the end of the
                          // refilled list makes the setter throw.
                          if (Cbox.Items.Count > 1 && ini.IniReadValue("combox", Cbox.Name) != "-1" && ini.IniReadValue("combox", Cbox.Name).Trim() != "")
                              Cbox.SelectedIndex = Convert.ToInt32(ini.IniReadValue("combox", Cbox.Name));
                       
                      }
                      // Every plain TextBox is overwritten with its saved text.
                      if (c.GetType() == typeof(TextBox))
                      {
                          TextBox nud = c as TextBox;
                          nud.Text = ini.IniReadValue("textbox", nud.Name);
                      }
                      if (c.GetType() == typeof(CheckedListBox))
                      {
                          CheckedListBox ckl = c as CheckedListBox;
                          // Checked list boxes get the same column names, then each index found in
                          // the saved comma list is checked. The empty piece after the trailing
                          // comma matches no index.
                          ckl.Items.Clear();

                          for (int i = 0; i < columncount; i++)
                          {
                              ckl.Items.Add(ini.IniReadValue("comboxtext", i.ToString()));
                          }
                          string[] split1111 = null;
                          split1111 = ini.IniReadValue("checkedlistbox", ckl.Name).Split(new Char[] { ',' });
                          for (int i = 0; i < ckl.Items.Count; i++)
                          {
                              if (split1111.Contains(i.ToString()))
                              {
                                  ckl.SetItemChecked(i, true);
                              }
                          }
                      }
                      if (c.GetType() == typeof(CheckBox))
                      {
                          CheckBox tchck = c as CheckBox;
                          // Only the exact string true checks the box; anything else unchecks it.
                          if (ini.IniReadValue("checkbox", tchck.Name) == "true")
                          {
                              tchck.Checked = true;
                          }
                          else
                          {
                              tchck.Checked = false;
                          }
                      }
                      if (c.GetType() == typeof(RadioButton))
                      {
                          RadioButton trb = c as RadioButton;
                          // Only "True" checks a radio button. This runs for every RadioButton
                          // found, not just the four that savetoini writes, so any other stored
                          // value unchecks it.
                          if (ini.IniReadValue("radiobutton", trb.Name) == "True")
                          {
                              trb.Checked = true;
                          }
                          else
                          {
                              trb.Checked = false;
                          }
                      }



                  }
              }
              // Runs after the recursive pass has restored chkboxModelDefault. A saved checked
              // state therefore replaces the restored text of ShareModePathtextBox2 with
              // model\SUPreview2.dae under the startup folder.
              if (chkboxModelDefault.Checked == true)
              {
               
                  ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
     
              }
        }


    }

     
    
}
