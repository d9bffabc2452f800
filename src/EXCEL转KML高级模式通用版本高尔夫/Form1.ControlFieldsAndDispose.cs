/*
 * Holds the form's designer-created controls, the state shared by its export and camera routines,
 * and the disposal of the designer's component container. Most combo boxes are read only through
 * SelectedIndex, which the handlers use as a grid column index or a style choice. The checked list
 * boxes pick which columns supply names, description text and pictures. The fields projection, p1,
 * p2, camera, cr and scp are set up elsewhere and are used together when the camera captures a
 * row.
 */
using System.Threading;
using System.Windows.Forms;
using System.Collections;

using 读取EXCEL;
using 字符函数;

using ATL;
using EARTHLib;
using GMap.NET;

using GMap.NET.MapProviders;

using 演示EarthGE;
using DXJ;

using ATL.AudioReaders.FlacTagReader;
using GMap.NET.WindowsForms;
using ImageGlass.ThumbBar;
using Ionic.Zip;
using KlyDataGridView.Sample;
using 数据库Helper;

using OpenExcel;

using Exif;
using PhotoSprite;
using 光谱色光;
using 转换程序;
using 四叉树剖分;
using NPOI;
using NPOI.SS.Util;
using System.Drawing.Imaging;
using KML处理专家;
using TranparentConvert;
using Microsoft.Office.Interop.Excel;
using ShockToMagicalCSharp;

namespace EXCEL转KML高级模式通用版本高尔夫
{
    partial class Form1
    {
        /// <summary>
        /// The loaded table. Handlers index it as [column, row], taking the column from the
        /// SelectedIndex of the combo boxes below.
        /// </summary>
        public System.Windows.Forms.DataGridView dataGridView1;
        public System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Point style selectors. Export handlers copy only their SelectedIndex into int fields of
        /// the same names, which is -1 when nothing is selected.
        /// </summary>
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
        /// <summary>
        /// The Text of LineModecomboBox1 is written verbatim into each line's altitudeMode element.
        /// The Value of LineHightNumbericUpdown becomes the third coordinate of both line end
        /// points.
        /// </summary>
        public System.Windows.Forms.ComboBox LineModecomboBox1;
        public System.Windows.Forms.NumericUpDown LineHightNumbericUpdown;


        /// <summary>
        /// In the sector export, a checked box means one shared style built from the buttons below;
        /// unchecked means a style per row, read from table columns.
        /// </summary>
        public System.Windows.Forms.CheckBox ShareIconCheckedBox;
        public System.Windows.Forms.ColorDialog colorDialog1;


        /// <summary>
        /// The position of each checked item is stored as a string in pointpicturearray,
        /// pointdescriptionarray or pointnamearray, and is converted back to a column index later.
        /// </summary>
        public System.Windows.Forms.CheckedListBox IconInnerImageColumns;
        public System.Windows.Forms.CheckedListBox IconInnerTextColumns;

        public System.Windows.Forms.CheckedListBox IconNameColumns;
        /// <summary>
        /// textBox6 holds a 1-based start row. The handler subtracts 1 and its loops start one
        /// lower again, so "3" gives LonLatStartRow 2 and a first row index of 1.
        /// </summary>
        public System.Windows.Forms.TextBox textBox6;
        public System.Windows.Forms.TextBox textBox1;
        public System.Windows.Forms.ComboBox LatitudeColumncomboBox1;
        public System.Windows.Forms.ComboBox LongitudeColumncomboBox1;

        /// <summary>
        /// End-point columns. timer1_Tick reads them to draw a line within a single row.
        /// </summary>
        public System.Windows.Forms.ComboBox LatitudeColumncomboBox2;
        public System.Windows.Forms.ComboBox LongitudeColumncomboBox2;

        public System.Windows.Forms.ComboBox comboBox1LonLatarray;
        public System.Windows.Forms.ComboBox comboBoxLineHight;
        public System.Windows.Forms.ComboBox comboBox1LineMode;

        public System.Windows.Forms.ComboBox comboBox1PolygonDes;//面描述列
        public System.Windows.Forms.ComboBox comboBox1PolygonName;//面名称列
        public System.Windows.Forms.ComboBox comboBox4PolygonAltitude;//面海拔列
        public System.Windows.Forms.ComboBox comboBox5PolyonLineWidth;
        public System.Windows.Forms.ComboBox comboBox3PolygonOutColor;
        public System.Windows.Forms.ComboBox comboBox2PolygonOuter;
        public System.Windows.Forms.ComboBox comboBox6PolorFillColor;
        /// <summary>
        /// These five sector selectors are copied into downtile, r, h, ang and theta as column
        /// indexes.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBox5倾角;
        public System.Windows.Forms.ComboBox comboBox1半径;
        public System.Windows.Forms.ComboBox comboBox2高度;
        public System.Windows.Forms.ComboBox comboBox3方向角;
        public System.Windows.Forms.ComboBox comboBox4半功率角;
        private System.Windows.Forms.CheckBox checkBox5基站扇区;
        /// <summary>
        /// When fixedcheckBox5 is checked, this value replaces the ",0" heights in the sector
        /// coordinates.
        /// </summary>
        public System.Windows.Forms.NumericUpDown polygonheightnumericUpDown8;
        public System.Windows.Forms.ComboBox polygonHeightModecomboBox1;
        /// <summary>
        /// The width and the two buttons' BackColor build the shared polygon style through
        /// ToHexColor.
        /// </summary>
        public System.Windows.Forms.NumericUpDown outerlinescalenumericUpDown6;
        public System.Windows.Forms.Button outerlinecolorbutton21;
        public System.Windows.Forms.Button pfillcolorbutton20;
        private System.Windows.Forms.CheckBox fixedcheckBox5;
        /// <summary>
        /// Drives timer1_Tick, which handles one row per tick and disables the timer at the end.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Column indexes stored as strings. They are cleared and refilled on every export click.
        /// </summary>
        public System.Collections.ArrayList pointnamearray;
        public System.Collections.ArrayList pointdescriptionarray;
        public System.Collections.ArrayList pointpicturearray;
        private 读取EXCEL.creatsimplepointarray cr;
        private bool sameicon;

        /// <summary>
        /// projection.GetBearing(p1, p2) sets the camera azimuth in setcam. timer1_Tick sets p1 and
        /// p2 from each row first.
        /// </summary>
        GMap.NET.PureProjection projection;
        GMap.NET.PointLatLng p1;
        GMap.NET.PointLatLng p2;

        CameraInfoGE camera;
        private bool isSameColumn;//是否为同一列
        KML处理专家.ScreenCapture scp;
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the disposing path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
