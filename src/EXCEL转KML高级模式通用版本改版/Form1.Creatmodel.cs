/*
 * Turns the rows of dataGridView1 into 3D model placemarks. For the button handlers it also packs
 * the resulting KML, the model files and the textures into a KMZ archive. Each entry point first
 * copies the combo box and text box choices into form fields, resets the per-run lists and
 * strings, then walks the grid rows, appending one placemark string per usable row to
 * modelcollection and recording the model file paths it needs. The CreatModelStyleAndData2015105
 * overloads return that string and record paths in pics, while the CreatModelButton_Click
 * overloads record them in modelist, write the KML, zip everything into a .kmz beside it and
 * delete the KML. The checkbox handlers set isShare3dModel, which chooses between one shared model
 * and a model named in each row, and isHightlightMode; the static and private helpers compute
 * great-circle distances, offset a point by distance and bearing, and format decimal degrees as
 * degrees, minutes and seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1
    {

        /// <summary>
        /// Builds the placemark text for all usable rows and returns it, or returns null after a
        /// message when cantuse is set. toweroffsetx and toweroffsety are subtracted only in the
        /// plain decimal branch, so the three degree-minute-second styles ignore them. Model paths
        /// go into pics, which this method never clears, so they accumulate across calls; the
        /// Contains checks keep each model path in it once.
        /// </summary>
        public string CreatModelStyleAndData2015105(double toweroffsetx,double toweroffsety)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用"); return null;
            }
            // Convert.ToInt32 throws on non-numeric text in textBox1 or textBox6, and that happens
            // before any field below is reset.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // LonLatStartRow holds the typed start row minus one: typing 3 stores 2.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Each of these fields is a combo box's SelectedIndex and is later used directly as a
            // grid column index, so item n of the combo box addresses grid column n.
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
            //----------init
            pointnamearray.Clear();
            // The lists and strings filled during a run are reset here so nothing from an earlier
            // run carries over; pics is left as it is.
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";

            // An empty shared model path is replaced by SUPreview2.dae in the model folder under
            // the start folder, for example C:\app\model\SUPreview2.dae. The value is written back
            // into the text box, so the row loop and the texture step below read the same path.
            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }
            // The positions of checked items are stored as strings, so checking items 0 and 2
            // gives "0" and "2". All three lists are filled before the row loop, which calls
            // creatpointname for each row.
            for (int checknum = 0; checknum < IconNameColumns.Items.Count; checknum++)
            {
                if (IconNameColumns.GetItemChecked(checknum))
                {
                    pointnamearray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerTextColumns.Items.Count; checknum++)
            {
                if (IconInnerTextColumns.GetItemChecked(checknum))
                {
                    pointdescriptionarray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerImageColumns.Items.Count; checknum++)
            {
                if (IconInnerImageColumns.GetItemChecked(checknum))
                {
                    pointpicturearray.Add(checknum.ToString());
                }
            }

            // The loop starts at LonLatStartRow - 1, two below the typed start row: typing 3 gives
            // LonLatStartRow 2 and a first grid row index of 1.
            for (int stylenum = LonLatStartRow - 1; stylenum < dataGridView1.RowCount; stylenum++)
            {
                // A row is used only if its longitude cell is non-null and not blank after
                // trimming, and its latitude cell is non-null. A latitude cell holding a blank
                // string still passes and reaches the coordinate conversion below.
                if (dataGridView1[LongitudeColumn, stylenum].Value != null && dataGridView1[LongitudeColumn, stylenum].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, stylenum].Value != null)
                {
                    // In shared mode every row places the same model, so each placemark gets only
                    // the shared file's name, while pics receives the full path once.
                    if (isShare3dModel)
                    {
                        modelforldertemp = Path.GetFileName(ShareModePathtextBox2.Text);
                        if (!pics.Contains(ShareModePathtextBox2.Text))
                        {
                            if (ShareModePathtextBox2.Text.Trim() != "")
                                pics.Add(ShareModePathtextBox2.Text);
                        }

                    }
                    else
                    {
                        // The cell value is treated as a file name inside the model folder. A null
                        // cell counts as blank and adds no model.
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value);
                        // The Contains check stops rows that name the same file from recording it
                        // twice.
                        if (!pics.Contains(modelforldertemp))
                        {
                            if (Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value).Trim() != "")
                                pics.Add(modelforldertemp);
                        }

                        // Once the full path is recorded, only the file name is kept for the
                        // placemark.
                        modelforldertemp = Path.GetFileName(modelforldertemp);
                    }
                    plackname = creatpointname(stylenum);
                    // When the heading combo box reads "未选定", no heading column is chosen and
                    // every row gets "0". Otherwise the cell's text is used, and an empty or null
                    // cell also gives "0", because Convert.ToString turns null into an empty
                    // string.
                    if (modelHeadingcomboBox2.Text != "未选定")
                    {
                        if (Convert.ToString(dataGridView1[modelHeadingIndex, stylenum].Value) != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, stylenum].Value.ToString();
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

                    // The checked radio button chooses how both cells are read: rB_dmsStyle goes
                    // through dmf2d, rb_dfmne through PTKdmf2d and rbDMSLikeDStyle through
                    // RTKdmf2d. With none checked, the cells are taken as decimal degrees. The
                    // coordinate string passed on is "longitude,latitude" in every branch.
                    if (rB_dmsStyle.Checked == true)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon,modelHeadingText);
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, (Convert.ToDouble(dataGridView1[LongitudeColumn, stylenum].Value) - toweroffsetx).ToString() + "," + (Convert.ToDouble(dataGridView1[LatitudeColumn, stylenum].Value) - toweroffsety).ToString(), modelHeadingText);
                 
                    }
                }
            }

            // The model path is split into its folder and its file name, so the textures are
            // taken from the model's folder: C:\a\model\x.dae gives C:\a\model\texture0.png.
            if (chkboxModelDefault.Checked)
            {
                savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
                // These five texture paths are added without a Contains check and come from the
                // shared model path's folder even in per-row mode.
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");
            }

            // With no usable rows the result is an empty string, not null.
            return modelcollection;
        }

        /// <summary>
        /// Works like the offset overload except in the decimal branch, which passes the cell text
        /// unchanged instead of parsing it. A non-numeric cell therefore does not throw there and
        /// reaches the placemark as written.
        /// </summary>
        public string CreatModelStyleAndData2015105()
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用"); return null;
            }  TablehasLonStart = Convert.ToInt32(textBox1.Text);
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
            modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;
            //----------init
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";

            // Same default as in the overload above; the texture step at the end reads this path
            // as well.
            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }
            for (int checknum = 0; checknum < IconNameColumns.Items.Count; checknum++)
            {
                if (IconNameColumns.GetItemChecked(checknum))
                {
                    pointnamearray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerTextColumns.Items.Count; checknum++)
            {
                if (IconInnerTextColumns.GetItemChecked(checknum))
                {
                    pointdescriptionarray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerImageColumns.Items.Count; checknum++)
            {
                if (IconInnerImageColumns.GetItemChecked(checknum))
                {
                    pointpicturearray.Add(checknum.ToString());
                }
            }

            for (int stylenum = LonLatStartRow - 1; stylenum < dataGridView1.RowCount; stylenum++)
            {
                if (dataGridView1[LongitudeColumn, stylenum].Value != null && dataGridView1[LongitudeColumn, stylenum].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, stylenum].Value != null)
                {
                    if (isShare3dModel)
                    {
                        modelforldertemp = Path.GetFileName(ShareModePathtextBox2.Text);
                        if (!pics.Contains(ShareModePathtextBox2.Text))
                        {
                            if (ShareModePathtextBox2.Text.Trim() != "")
                                pics.Add(ShareModePathtextBox2.Text);
                        }

                    }
                    else
                    {
                        // The folder text and the cell are joined with a backslash: folder C:\m
                        // and cell tower.dae give C:\m\tower.dae, and the placemark keeps only
                        // tower.dae.
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value);
                        if (!pics.Contains(modelforldertemp))
                        {
                            if (Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value).Trim() != "")
                                pics.Add(modelforldertemp);
                        }

                        modelforldertemp = Path.GetFileName(modelforldertemp);
                    }
                    plackname = creatpointname(stylenum);
                    if (modelHeadingcomboBox2.Text != "未选定")
                    {
                        if (Convert.ToString(dataGridView1[modelHeadingIndex, stylenum].Value) != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, stylenum].Value.ToString();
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

                    if (rB_dmsStyle.Checked == true)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else
                    {
                        // The cells go into the placemark as their text: "116.5" and "39.9" give
                        // "116.5,39.9".
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, (dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + (dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                }
            }

            // The textures are taken from the model's folder.
            if (chkboxModelDefault.Checked)
            {
                savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");
            }
            return modelcollection;
        }


        /// <summary>
        /// Handles the create button. Model paths are collected into modelist instead of pics; the
        /// method then asks for a save path, writes the KML, zips it with the models and textures
        /// into a .kmz and removes the KML.
        /// </summary>
        public void CreatModelButton_Click(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用"); return;
            }
            // The button is disabled for the run and re-enabled at the end, which is also reached
            // when the save dialog is cancelled.
            CreatModelButton.Enabled = false;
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
            modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;
            //----------init
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";

            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }
            for (int checknum = 0; checknum < IconNameColumns.Items.Count; checknum++)
            {
                if (IconNameColumns.GetItemChecked(checknum))
                {
                    pointnamearray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerTextColumns.Items.Count; checknum++)
            {
                if (IconInnerTextColumns.GetItemChecked(checknum))
                {
                    pointdescriptionarray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerImageColumns.Items.Count; checknum++)
            {
                if (IconInnerImageColumns.GetItemChecked(checknum))
                {
                    pointpicturearray.Add(checknum.ToString());
                }
            }

            for (int stylenum = LonLatStartRow - 1; stylenum < dataGridView1.RowCount; stylenum++)
            {
                // A model cell reading "未选定" excludes the row. A null model cell counts as
                // blank.
                if (dataGridView1[LongitudeColumn, stylenum].Value != null && dataGridView1[LongitudeColumn, stylenum].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, stylenum].Value != null && Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value) != "未选定")
                {
                    if (isShare3dModel)
                    {
                        modelforldertemp = Path.GetFileName(ShareModePathtextBox2.Text);
                        // modelist is cleared both at the start of the run and after the archive
                        // is saved, so each archive holds only this run's files.
                        if (!modelist.Contains(ShareModePathtextBox2.Text))
                        {
                            if (ShareModePathtextBox2.Text.Trim() != "")
                                modelist.Add(ShareModePathtextBox2.Text);
                        }

                    }
                    else
                    {
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value);
                        if (!modelist.Contains(modelforldertemp))
                        {
                            if (Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value).Trim() != "")
                                modelist.Add(modelforldertemp);
                        }

                        modelforldertemp = Path.GetFileName(modelforldertemp);
                    }
                    plackname = creatpointname(stylenum);
                    if (modelHeadingcomboBox2.Text != "未选定")
                    {
                        if (Convert.ToString(dataGridView1[modelHeadingIndex, stylenum].Value) != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, stylenum].Value.ToString();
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
                    if (rB_dmsStyle.Checked == true)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, dataGridView1[LongitudeColumn, stylenum].Value.ToString() + "," + dataGridView1[LatitudeColumn, stylenum].Value.ToString(), modelHeadingText);
                    }
            
                }

            }

            // Cancelling the dialog writes nothing, and the collected placemarks stay in
            // modelcollection until the next run resets it.
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string savepath = saveFileDialog1.FileName;
                // The extension check is case-sensitive, so "a.KML" becomes "a.KML.kml", and a
                // name without an extension, "a", becomes "a.kml".
                if (System.IO.Path.GetExtension(savepath) != ".kml")
                    savepath += ".kml";
                    // The document name is the chosen file name without its extension, placed
                    // between km.modekmlhead and the closing name tag. It comes from
                    // saveFileDialog1.FileName, so "a.KML" is named "a" even though the file is
                    // written as "a.KML.kml".
                    string modelkmlresult = km.modekmlhead + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + modelcollection + km.modekmlend;
                    System.IO.File.WriteAllText(savepath, modelkmlresult, System.Text.Encoding.UTF8);
                    // The KML itself is listed in modelist so it is packed together with the
                    // models.
                    modelist.Add(savepath);

                    // Texture paths are added only when chkboxModelDefault is checked, and they
                    // always come from the shared model path, even when rows name their own
                    // models.
                    if (chkboxModelDefault.Checked)
                    {
                        // The textures are taken from the model's folder.
                        savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
                        modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                        modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                        modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                        modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                        modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");
                    }

                    // AddFiles with an empty archive folder stores every listed file at the
                    // archive root, keeping only file names, which matches the placemarks
                    // referring to models by file name alone.
                    Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
                    IEnumerable<string> fileQuery = modelist.OfType<string>();

                    zip.AddFiles(fileQuery, "");

                    // ChangeExtension replaces the final extension: C:\out\a.kml is saved as
                    // C:\out\a.kmz, and a.KML.kml as a.KML.kmz.
                    zip.Save(System.IO.Path.ChangeExtension(savepath, ".kmz"));

                    // The KML on disk is deleted once its copy is inside the archive.
                    if (System.IO.File.Exists(savepath))
                    {
                        System.IO.File.Delete(savepath);

                    }
                    modelist.Clear();
                    fileQuery = modelist.OfType<string>();
            }
            CreatModelButton.Enabled = true;
        }



        /// <summary>
        /// Lets the user pick the folder that per-row model names are joined to. Cancelling keeps
        /// the previous folder. Both modelforlder and the text box receive the path, and the row
        /// loops read the text box.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                modelforlder = folderBrowserDialog1.SelectedPath;
                ModelSourceFoldertextBox2.Text = modelforlder;
            }


        }

        /// <summary>
        /// Mirrors the checkbox state into isHightlightMode.
        /// </summary>
        private void HighlightModeCheckedBox_CheckedChanged(object sender, EventArgs e)
        {
            if (HighlightModeCheckedBox.Checked)
            {
                isHightlightMode = true;
            }
            else
                isHightlightMode = false;
        }

        /// <summary>
        /// Sets the shared model path. The filter lists only .dae files, and cancelling keeps the
        /// previous path.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "dae模型|*.dae";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ShareModePathtextBox2.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Mirrors the checkbox into isShare3dModel, which the row loops read to choose between one
        /// shared model for every row and a model file named in each row.
        /// </summary>
        private void ShareModelcheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (ShareModelcheckBox1.Checked)
            {
                isShare3dModel = true;
            }
            else
                isShare3dModel = false;
        }

        /// <summary>
        /// Checks every item in IconNameColumns.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                IconNameColumns.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Inverts each item's check state, so checked items become unchecked and the rest become
        /// checked.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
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


        /// <summary>
        /// Converts degrees to radians: 180 gives π and 90 gives π/2.
        /// </summary>
        private static double rad(double d)
        {
            return d * Math.PI / 180.0;
        }

        /// <summary>

        /// 计算两点位置的距离，返回两点的距离，单位 米

        /// </summary>

        /// <param name="lat1">第一点纬度</param>

        /// <param name="lng1">第一点经度</param>

        /// <param name="lat2">第二点纬度</param>

        /// <param name="lng2">第二点经度</param>

        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {

            double radLat1 = rad(lat1);

            double radLat2 = rad(lat2);

            double a = radLat1 - radLat2;

            double b = rad(lng1) - rad(lng2);

            // Haversine formula for the central angle between the points, with a as the latitude
            // difference and b as the longitude difference, both in radians; two identical points
            // give 0.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));

            // Multiplying by EARTH_RADIUS turns the angle into a length in that constant's unit.
            result = result * EARTH_RADIUS;

            // Rounds to five decimal places: 1234.567891 becomes 123456789.1, rounds to 123456789
            // and divides back to 1234.56789. Math.Round rounds exact halves to the even
            // neighbour.
            result = Math.Round(result * 100000) / 100000;

            return result;
        }

        /// <summary>
        /// 根据一个经度纬度，一定距离，角度（正北为0，正东为90），求新的经度纬度
        /// </summary>
        private string ConvertDistanceToLogLat(float distance, string logLatPtStr, double angle)
        {
            // The point may be "(lon,lat)" or "lon,lat"; the parentheses are stripped and both
            // parts parsed with the current culture. A string without a comma leaves no second
            // part and throws.
            string[] ptarr = logLatPtStr.Split(',');
            var logPt = Convert.ToDouble(ptarr[0].Replace("(", ""));
            var LatPt = Convert.ToDouble(ptarr[1].Replace(")", ""));

            // 111 is taken as the length of one degree of latitude, which makes the distance
            // kilometres, and a degree of longitude shrinks by the cosine of the latitude.
            // Distance 1.11 at angle 90 from latitude 60 adds 1.11 / (111 × 0.5) = 0.02 degrees of
            // longitude.
            var newLog = logPt + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(LatPt * Math.PI / 180));
            // Northward part of the move: angle 0 and distance 1.11 add 0.01 degrees of latitude,
            // and angle 180 subtracts it.
            var newLat = LatPt + distance * Math.Cos(angle * Math.PI / 180) / 111;

            return newLog.ToString() + "," + newLat.ToString();
        }


        /// <summary>
        /// Same offset as the single-string overload, but with separate longitude and latitude
        /// strings. isdfm routes both strings through dmf2d before parsing, and the result carries
        /// a third value of 0, as in "116.51,39.9,0".
        /// </summary>
        private string ConvertDistanceToLogLat(float distance, string logPtStr, string LatPtStr, double angle, bool isdfm)
        {
            if (isdfm)
            {
                var logPt = Convert.ToDouble(dmf2d(logPtStr));
                var LatPt = Convert.ToDouble(dmf2d(LatPtStr));
                var newLog = logPt + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(LatPt * Math.PI / 180));
                var newLat = LatPt + distance * Math.Cos(angle * Math.PI / 180) / 111;
                return newLog.ToString() + "," + newLat.ToString() + ",0";
            }
            else
            {
                var logPt = Convert.ToDouble(logPtStr);
                var LatPt = Convert.ToDouble(LatPtStr);
                var newLog = logPt + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(LatPt * Math.PI / 180));
                var newLat = LatPt + distance * Math.Cos(angle * Math.PI / 180) / 111;
                return newLog.ToString() + "," + newLat.ToString() + ",0";
            }
        }
        /// <summary>
        /// 将经度或维度的数字转换成度分秒的格式字符
        /// </summary>
        /// <param name="lon">经度或纬度</param>
        /// <returns>度分秒字符串</returns>
        private string ConvertLogLatToString(double lon)
        {
            // Starting from null works because += with a string treats null as empty.
            string result = null;

            //按小数点分割，整数部分为度
            string lonstring = lon.ToString();
            // Example 30.51: the degree part is "30"; the fraction times 60 gives about 30.6
            // minutes, written as "30′"; the remaining 0.6 minute times 60 rounds to 36, so the
            // result is "30°30′36″".
            string[] lons = lonstring.Split('.');
            result += lons[0] + "°";
            //小数部分乘以60得到分
            double lonsec = (lon - Convert.ToDouble(lons[0])) * 60;
            string[] lonseca = lonsec.ToString().Split('.');
            result += lonseca[0] + "′";
            //分的小数部分乘以60并取整得到秒
            if (lonseca.Length > 1)
            {
                // Seconds appear only when the minutes have a fractional part: 120.25 gives
                // exactly 15 minutes and the result "120°15′".
                double tempLat = Math.Round(((lonsec - Convert.ToDouble(lonseca[0])) * 60),0);
                result += tempLat.ToString() + "″";
            }
            return result;
        }

        /// <summary>
        /// Does the click handler's work for a path given by the caller, with no dialog. An empty
        /// shared model path is not filled with a default, and textures are chosen by
        /// isShare3dModel instead of chkboxModelDefault.
        /// </summary>
        public void CreatModelButton_Click(object sender, EventArgs e, string savepath)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用"); return;
            }
            CreatModelButton.Enabled = false;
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
            modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;
            //----------init
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";

            for (int checknum = 0; checknum < IconNameColumns.Items.Count; checknum++)
            {
                if (IconNameColumns.GetItemChecked(checknum))
                {
                    pointnamearray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerTextColumns.Items.Count; checknum++)
            {
                if (IconInnerTextColumns.GetItemChecked(checknum))
                {
                    pointdescriptionarray.Add(checknum.ToString());
                }
            }
            for (int checknum = 0; checknum < IconInnerImageColumns.Items.Count; checknum++)
            {
                if (IconInnerImageColumns.GetItemChecked(checknum))
                {
                    pointpicturearray.Add(checknum.ToString());
                }
            }

            for (int stylenum = LonLatStartRow - 1; stylenum < dataGridView1.RowCount; stylenum++)
            {
               
                // A model cell reading "未选定" excludes the row. A null model cell counts as blank.
                if (dataGridView1[LongitudeColumn, stylenum].Value != null && dataGridView1[LongitudeColumn, stylenum].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, stylenum].Value != null && Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value) != "未选定")
                {
                    if (isShare3dModel)
                    {
                        modelforldertemp = Path.GetFileName(ShareModePathtextBox2.Text);
                        if (!modelist.Contains(ShareModePathtextBox2.Text))
                        {
                            if (ShareModePathtextBox2.Text.Trim() != "")
                                modelist.Add(ShareModePathtextBox2.Text);
                        }

                    }
                    else
                    {
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value);
                        if (!modelist.Contains(modelforldertemp))
                        {
                            if (Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, stylenum].Value).Trim() != "")
                                modelist.Add(modelforldertemp);
                        }

                        modelforldertemp = Path.GetFileName(modelforldertemp);
                    }
                    plackname = creatpointname(stylenum);
                    if (modelHeadingcomboBox2.Text != "未选定")
                    {
                        if (Convert.ToString(dataGridView1[modelHeadingIndex, stylenum].Value) != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, stylenum].Value.ToString();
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
       
                    if (rB_dmsStyle.Checked == true)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, stylenum].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, stylenum].Value.ToString()), modelHeadingText);
                    }
                    else
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, dataGridView1[LongitudeColumn, stylenum].Value.ToString() + "," + dataGridView1[LatitudeColumn, stylenum].Value.ToString(), modelHeadingText);
                    }

                }

            }

            if (System.IO.Path.GetExtension(savepath) != ".kml")
                savepath += ".kml";
            // The document name comes from savepath after the extension step, so a path ending in
            // "a.KML" gives the name "a.KML".
            string modelkmlresult = km.modekmlhead + System.IO.Path.GetFileNameWithoutExtension(savepath) + "</name>" + modelcollection + km.modekmlend;
            System.IO.File.WriteAllText(savepath, modelkmlresult, System.Text.Encoding.UTF8);
            // modelist now holds the models from the loop followed by the KML; the textures are
            // appended next.
            modelist.Add(savepath);

            // In shared mode the branch below splits the shared model's path into its folder and
            // its file name, and the textures are taken from that folder.
            string[] savepathsplit = ShareModePathtextBox2.Text.Split('\\');

            if (isShare3dModel)
            {
                savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
                // These five are listed without the existence check that the per-row branch makes.
                modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                modelist.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");

            }
            else {
                // In per-row mode the textures are taken from the full model source folder path,
                // those of them that the folder holds.
                if (File.Exists(ModelSourceFoldertextBox2.Text + "\\texture0.png")) modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture0.png");
                // Each of the five names is tested separately, so a folder holding only
                // texture0.png and texture2.png contributes just those two.
                if (File.Exists(ModelSourceFoldertextBox2.Text + "\\texture1.png")) modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture1.png");
                if (File.Exists(ModelSourceFoldertextBox2.Text + "\\texture2.png")) modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture2.png");
                if (File.Exists(ModelSourceFoldertextBox2.Text + "\\texture3.png")) modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture3.png");
                if (File.Exists(ModelSourceFoldertextBox2.Text + "\\texture4.png")) modelist.Add(ModelSourceFoldertextBox2.Text + "\\texture4.png");
            }

            // Packs the files as the dialog version does: a flat archive, the KML deleted
            // afterwards, modelist emptied and the button re-enabled.
            Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
            IEnumerable<string> fileQuery = modelist.OfType<string>();

            zip.AddFiles(fileQuery, "");

            zip.Save(System.IO.Path.ChangeExtension(savepath, ".kmz"));

            if (System.IO.File.Exists(savepath))
            {
                System.IO.File.Delete(savepath);

            }
            modelist.Clear();
            fileQuery = modelist.OfType<string>();
            CreatModelButton.Enabled = true;

        }
    }
}
