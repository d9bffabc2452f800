/*
 * Saves the form's settings to an INI file and restores them. savetoini walks the control tree
 * recursively. It writes the fixed colour buttons, radio buttons, icon paths and column headers
 * under named sections, plus each NumericUpDown, ComboBox, TextBox, CheckedListBox and CheckBox
 * keyed by its Name. readfromini reverses this: it rebuilds ComboBox and CheckedListBox items from
 * the saved comboxtext list, then applies the saved selections. readfrominiOnlyChecked applies the
 * saved values to the items the controls already hold. Keys are control names, so a control is
 * restored only if it has the same Name it had when saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    partial class Form1
    {
        /// <summary>
        /// Writes every setting for cls and its descendants into the INI at iniFilePath, calling
        /// itself on each child that has children. Colours are stored as ToArgb integers: opaque
        /// red is written as -65536, and the readers turn it back with Color.FromArgb. The fixed
        /// keys before the loop are written again on each recursive call, with the same values each
        /// time.
        /// </summary>
        public void savetoini(System.Windows.Forms.Control cls, string iniFilePath)
        {
            // Each recursive call makes its own INIClass on the same path, and all of them write
            // into the one file.
            EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass MyINIClass12 =
                new EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass(iniFilePath);
            MyINIClass12.IniWriteValue("color", this.NormalIconColorButton8.Name,
                this.NormalIconColorButton8.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.NormalLabelColorbutton8.Name,
                this.NormalLabelColorbutton8.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.HiglightLabelColorbutton.Name,
                this.HiglightLabelColorbutton.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.HiglightIconColorButton.Name,
                this.HiglightIconColorButton.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.NormalLineColorButton8.Name,
                this.NormalLineColorButton8.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.HighLightLineColorbutton9.Name,
                this.HighLightLineColorbutton9.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button20.Name,
                this.button20.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button21.Name,
                this.button21.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button22.Name,
                this.button22.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button23.Name,
                this.button23.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button24.Name,
                this.button24.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button25.Name,
                this.button25.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.button26.Name,
                this.button26.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.pfillcolorbutton20.Name,
                this.pfillcolorbutton20.BackColor.ToArgb().ToString());
            MyINIClass12.IniWriteValue("color", this.outerlinecolorbutton21.Name,
                this.outerlinecolorbutton21.BackColor.ToArgb().ToString());

            // bool.ToString gives "True" or "False", which is why the readers compare radio values
            // against "True" with a capital letter.
            MyINIClass12.IniWriteValue("radiobutton", InSameColumnradioButton.Name, InSameColumnradioButton.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", InSameRowradioButton2.Name, InSameRowradioButton2.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", radioButton1isinsamexls.Name, radioButton1isinsamexls.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", InSameColumnradioButtonAndName.Name, InSameColumnradioButtonAndName.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", radioButton1.Name, radioButton1.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", rbDMSLikeDStyle.Name, rbDMSLikeDStyle.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", rB_dmsStyle.Name, rB_dmsStyle.Checked.ToString());
            MyINIClass12.IniWriteValue("radiobutton", rb_dfmne.Name, rb_dfmne.Checked.ToString());

            // The image Tag holds the full path of the loaded icon, and the readers keep only its
            // last two path segments. A BackgroundImage or Tag that is null makes this line throw.
            MyINIClass12.IniWriteValue("normalicon", "tag", this.NormalIcon.BackgroundImage.Tag.ToString());
            MyINIClass12.IniWriteValue("higlighticon", "tag", this.HiglightIcon.BackgroundImage.Tag.ToString());

            // Column headers go to the datacolumn section, numbered from 0. The count saved below
            // comes from LongitudeColumncomboBox1's items, and the readers use it as columncount
            // to bound the comboxtext list.
            for (int j = 0; j < this.DatagridViewHeadText.Count; j++)
            {
                MyINIClass12.IniWriteValue("datacolumn", j.ToString(), DatagridViewHeadText[j].ToString());
            }
            MyINIClass12.IniWriteValue("datacolumncount", "count",
                this.LongitudeColumncomboBox1.Items.Count.ToString());


            // This counter is local to each call, so in each container the first ComboBox met
            // writes comboxcount and the comboxtext item list. Later combos in the same container
            // only write their selected index.
            int firsttimeofInitcomboboxitem = 0;
            foreach (Control ctl in cls.Controls)
            {
                // Containers are walked first. A NumericUpDown hosts child controls of its own, so
                // it can land in this branch, which is why both branches check for it.
                if (ctl.HasChildren)
                {
                    savetoini(ctl, iniFilePath);
                    // The exact-type test matches only NumericUpDown itself, not classes derived
                    // from it; the same holds for every type test below.
                    if (ctl.GetType() == typeof(System.Windows.Forms.NumericUpDown))
                    {
                        NumericUpDown tmptbx1 = ctl as NumericUpDown;
                        MyINIClass12.IniWriteValue("numberupdow", tmptbx1.Name, tmptbx1.Value.ToString());
                    }
                }
                else
                {
                    /* 叶控件 */
                    if (ctl.GetType() == typeof(System.Windows.Forms.NumericUpDown))
                    {
                        NumericUpDown tmptbx1 = ctl as NumericUpDown;
                        MyINIClass12.IniWriteValue("numberupdow", tmptbx1.Name, tmptbx1.Value.ToString());
                    }

                    if (ctl.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ComboBox tmpcb = ctl as ComboBox;
                        // A combo showing "未选定" is saved as -1 whatever its SelectedIndex is, and
                        // the readers skip -1, so such a combo is left without a selection.
                        if (tmpcb.Text != "未选定")
                        {
                            MyINIClass12.IniWriteValue("combox", tmpcb.Name, tmpcb.SelectedIndex.ToString());
                        }
                        else
                        {
                            MyINIClass12.IniWriteValue("combox", tmpcb.Name, "-1");
                        }

                        if (firsttimeofInitcomboboxitem == 0)
                        {
                            MyINIClass12.IniWriteValue("comboxcount", "count", tmpcb.Items.Count.ToString());
                            // Item texts are numbered from 0. For example, items A, B and C give
                            // comboxtext 0=A, 1=B, 2=C and comboxcount 3.
                            for (int j = 0; j < tmpcb.Items.Count; j++)
                            {
                                MyINIClass12.IniWriteValue("comboxtext", j.ToString(), tmpcb.Items[j].ToString());
                            }
                        }
                        firsttimeofInitcomboboxitem++;
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        TextBox tmptbx = ctl as TextBox;
                        MyINIClass12.IniWriteValue("textbox", tmptbx.Name, tmptbx.Text);
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckedListBox))
                    {
                        // Checked indices are joined with a trailing comma: items 0 and 2 checked
                        // give "0,2,", and no checked items give an empty value.
                        string text = "";
                        CheckedListBox tmpchk = ctl as CheckedListBox;
                        for (int jj = 0; jj < tmpchk.Items.Count; jj++)
                        {
                            if (tmpchk.GetItemChecked(jj)) text = text + jj.ToString() + ",";
                        }
                        MyINIClass12.IniWriteValue("checkedlistbox", tmpchk.Name, text.ToString());
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        CheckBox tmptbx = ctl as CheckBox;
                        // Checkbox values are written in lowercase, unlike radio buttons, and the
                        // readers compare them against lowercase "true".
                        if (tmptbx.Checked)
                            MyINIClass12.IniWriteValue("checkbox", tmptbx.Name, "true");
                        else MyINIClass12.IniWriteValue("checkbox", tmptbx.Name, "false");
                    }
                }
            }
        }

        /// <summary>
        /// Restores settings written by savetoini into cls and its descendants. Colours, icons and
        /// columncount are reapplied on every recursive call before that level's controls are
        /// visited. A colour value that is not an integer makes Convert.ToInt32 throw, and this
        /// stops the whole restore.
        /// </summary>
        public void readfromini(System.Windows.Forms.Control cls, string iniFilePath1)
        {
            EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass MyINIClass12 =
                new EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass(iniFilePath1);
            this.NormalIconColorButton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalIconColorButton8.Name)));
            this.NormalLabelColorbutton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalLabelColorbutton8.Name)));
            this.HiglightLabelColorbutton.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color",
                    this.HiglightLabelColorbutton.Name)));
            this.HiglightIconColorButton.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.HiglightIconColorButton.Name)));
            this.NormalLineColorButton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalLineColorButton8.Name)));
            this.HighLightLineColorbutton9.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color",
                    this.HighLightLineColorbutton9.Name)));
            this.pfillcolorbutton20.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.pfillcolorbutton20.Name)));
            this.outerlinecolorbutton21.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.outerlinecolorbutton21.Name)));
            this.button20.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button20.Name)));
            this.button21.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button21.Name)));
            this.button22.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button22.Name)));
            this.button23.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button23.Name)));
            this.button24.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button24.Name)));
            this.button25.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button25.Name)));
            this.button26.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button26.Name)));
            // The saved tag is split on both slash kinds, so a path with either separator still
            // yields its folder and file name. For example, C:\app\图标\pin\red.png gives pin and
            // red.png, and the image is reloaded from StartupPath, 图标, pin, red.png. A tag with
            // fewer than two segments makes the index Length - 2 throw.
            string[] normalicon0 =
                MyINIClass12.IniReadValue("normalicon", "tag").Split(new char[] {'\\', '/'});
            this.NormalIcon.BackgroundImage = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar +
                                                                            normalicon0[normalicon0.Length - 2] + Path.DirectorySeparatorChar +
                                                                            normalicon0[normalicon0.Length - 1]);
            string[] higlighticon0 =
                MyINIClass12.IniReadValue("higlighticon", "tag").Split(new char[] {'\\', '/'});
            this.HiglightIcon.BackgroundImage = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar +
                                                                              higlighticon0[higlighticon0.Length - 2] +
                                                                              Path.DirectorySeparatorChar +
                                                                              higlighticon0[higlighticon0.Length - 1]);
            // The Tag is set to the rebuilt path, so a later savetoini writes a path under the
            // current StartupPath.
            this.NormalIcon.BackgroundImage.Tag = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar +
                                                  normalicon0[normalicon0.Length - 2] + Path.DirectorySeparatorChar +
                                                  normalicon0[normalicon0.Length - 1];
            this.HiglightIcon.BackgroundImage.Tag = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar +
                                                    higlighticon0[higlighticon0.Length - 2] + Path.DirectorySeparatorChar +
                                                    higlighticon0[higlighticon0.Length - 1];
            // columncount is a form field shared by both readers. Here it bounds the item lists
            // rebuilt below.
            columncount = Convert.ToInt32(MyINIClass12.IniReadValue("datacolumncount", "count"));

            foreach (Control ctl in cls.Controls)
            {
                if (ctl.HasChildren)
                {
                    readfromini(ctl, iniFilePath1);
                    if (ctl.GetType() == typeof(System.Windows.Forms.NumericUpDown))
                    {
                        NumericUpDown tmptbx1 = ctl as NumericUpDown;
                        // An empty value leaves the control unchanged. A value outside
                        // Minimum..Maximum makes the Value setter throw.
                        if (MyINIClass12.IniReadValue("numberupdow", tmptbx1.Name).Trim() != "")
                        {
                            tmptbx1.Value = Convert.ToDecimal(MyINIClass12.IniReadValue("numberupdow", tmptbx1.Name));
                        }
                    }
                }
                else
                {
                    if (ctl.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ComboBox tmpcb = ctl as ComboBox;
                        // Items are cleared and rebuilt from comboxtext, so a saved index points
                        // at the same text it pointed at when saved.
                        tmpcb.Items.Clear();
                        // Math.Max forces at least one pass, so the four altitude-mode combos get
                        // their list even when columncount is 0. For the other combos, the i <
                        // columncount test then adds nothing.
                        for (int i = 0; i < Math.Max(columncount, 1); i++)
                        {
                            if (tmpcb.Name != "LineModecomboBox1"
                                && tmpcb.Name != "polygonHeightModecomboBox1"
                                && tmpcb.Name != "comboBox1LineMode"
                                && tmpcb.Name != "comboBox2")
                            {
                                // Saved texts are read by index 0 to columncount-1, which matches
                                // savetoini's comboxtext numbering.
                                if (i < columncount) tmpcb.Items.Add(MyINIClass12.IniReadValue("comboxtext", i.ToString()));
                            }
                            else
                            {
                                // The list is cleared on every pass, so the five altitude modes
                                // are not added once per column. With columncount 3, the list
                                // still ends with exactly five items.
                                tmpcb.Items.Clear();
                                string[] temper = new String[] {"clampToGround", "relativeToSeaFloor",
                                "clampToSeaFloor", "relativeToGround", "absolute"};
                                foreach (string s in temper)
                                {
                                    tmpcb.Items.Add(s);
                                }
                            }
                        }
                        // More than one item is required, so a combo with zero or one item keeps
                        // its current selection. An index beyond the rebuilt list makes the
                        // SelectedIndex setter throw.
                        if (tmpcb.Items.Count > 1 && MyINIClass12.IniReadValue("combox", tmpcb.Name) != "-1" &&
                            MyINIClass12.IniReadValue("combox", tmpcb.Name).Trim() != "")
                        {
                            tmpcb.SelectedIndex = Convert.ToInt32(MyINIClass12.IniReadValue("combox", tmpcb.Name));
                        }
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        TextBox tmptbx = ctl as TextBox;
                        tmptbx.Text = MyINIClass12.IniReadValue("textbox", tmptbx.Name);
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckedListBox))
                    {
                        CheckedListBox tmpchk = ctl as CheckedListBox;
                        tmpchk.Items.Clear();
                        // The checked list is refilled from the same comboxtext column names as
                        // the combos, so the saved indices refer to those names.
                        for (int i = 0; i < columncount; i++)
                        {
                            tmpchk.Items.Add(MyINIClass12.IniReadValue("comboxtext", i.ToString()));
                        }
                        string[] chkboxes = null;
                        // "0,2," splits into 0, 2 and an empty entry. The empty entry matches no
                        // index, so only items 0 and 2 get checked, and the other newly added
                        // items stay unchecked.
                        chkboxes = MyINIClass12.IniReadValue("checkedlistbox", tmpchk.Name).Split(new char[] {','});
                        for (int i = 0; i < tmpchk.Items.Count; i++)
                        {
                            if (chkboxes.Contains(i.ToString()))
                            {
                                tmpchk.SetItemChecked(i, true);
                            }
                        }
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        CheckBox tmptbx = ctl as CheckBox;
                        // Anything other than lowercase true, including a missing key, unchecks
                        // the box.
                        if (MyINIClass12.IniReadValue("checkbox", tmptbx.Name) == "true")
                            tmptbx.Checked = true;
                        else tmptbx.Checked = false;
                    }
                }
            }
            // Radio buttons are restored after the walk, one at a time. Setting one to Checked
            // unchecks its auto-check siblings in the same container, so within a group the last
            // true value applied wins.
            if (MyINIClass12.IniReadValue("radiobutton", InSameColumnradioButton.Name) == "True")
                InSameColumnradioButton.Checked = true;
            else InSameColumnradioButton.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", InSameRowradioButton2.Name) == "True")
                InSameRowradioButton2.Checked = true;
            else InSameRowradioButton2.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", InSameColumnradioButton.Name) == "True")
                InSameColumnradioButton.Checked = true;
            else InSameColumnradioButton.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", radioButton1isinsamexls.Name) == "True")
                radioButton1isinsamexls.Checked = true;
            else radioButton1isinsamexls.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", InSameColumnradioButtonAndName.Name) == "True")
                InSameColumnradioButtonAndName.Checked = true;
            else InSameColumnradioButtonAndName.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", radioButton1.Name) == "True")
                radioButton1.Checked = true;
            else radioButton1.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", rbDMSLikeDStyle.Name) == "True")
                rbDMSLikeDStyle.Checked = true;
            else rbDMSLikeDStyle.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", rB_dmsStyle.Name) == "True")
                rB_dmsStyle.Checked = true;
            else rB_dmsStyle.Checked = false;
            if (MyINIClass12.IniReadValue("radiobutton", rb_dfmne.Name) == "True")
                rb_dfmne.Checked = true;
            else rb_dfmne.Checked = false;
            // This runs after the walk, so it overrides any ShareModePathtextBox2 text just read:
            // while the default-model box is checked, the path points at model/SUPreview2.dae
            // under the startup folder.
            if (chkboxModelDefault.Checked)
            {
                this.ShareModePathtextBox2.Text = Application.StartupPath+Path.DirectorySeparatorChar +@"model"+Path.DirectorySeparatorChar+@"SUPreview2.dae";
            }
        }
        /// <summary>
        /// Restores the same settings as readfromini but keeps the items each ComboBox and
        /// CheckedListBox already holds, reapplying only selections and checks. Radio buttons are
        /// restored during the walk, wherever they sit in the tree. IconInnerTextColumns keeps its
        /// check states as they are.
        /// </summary>
        public void readfrominiOnlyChecked(System.Windows.Forms.Control cls, string iniFilePath1)
        {
            EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass MyINIClass12 =
                new EXCEL转KML高级模式通用版本改版.读取EXCEL.INIClass(iniFilePath1);
            this.NormalIconColorButton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalIconColorButton8.Name)));
            this.NormalLabelColorbutton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalLabelColorbutton8.Name)));
            this.HiglightLabelColorbutton.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color",
                    this.HiglightLabelColorbutton.Name)));
            this.HiglightIconColorButton.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.HiglightIconColorButton.Name)));
            this.NormalLineColorButton8.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.NormalLineColorButton8.Name)));
            this.HighLightLineColorbutton9.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color",
                    this.HighLightLineColorbutton9.Name)));
            this.pfillcolorbutton20.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.pfillcolorbutton20.Name)));
            this.outerlinecolorbutton21.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.outerlinecolorbutton21.Name)));
            this.button20.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button20.Name)));
            this.button21.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button21.Name)));
            this.button22.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button22.Name)));
            this.button23.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button23.Name)));
            this.button24.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button24.Name)));
            this.button25.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button25.Name)));
            this.button26.BackColor =
                Color.FromArgb(Convert.ToInt32(MyINIClass12.IniReadValue("color", this.button26.Name)));
            string[] normalicon0 =
                MyINIClass12.IniReadValue("normalicon", "tag").Split(new char[] {'\\', '/'});
            // This reader joins the icon path with backslashes, while readfromini uses
            // Path.DirectorySeparatorChar; on Windows both give the same path.
            this.NormalIcon.BackgroundImage = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\图标\\" +
                                                                            normalicon0[normalicon0.Length - 2] + "\\" +
                                                                            normalicon0[normalicon0.Length - 1]);
            string[] higlighticon0 =
                MyINIClass12.IniReadValue("higlighticon", "tag").Split(new char[] {'\\', '/'});
            this.HiglightIcon.BackgroundImage = System.Drawing.Image.FromFile(System.Windows.Forms.Application.StartupPath + "\\图标\\" +
                                                                              higlighticon0[higlighticon0.Length - 2] +
                                                                              "\\" +
                                                                              higlighticon0[higlighticon0.Length - 1]);
            this.NormalIcon.BackgroundImage.Tag = System.Windows.Forms.Application.StartupPath + "\\图标\\" +
                                                  normalicon0[normalicon0.Length - 2] + "\\" +
                                                  normalicon0[normalicon0.Length - 1];
            this.HiglightIcon.BackgroundImage.Tag = System.Windows.Forms.Application.StartupPath + "\\图标\\" +
                                                    higlighticon0[higlighticon0.Length - 2] + "\\" +
                                                    higlighticon0[higlighticon0.Length - 1];
            columncount = Convert.ToInt32(MyINIClass12.IniReadValue("datacolumncount", "count"));

            foreach (Control ctl in cls.Controls)
            {
                if (ctl.HasChildren)
                {
                    readfrominiOnlyChecked(ctl, iniFilePath1);
                    if (ctl.GetType() == typeof(System.Windows.Forms.NumericUpDown))
                    {
                        NumericUpDown tmptbx1 = ctl as NumericUpDown;
                        if (MyINIClass12.IniReadValue("numberupdow", tmptbx1.Name).Trim() != "")
                        {
                            tmptbx1.Value = Convert.ToDecimal(MyINIClass12.IniReadValue("numberupdow", tmptbx1.Name));
                        }
                    }
                }
                else
                {
                    // Items are not rebuilt here, so the saved index is applied to the current
                    // list and must still be within its range.
                    if (ctl.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ComboBox tmpcb = ctl as ComboBox;
                        if (tmpcb.Items.Count > 1 && MyINIClass12.IniReadValue("combox", tmpcb.Name) != "-1" &&
                            MyINIClass12.IniReadValue("combox", tmpcb.Name).Trim() != "")
                        {
                            tmpcb.SelectedIndex = Convert.ToInt32(MyINIClass12.IniReadValue("combox", tmpcb.Name));
                        }
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        TextBox tmptbx = ctl as TextBox;
                        tmptbx.Text = MyINIClass12.IniReadValue("textbox", tmptbx.Name);
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckedListBox))
                    {
                        CheckedListBox tmpchk = ctl as CheckedListBox;
                        string[] chkboxes = null;
                        chkboxes = MyINIClass12.IniReadValue("checkedlistbox", tmpchk.Name).Split(new char[] {','});
                        // Check states are only ever set, never cleared: an item that is already
                        // checked stays checked even when the saved list leaves it out.
                        if (tmpchk.Name != "IconInnerTextColumns")
                        {
                            for (int i = 0; i < tmpchk.Items.Count; i++)
                            {
                                if (chkboxes.Contains(i.ToString()))
                                {
                                    tmpchk.SetItemChecked(i, true);
                                }
                            }
                        }
                    }
                    if (ctl.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        CheckBox tmptbx = ctl as CheckBox;
                        if (MyINIClass12.IniReadValue("checkbox", tmptbx.Name) == "true")
                            tmptbx.Checked = true;
                        else tmptbx.Checked = false;
                    }
                    // A RadioButton is a leaf, so it is restored as the walk reaches it, using the
                    // capital "True" that bool.ToString wrote.
                    if (ctl.GetType() == typeof(System.Windows.Forms.RadioButton))
                    {
                        RadioButton tmprb = ctl as RadioButton;
                        if (MyINIClass12.IniReadValue("radiobutton", tmprb.Name) == "True")
                            tmprb.Checked = true;
                        else tmprb.Checked = false;
                    }
                }
            }
            if (chkboxModelDefault.Checked)
            {
                this.ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + @"model" + Path.DirectorySeparatorChar + @"SUPreview2.dae";
            }
        }
        /// <summary>
        /// Saves the whole form's settings to a file chosen in the save dialog.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.Filter = "INI配置文件|*.ini";
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string iniFilePath = this.saveFileDialog1.FileName;
                // The extension test is case-sensitive, so "a.INI" becomes "a.INI.ini".
                if (System.IO.Path.GetExtension(iniFilePath) != ".ini")
                {
                    iniFilePath = iniFilePath + ".ini";
                }
                // An existing file is deleted first, so keys from an earlier save that no control
                // writes now do not remain in the new file.
                if (System.IO.File.Exists(iniFilePath))
                {
                    System.IO.File.Delete(iniFilePath);
                    this.savetoini(this, iniFilePath);
                }
                else
                {
                    this.savetoini(this, iniFilePath);
                }
            }
            MessageBox.Show("保存设置完成");
        }

        /// <summary>
        /// Lets the user pick an INI file and restores all settings, rebuilding the item lists.
        /// </summary>
        public void readINIFile()
        {
            this.openFileDialog1.Filter = "ini文件|*.ini";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.readfromini(this, openFileDialog1.FileName);
            }
        }
        /// <summary>
        /// Restores from a known path without a dialog. The OnlyChecked variant below keeps the
        /// current item lists instead of rebuilding them.
        /// </summary>
        public void readINIFile(string inifilename)
        {
            this.readfromini(this, inifilename);
        }
        public void readINIFileOnlyChecked(string inifilename)
        {
            this.readfrominiOnlyChecked(this, inifilename);
        }
        /// <summary>
        /// Works like readINIFile, but returns with a message while cantuse is set.
        /// </summary>
        public void button7_Click(object sender, EventArgs e)
        {
            if (cantuse)
            {
                System.Windows.Forms.MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            this.openFileDialog1.Filter = "ini文件|*.ini";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.readfromini(this, openFileDialog1.FileName);
            }
        }

        private void NormalLabelColorcomboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the icon dialog as a modeless window and gives it this form through formatest.
        /// Show returns at once, so the icon button is disabled while the dialog is still open.
        /// </summary>
        private void NormalIcon_Click(object sender, EventArgs e)
        {
            KMLPOINTDIALOG.图标配制 forma = new KMLPOINTDIALOG.图标配制();
            forma.formatest = this;
            forma.Text = "正常显示时的图标";
            forma.Show();
            NormalIcon.Enabled = false;
        }

        /// <summary>
        /// Works like NormalIcon_Click for the highlight icon, handing the form over through
        /// formatest1 instead.
        /// </summary>
        private void HiglightIcon_Click(object sender, EventArgs e)
        {
            KMLPOINTDIALOG.图标配制 forma = new KMLPOINTDIALOG.图标配制();
            forma.formatest1 = this;
            forma.Text = "高亮显示时的图标";
            forma.Show();
            HiglightIcon.Enabled = false;
        }

        /// <summary>
        /// Copies ShareIconCheckedBox's state into IsShareIconMode on each change.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (ShareIconCheckedBox.Checked == true)
            {
                IsShareIconMode = true;
            }
            else
            {
                IsShareIconMode = false;
            }
        }


        /// <summary>
        /// Each colour button shows its chosen colour as its BackColor, which is the value
        /// savetoini stores. Cancelling the dialog leaves the colour unchanged.
        /// </summary>
        private void NormalLabelColorbutton8_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.NormalLabelColorbutton8.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>
        /// Same pattern for the normal icon colour, sharing colorDialog1, so the dialog opens on
        /// the last colour picked.
        /// </summary>
        private void NormalIconColorButton8_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.NormalIconColorButton8.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>
        /// Same pattern for the highlight label colour.
        /// </summary>
        private void HiglightLabelColorbutton_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.HiglightLabelColorbutton.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>
        /// Same pattern for the highlight icon colour.
        /// </summary>
        private void HiglightIconColorButton_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.HiglightIconColorButton.BackColor = this.colorDialog1.Color;
            }
        }

    }


}
