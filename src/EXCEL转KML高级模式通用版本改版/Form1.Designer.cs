using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Decimal int arrays put the scale in the last element: {11,0,0,65536} is 1.1.
		/// </summary>
		public void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Form1));
			this.dataGridView1 = new DataGridView();
			this.button2 = new Button();
			this.listBox1 = new ListBox();
			this.button3 = new Button();
			this.saveFileDialog1 = new SaveFileDialog();
			this.button4 = new Button();
			this.button5 = new Button();
			this.button6 = new Button();
			this.button7 = new Button();
			this.NormaltabControl1 = new TabControl();
			this.tabPage1 = new TabPage();
			this.groupBox2 = new GroupBox();
			this.label25 = new Label();
			this.NormalIconHrefcomboBox5 = new ComboBox();
			this.NormalIconScalcomboBox6 = new ComboBox();
			this.label26 = new Label();
			this.label27 = new Label();
			this.NormalIconColorcomboBox7 = new ComboBox();
			this.groupBox1 = new GroupBox();
			this.label112 = new Label();
			this.comboBox2 = new ComboBox();
			this.NormalLabelScalcomboBox3 = new ComboBox();
			this.label24 = new Label();
			this.label29 = new Label();
			this.NormalLabelColorcomboBox1 = new ComboBox();
			this.tabPage2 = new TabPage();
			this.groupBox3 = new GroupBox();
			this.label28 = new Label();
			this.HighlightIconHrefcomboBox4 = new ComboBox();
			this.HighlightIconScalecomboBox8 = new ComboBox();
			this.label30 = new Label();
			this.label31 = new Label();
			this.HighlightIconColorcomboBox9 = new ComboBox();
			this.groupBox4 = new GroupBox();
			this.HighlightLabelScalecomboBox10 = new ComboBox();
			this.label32 = new Label();
			this.label33 = new Label();
			this.HighlightLabelColorcomboBox11 = new ComboBox();
			this.tabPage3 = new TabPage();
			this.label13 = new Label();
			this.comboBox1LineMode = new ComboBox();
			this.label12 = new Label();
			this.comboBoxLineHight = new ComboBox();
			this.groupBox6 = new GroupBox();
			this.HightlightLineScalecomboBox14 = new ComboBox();
			this.label36 = new Label();
			this.label37 = new Label();
			this.HighlightLineColorcomboBox15 = new ComboBox();
			this.groupBox5 = new GroupBox();
			this.NormalLineScalecomboBox12 = new ComboBox();
			this.label34 = new Label();
			this.label35 = new Label();
			this.NormalLineColorcomboBox13 = new ComboBox();
			this.tabPage11 = new TabPage();
			this.groupBox14 = new GroupBox();
			this.modelHeadingcomboBox2 = new ComboBox();
			this.label106 = new Label();
			this.label8 = new Label();
			this.ModelColumnscomboBox1 = new ComboBox();
			this.groupBox13 = new GroupBox();
			this.ModelSourceFoldertextBox2 = new TextBox();
			this.button8 = new Button();
			this.tabPage14 = new TabPage();
			this.comboBox6PolorFillColor = new ComboBox();
			this.label20 = new Label();
			this.comboBox4PolygonAltitude = new ComboBox();
			this.label18 = new Label();
			this.comboBox5PolyonLineWidth = new ComboBox();
			this.label19 = new Label();
			this.comboBox3PolygonOutColor = new ComboBox();
			this.label17 = new Label();
			this.label16 = new Label();
			this.comboBox2PolygonOuter = new ComboBox();
			this.comboBox1PolygonDes = new ComboBox();
			this.label15 = new Label();
			this.label14 = new Label();
			this.comboBox1PolygonName = new ComboBox();
			this.tabPage15 = new TabPage();
			this.comboBox5倾角 = new ComboBox();
			this.label59 = new Label();
			this.comboBox1半径 = new ComboBox();
			this.label21 = new Label();
			this.comboBox2高度 = new ComboBox();
			this.label56 = new Label();
			this.comboBox3方向角 = new ComboBox();
			this.label57 = new Label();
			this.comboBox4半功率角 = new ComboBox();
			this.label58 = new Label();
			this.tabControl1 = new TabControl();
			this.tabPage4 = new TabPage();
			this.label65 = new Label();
			this.NormalIcon = new Button();
			this.groupBox7 = new GroupBox();
			this.NormalIconColorButton8 = new Button();
			this.label22 = new Label();
			this.label23 = new Label();
			this.label38 = new Label();
			this.numericUpDown3 = new NumericUpDown();
			this.NormalIconScale = new NumericUpDown();
			this.groupBox8 = new GroupBox();
			this.NormalLabelColorbutton8 = new Button();
			this.label39 = new Label();
			this.label40 = new Label();
			this.label41 = new Label();
			this.numericUpDown2 = new NumericUpDown();
			this.NormalLabelScale = new NumericUpDown();
			this.tabPage5 = new TabPage();
			this.HiglightIcon = new Button();
			this.groupBox9 = new GroupBox();
			this.label42 = new Label();
			this.label43 = new Label();
			this.label44 = new Label();
			this.numericUpDown5 = new NumericUpDown();
			this.HiglightIconScal = new NumericUpDown();
			this.HiglightIconColorButton = new Button();
			this.groupBox10 = new GroupBox();
			this.label45 = new Label();
			this.label46 = new Label();
			this.label47 = new Label();
			this.numericUpDown7 = new NumericUpDown();
			this.HiglightLabelScal = new NumericUpDown();
			this.HiglightLabelColorbutton = new Button();
			this.tabPage6 = new TabPage();
			this.label48 = new Label();
			this.LineModecomboBox1 = new ComboBox();
			this.LineHightNumbericUpdown = new NumericUpDown();
			this.label49 = new Label();
			this.groupBox11 = new GroupBox();
			this.HighlighLineScalnumericUpDown8 = new NumericUpDown();
			this.HighLightLineColorbutton9 = new Button();
			this.label50 = new Label();
			this.label51 = new Label();
			this.label52 = new Label();
			this.numericUpDown4 = new NumericUpDown();
			this.groupBox12 = new GroupBox();
			this.NormalLineScalnumericUpDown6 = new NumericUpDown();
			this.NormalLineColorButton8 = new Button();
			this.label53 = new Label();
			this.label54 = new Label();
			this.label55 = new Label();
			this.numericUpDown1 = new NumericUpDown();
			this.tabPage12 = new TabPage();
			this.chkboxModelDefault = new CheckBox();
			this.ShareModePathtextBox2 = new TextBox();
			this.button9 = new Button();
			this.tabPage16 = new TabPage();
			this.checkBox5基站重复 = new CheckBox();
			this.fixedcheckBox5 = new CheckBox();
			this.polygonheightnumericUpDown8 = new NumericUpDown();
			this.label64 = new Label();
			this.label63 = new Label();
			this.polygonHeightModecomboBox1 = new ComboBox();
			this.label62 = new Label();
			this.outerlinescalenumericUpDown6 = new NumericUpDown();
			this.outerlinecolorbutton21 = new Button();
			this.label61 = new Label();
			this.pfillcolorbutton20 = new Button();
			this.label60 = new Label();
			this.tabPage17 = new TabPage();
			this.textBox默认高度 = new TextBox();
			this.label70 = new Label();
			this.textBox5默认方向角 = new TextBox();
			this.textBox4默认倾角 = new TextBox();
			this.textBox3默认功率角 = new TextBox();
			this.textBox2默认半径 = new TextBox();
			this.label66 = new Label();
			this.label67 = new Label();
			this.label68 = new Label();
			this.label69 = new Label();
			this.ShareIconCheckedBox = new CheckBox();
			this.colorDialog1 = new ColorDialog();
			this.tabPage10 = new TabPage();
			this.button14 = new Button();
			this.button15 = new Button();
			this.label7 = new Label();
			this.IconInnerImageColumns = new CheckedListBox();
			this.tabPage9 = new TabPage();
			this.button38 = new Button();
			this.button39 = new Button();
			this.checkedListBox2 = new CheckedListBox();
			this.label114 = new Label();
			this.label71 = new Label();
			this.textBox2 = new TextBox();
			this.button12 = new Button();
			this.button13 = new Button();
			this.IconInnerTextColumns = new CheckedListBox();
			this.label5 = new Label();
			this.tabPage8 = new TabPage();
			this.button11 = new Button();
			this.button10 = new Button();
			this.label2 = new Label();
			this.IconNameColumns = new CheckedListBox();
			this.tabPage7 = new TabPage();
			this.AltcomBox = new ComboBox();
			this.label111 = new Label();
			this.InSameColumnradioButtonAndName = new RadioButton();
			this.comboBox1LonLatarray = new ComboBox();
			this.label11 = new Label();
			this.radioButton1isinsamexls = new RadioButton();
			this.InSameRowradioButton2 = new RadioButton();
			this.InSameColumnradioButton = new RadioButton();
			this.LatitudeColumncomboBox2 = new ComboBox();
			this.label9 = new Label();
			this.LongitudeColumncomboBox2 = new ComboBox();
			this.label10 = new Label();
			this.label6 = new Label();
			this.label1 = new Label();
			this.textBox6 = new TextBox();
			this.textBox1 = new TextBox();
			this.LatitudeColumncomboBox1 = new ComboBox();
			this.label4 = new Label();
			this.LongitudeColumncomboBox1 = new ComboBox();
			this.label3 = new Label();
			this.tabControl2 = new TabControl();
			this.tabPage13 = new TabPage();
			this.isconnectotherline = new CheckBox();
			this.targetexcelnamelabel11 = new Label();
			this.targetexcelnamecomboBox1 = new ComboBox();
			this.targetexcelname = new CheckedListBox();
			this.tabPage18 = new TabPage();
			this.groupBox18 = new GroupBox();
			this.label89 = new Label();
			this.numericUpDown8 = new NumericUpDown();
			this.numericUpDown6 = new NumericUpDown();
			this.label82 = new Label();
			this.label81 = new Label();
			this.label80 = new Label();
			this.checkBox6 = new CheckBox();
			this.groupBox17 = new GroupBox();
			this.label91 = new Label();
			this.checkBox5 = new CheckBox();
			this.Level1numericUpDown9 = new NumericUpDown();
			this.label78 = new Label();
			this.Level2numericUpDown10 = new NumericUpDown();
			this.label79 = new Label();
			this.Level3numericUpDown8 = new NumericUpDown();
			this.label77 = new Label();
			this.label76 = new Label();
			this.label75 = new Label();
			this.label74 = new Label();
			this.Level4numericUpDown6 = new NumericUpDown();
			this.label73 = new Label();
			this.label72 = new Label();
			this.tabPage19 = new TabPage();
			this.comboBox1kindtag = new ComboBox();
			this.label83 = new Label();
			this.tabPage20 = new TabPage();
			this.groupBox19 = new GroupBox();
			this.label100 = new Label();
			this.button27 = new Button();
			this.button26 = new Button();
			this.button25 = new Button();
			this.button24 = new Button();
			this.button23 = new Button();
			this.button22 = new Button();
			this.button21 = new Button();
			this.button20 = new Button();
			this.numericUpDown15 = new NumericUpDown();
			this.label96 = new Label();
			this.numericUpDown14 = new NumericUpDown();
			this.label94 = new Label();
			this.numericUpDown13 = new NumericUpDown();
			this.label92 = new Label();
			this.checkBox7 = new CheckBox();
			this.numericUpDown9 = new NumericUpDown();
			this.label84 = new Label();
			this.numericUpDown10 = new NumericUpDown();
			this.label85 = new Label();
			this.numericUpDown11 = new NumericUpDown();
			this.label86 = new Label();
			this.numericUpDown12 = new NumericUpDown();
			this.label90 = new Label();
			this.tabPage21 = new TabPage();
			this.button29 = new Button();
			this.comboBox1 = new ComboBox();
			this.label95 = new Label();
			this.comboBox1name = new ComboBox();
			this.label93 = new Label();
			this.checkedListBox1database = new CheckedListBox();
			this.label88 = new Label();
			this.label87 = new Label();
			this.comboBox1database = new ComboBox();
			this.button28 = new Button();
			this.tabPage22 = new TabPage();
			this.label99 = new Label();
			this.textBox3SQL = new TextBox();
			this.button31 = new Button();
			this.checkedListBox1 = new CheckedListBox();
			this.label97 = new Label();
			this.label98 = new Label();
			this.comboBox3 = new ComboBox();
			this.button30 = new Button();
			this.tabPage23 = new TabPage();
			this.button32 = new Button();
			this.button33 = new Button();
			this.checkedListBoxTable = new CheckedListBox();
			this.label101 = new Label();
			this.tabPage24 = new TabPage();
			this.label105 = new Label();
			this.comboBoxPairStyletag = new ComboBox();
			this.label104 = new Label();
			this.label103 = new Label();
			this.label102 = new Label();
			this.comboBoxNormalStyrl = new ComboBox();
			this.comboBoxHightligtStyle = new ComboBox();
			this.comboBoxPairStyle = new ComboBox();
			this.checkBoxXmlStyle = new CheckBox();
			this.tabPage25 = new TabPage();
			this.button36 = new Button();
			this.label110 = new Label();
			this.line3HeightnumericUpDown18 = new NumericUpDown();
			this.line2HeightnumericUpDown17 = new NumericUpDown();
			this.label109 = new Label();
			this.line1HeightnumericUpDown16 = new NumericUpDown();
			this.label108 = new Label();
			this.label107 = new Label();
			this.thirdline = new Button();
			this.secondline = new Button();
			this.firstline = new Button();
			this.textBox3 = new TextBox();
			this.button35 = new Button();
			this.CreatModelButton = new Button();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.groupBox15 = new GroupBox();
			this.groupBox16 = new GroupBox();
			this.HighlightModeCheckedBox = new CheckBox();
			this.ShareModelcheckBox1 = new CheckBox();
			this.button1 = new Button();
			this.checkBox1 = new CheckBox();
			this.button16 = new Button();
			this.button17 = new Button();
			this.checkBox2 = new CheckBox();
			this.checkBox3 = new CheckBox();
			this.checkBox4 = new CheckBox();
			this.button18 = new Button();
			this.button19 = new Button();
			this.button34 = new Button();
			this.distance_checkBox = new CheckBox();
			this.button37 = new Button();
			this.openFileDialog1 = new OpenFileDialog();
			this.exportDistExcelChk = new CheckBox();
			this.menuStrip1 = new MenuStrip();
			this.文件ToolStripMenuItem = new ToolStripMenuItem();
			this.打开ToolStripMenuItem = new ToolStripMenuItem();
			this.生成ToolStripMenuItem = new ToolStripMenuItem();
			this.生成点ToolStripMenuItem = new ToolStripMenuItem();
			this.生成线ToolStripMenuItem = new ToolStripMenuItem();
			this.生成线段ToolStripMenuItem = new ToolStripMenuItem();
			this.生成多边形ToolStripMenuItem = new ToolStripMenuItem();
			this.生成基站ToolStripMenuItem = new ToolStripMenuItem();
			this.生成三维架空线路ToolStripMenuItem = new ToolStripMenuItem();
			this.一键生成点线ToolStripMenuItem = new ToolStripMenuItem();
			this.一键生成点线段ToolStripMenuItem = new ToolStripMenuItem();
			this.一键生成点线段模型ToolStripMenuItem = new ToolStripMenuItem();
			this.设置ToolStripMenuItem = new ToolStripMenuItem();
			this.读取ini脚本ToolStripMenuItem = new ToolStripMenuItem();
			this.保存ini脚本ToolStripMenuItem = new ToolStripMenuItem();
			this.批量生成ToolStripMenuItem = new ToolStripMenuItem();
			this.打开模板表ToolStripMenuItem = new ToolStripMenuItem();
			this.以此模板批量生成ToolStripMenuItem = new ToolStripMenuItem();
			this.查看ToolStripMenuItem = new ToolStripMenuItem();
			this.缓存目录ToolStripMenuItem = new ToolStripMenuItem();
			this.生成目录ToolStripMenuItem = new ToolStripMenuItem();
			this.查看生成的AotoCad文件目录ToolStripMenuItem = new ToolStripMenuItem();
			this.查看生成的Shp文件目录ToolStripMenuItem = new ToolStripMenuItem();
			this.工具ToolStripMenuItem = new ToolStripMenuItem();
			this.kmlexcel相互转换ToolStripMenuItem = new ToolStripMenuItem();
			this.gPS相片转谷歌ToolStripMenuItem = new ToolStripMenuItem();
			this.测试ToolStripMenuItem = new ToolStripMenuItem();
			this.帮助ToolStripMenuItem = new ToolStripMenuItem();
			this.软件注册ToolStripMenuItem = new ToolStripMenuItem();
			this.world文档ToolStripMenuItem = new ToolStripMenuItem();
			this.tabControl3 = new TabControl();
			this.tabPage26 = new TabPage();
			this.tabPage27 = new TabPage();
			this.label113 = new Label();
			this.textBox4 = new TextBox();
			this.tabControl4 = new TabControl();
			this.tabPage28 = new TabPage();
			this.rb_dfmne = new RadioButton();
			this.rbDMSLikeDStyle = new RadioButton();
			this.rB_dmsStyle = new RadioButton();
			this.radioButton1 = new RadioButton();
			this.tabPage30 = new TabPage();
			this.checkBox13 = new CheckBox();
			this.checkBox12 = new CheckBox();
			this.checkBox11 = new CheckBox();
			this.checkBox10 = new CheckBox();
			this.checkBox9 = new CheckBox();
			this.checkBox8 = new CheckBox();
			this.tabPage29 = new TabPage();
			this.isCreatePointChk = new CheckBox();
			this.checkBox15 = new CheckBox();
			this.checkBox14 = new CheckBox();
			this.tabPage31 = new TabPage();
			this.radioButton3 = new RadioButton();
			this.radioButton2 = new RadioButton();
			((ISupportInitialize)this.dataGridView1).BeginInit();
			this.NormaltabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPage11.SuspendLayout();
			this.groupBox14.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.tabPage14.SuspendLayout();
			this.tabPage15.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.groupBox7.SuspendLayout();
			((ISupportInitialize)this.numericUpDown3).BeginInit();
			((ISupportInitialize)this.NormalIconScale).BeginInit();
			this.groupBox8.SuspendLayout();
			((ISupportInitialize)this.numericUpDown2).BeginInit();
			((ISupportInitialize)this.NormalLabelScale).BeginInit();
			this.tabPage5.SuspendLayout();
			this.groupBox9.SuspendLayout();
			((ISupportInitialize)this.numericUpDown5).BeginInit();
			((ISupportInitialize)this.HiglightIconScal).BeginInit();
			this.groupBox10.SuspendLayout();
			((ISupportInitialize)this.numericUpDown7).BeginInit();
			((ISupportInitialize)this.HiglightLabelScal).BeginInit();
			this.tabPage6.SuspendLayout();
			((ISupportInitialize)this.LineHightNumbericUpdown).BeginInit();
			this.groupBox11.SuspendLayout();
			((ISupportInitialize)this.HighlighLineScalnumericUpDown8).BeginInit();
			((ISupportInitialize)this.numericUpDown4).BeginInit();
			this.groupBox12.SuspendLayout();
			((ISupportInitialize)this.NormalLineScalnumericUpDown6).BeginInit();
			((ISupportInitialize)this.numericUpDown1).BeginInit();
			this.tabPage12.SuspendLayout();
			this.tabPage16.SuspendLayout();
			((ISupportInitialize)this.polygonheightnumericUpDown8).BeginInit();
			((ISupportInitialize)this.outerlinescalenumericUpDown6).BeginInit();
			this.tabPage17.SuspendLayout();
			this.tabPage10.SuspendLayout();
			this.tabPage9.SuspendLayout();
			this.tabPage8.SuspendLayout();
			this.tabPage7.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage13.SuspendLayout();
			this.tabPage18.SuspendLayout();
			this.groupBox18.SuspendLayout();
			((ISupportInitialize)this.numericUpDown8).BeginInit();
			((ISupportInitialize)this.numericUpDown6).BeginInit();
			this.groupBox17.SuspendLayout();
			((ISupportInitialize)this.Level1numericUpDown9).BeginInit();
			((ISupportInitialize)this.Level2numericUpDown10).BeginInit();
			((ISupportInitialize)this.Level3numericUpDown8).BeginInit();
			((ISupportInitialize)this.Level4numericUpDown6).BeginInit();
			this.tabPage19.SuspendLayout();
			this.tabPage20.SuspendLayout();
			this.groupBox19.SuspendLayout();
			((ISupportInitialize)this.numericUpDown15).BeginInit();
			((ISupportInitialize)this.numericUpDown14).BeginInit();
			((ISupportInitialize)this.numericUpDown13).BeginInit();
			((ISupportInitialize)this.numericUpDown9).BeginInit();
			((ISupportInitialize)this.numericUpDown10).BeginInit();
			((ISupportInitialize)this.numericUpDown11).BeginInit();
			((ISupportInitialize)this.numericUpDown12).BeginInit();
			this.tabPage21.SuspendLayout();
			this.tabPage22.SuspendLayout();
			this.tabPage23.SuspendLayout();
			this.tabPage24.SuspendLayout();
			this.tabPage25.SuspendLayout();
			((ISupportInitialize)this.line3HeightnumericUpDown18).BeginInit();
			((ISupportInitialize)this.line2HeightnumericUpDown17).BeginInit();
			((ISupportInitialize)this.line1HeightnumericUpDown16).BeginInit();
			this.groupBox15.SuspendLayout();
			this.groupBox16.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.tabControl3.SuspendLayout();
			this.tabPage26.SuspendLayout();
			this.tabPage27.SuspendLayout();
			this.tabControl4.SuspendLayout();
			this.tabPage28.SuspendLayout();
			this.tabPage30.SuspendLayout();
			this.tabPage29.SuspendLayout();
			this.tabPage31.SuspendLayout();
			base.SuspendLayout();
			this.dataGridView1.Location = new System.Drawing.Point(245, 41);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowTemplate.Height = 23;
			this.dataGridView1.ShowCellErrors = false;
			this.dataGridView1.ShowRowErrors = false;
			this.dataGridView1.Size = new System.Drawing.Size(616, 209);
			this.dataGridView1.TabIndex = 1;
			this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			this.dataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDoubleClick);
			this.button2.Location = new System.Drawing.Point(1101, 98);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(67, 30);
			this.button2.TabIndex = 2;
			this.button2.Text = "打开XLS";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			this.listBox1.FormattingEnabled = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(12, 64);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(224, 64);
			this.listBox1.TabIndex = 3;
			this.listBox1.DoubleClick += new EventHandler(this.listBox1_DoubleClick);
			this.button3.Location = new System.Drawing.Point(1101, 206);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(67, 30);
			this.button3.TabIndex = 4;
			this.button3.Text = "生成点";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new EventHandler(this.button3_Click);
			this.button4.Location = new System.Drawing.Point(1101, 170);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(67, 30);
			this.button4.TabIndex = 45;
			this.button4.Text = "生成线段";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new EventHandler(this.button4_Click);
			this.button5.Location = new System.Drawing.Point(1101, 134);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(67, 30);
			this.button5.TabIndex = 50;
			this.button5.Text = "生成线条";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new EventHandler(this.button5_Click);
			this.button6.Location = new System.Drawing.Point(1101, 393);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(67, 30);
			this.button6.TabIndex = 51;
			this.button6.Text = "保存设置";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new EventHandler(this.button6_Click);
			this.button7.Location = new System.Drawing.Point(1101, 478);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(67, 30);
			this.button7.TabIndex = 52;
			this.button7.Text = "读取配制";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new EventHandler(this.button7_Click);
			this.NormaltabControl1.Anchor = AnchorStyles.None;
			this.NormaltabControl1.Controls.Add(this.tabPage1);
			this.NormaltabControl1.Controls.Add(this.tabPage2);
			this.NormaltabControl1.Controls.Add(this.tabPage3);
			this.NormaltabControl1.Controls.Add(this.tabPage11);
			this.NormaltabControl1.Controls.Add(this.tabPage14);
			this.NormaltabControl1.Controls.Add(this.tabPage15);
			this.NormaltabControl1.Location = new System.Drawing.Point(6, 20);
			this.NormaltabControl1.Name = "NormaltabControl1";
			this.NormaltabControl1.SelectedIndex = 0;
			this.NormaltabControl1.Size = new System.Drawing.Size(526, 157);
			this.NormaltabControl1.TabIndex = 80;
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(518, 131);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "正常图标";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.groupBox2.Controls.Add(this.label25);
			this.groupBox2.Controls.Add(this.NormalIconHrefcomboBox5);
			this.groupBox2.Controls.Add(this.NormalIconScalcomboBox6);
			this.groupBox2.Controls.Add(this.label26);
			this.groupBox2.Controls.Add(this.label27);
			this.groupBox2.Controls.Add(this.NormalIconColorcomboBox7);
			this.groupBox2.Location = new System.Drawing.Point(12, 60);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(487, 54);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "图标";
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(332, 23);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(41, 12);
			this.label25.TabIndex = 66;
			this.label25.Text = "链接：";
			this.NormalIconHrefcomboBox5.FormattingEnabled = true;
			this.NormalIconHrefcomboBox5.Location = new System.Drawing.Point(376, 21);
			this.NormalIconHrefcomboBox5.Name = "NormalIconHrefcomboBox5";
			this.NormalIconHrefcomboBox5.Size = new System.Drawing.Size(94, 20);
			this.NormalIconHrefcomboBox5.TabIndex = 65;
			this.NormalIconHrefcomboBox5.Text = "未选定";
			this.NormalIconScalcomboBox6.FormattingEnabled = true;
			this.NormalIconScalcomboBox6.Location = new System.Drawing.Point(224, 21);
			this.NormalIconScalcomboBox6.Name = "NormalIconScalcomboBox6";
			this.NormalIconScalcomboBox6.Size = new System.Drawing.Size(94, 20);
			this.NormalIconScalcomboBox6.TabIndex = 64;
			this.NormalIconScalcomboBox6.Text = "未选定";
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(179, 25);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(41, 12);
			this.label26.TabIndex = 63;
			this.label26.Text = "大小：";
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(19, 26);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(41, 12);
			this.label27.TabIndex = 61;
			this.label27.Text = "颜色：";
			this.NormalIconColorcomboBox7.FormattingEnabled = true;
			this.NormalIconColorcomboBox7.Location = new System.Drawing.Point(67, 23);
			this.NormalIconColorcomboBox7.Name = "NormalIconColorcomboBox7";
			this.NormalIconColorcomboBox7.Size = new System.Drawing.Size(94, 20);
			this.NormalIconColorcomboBox7.TabIndex = 62;
			this.NormalIconColorcomboBox7.Text = "未选定";
			this.groupBox1.Controls.Add(this.label112);
			this.groupBox1.Controls.Add(this.comboBox2);
			this.groupBox1.Controls.Add(this.NormalLabelScalcomboBox3);
			this.groupBox1.Controls.Add(this.label24);
			this.groupBox1.Controls.Add(this.label29);
			this.groupBox1.Controls.Add(this.NormalLabelColorcomboBox1);
			this.groupBox1.Location = new System.Drawing.Point(12, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(487, 47);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "标签";
			this.label112.AutoSize = true;
			this.label112.Location = new System.Drawing.Point(346, 8);
			this.label112.Name = "label112";
			this.label112.Size = new System.Drawing.Size(89, 12);
			this.label112.TabIndex = 60;
			this.label112.Text = "海拔高度模式：";
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Items.AddRange(new object[]
			{
				"clampToGround",
				"relativeToSeaFloor ",
				"clampToSeaFloor ",
				"relativeToGround",
				"absolute"
			});
			this.comboBox2.Location = new System.Drawing.Point(348, 26);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(133, 20);
			this.comboBox2.TabIndex = 59;
			this.comboBox2.Text = "clampToGround";
			this.NormalLabelScalcomboBox3.FormattingEnabled = true;
			this.NormalLabelScalcomboBox3.Location = new System.Drawing.Point(224, 18);
			this.NormalLabelScalcomboBox3.Name = "NormalLabelScalcomboBox3";
			this.NormalLabelScalcomboBox3.Size = new System.Drawing.Size(94, 20);
			this.NormalLabelScalcomboBox3.TabIndex = 58;
			this.NormalLabelScalcomboBox3.Text = "未选定";
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(179, 22);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(41, 12);
			this.label24.TabIndex = 57;
			this.label24.Text = "大小：";
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(19, 22);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(41, 12);
			this.label29.TabIndex = 7;
			this.label29.Text = "颜色：";
			this.NormalLabelColorcomboBox1.FormattingEnabled = true;
			this.NormalLabelColorcomboBox1.Location = new System.Drawing.Point(67, 19);
			this.NormalLabelColorcomboBox1.Name = "NormalLabelColorcomboBox1";
			this.NormalLabelColorcomboBox1.Size = new System.Drawing.Size(94, 20);
			this.NormalLabelColorcomboBox1.TabIndex = 56;
			this.NormalLabelColorcomboBox1.Text = "未选定";
			this.NormalLabelColorcomboBox1.SelectedIndexChanged += new EventHandler(this.NormalLabelColorcomboBox1_SelectedIndexChanged);
			this.tabPage2.Controls.Add(this.groupBox3);
			this.tabPage2.Controls.Add(this.groupBox4);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(518, 131);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "高亮图标";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.groupBox3.Controls.Add(this.label28);
			this.groupBox3.Controls.Add(this.HighlightIconHrefcomboBox4);
			this.groupBox3.Controls.Add(this.HighlightIconScalecomboBox8);
			this.groupBox3.Controls.Add(this.label30);
			this.groupBox3.Controls.Add(this.label31);
			this.groupBox3.Controls.Add(this.HighlightIconColorcomboBox9);
			this.groupBox3.Location = new System.Drawing.Point(12, 60);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(488, 53);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "图标";
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(324, 25);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(41, 12);
			this.label28.TabIndex = 66;
			this.label28.Text = "链接：";
			this.HighlightIconHrefcomboBox4.FormattingEnabled = true;
			this.HighlightIconHrefcomboBox4.Location = new System.Drawing.Point(369, 23);
			this.HighlightIconHrefcomboBox4.Name = "HighlightIconHrefcomboBox4";
			this.HighlightIconHrefcomboBox4.Size = new System.Drawing.Size(94, 20);
			this.HighlightIconHrefcomboBox4.TabIndex = 65;
			this.HighlightIconHrefcomboBox4.Text = "未选定";
			this.HighlightIconScalecomboBox8.FormattingEnabled = true;
			this.HighlightIconScalecomboBox8.Location = new System.Drawing.Point(210, 22);
			this.HighlightIconScalecomboBox8.Name = "HighlightIconScalecomboBox8";
			this.HighlightIconScalecomboBox8.Size = new System.Drawing.Size(94, 20);
			this.HighlightIconScalecomboBox8.TabIndex = 64;
			this.HighlightIconScalecomboBox8.Text = "未选定";
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(172, 26);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(41, 12);
			this.label30.TabIndex = 63;
			this.label30.Text = "大小：";
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(19, 26);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(41, 12);
			this.label31.TabIndex = 61;
			this.label31.Text = "颜色：";
			this.HighlightIconColorcomboBox9.FormattingEnabled = true;
			this.HighlightIconColorcomboBox9.Location = new System.Drawing.Point(67, 23);
			this.HighlightIconColorcomboBox9.Name = "HighlightIconColorcomboBox9";
			this.HighlightIconColorcomboBox9.Size = new System.Drawing.Size(94, 20);
			this.HighlightIconColorcomboBox9.TabIndex = 62;
			this.HighlightIconColorcomboBox9.Text = "未选定";
			this.groupBox4.Controls.Add(this.HighlightLabelScalecomboBox10);
			this.groupBox4.Controls.Add(this.label32);
			this.groupBox4.Controls.Add(this.label33);
			this.groupBox4.Controls.Add(this.HighlightLabelColorcomboBox11);
			this.groupBox4.Location = new System.Drawing.Point(12, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(488, 46);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "标签";
			this.HighlightLabelScalecomboBox10.FormattingEnabled = true;
			this.HighlightLabelScalecomboBox10.Location = new System.Drawing.Point(210, 17);
			this.HighlightLabelScalecomboBox10.Name = "HighlightLabelScalecomboBox10";
			this.HighlightLabelScalecomboBox10.Size = new System.Drawing.Size(94, 20);
			this.HighlightLabelScalecomboBox10.TabIndex = 58;
			this.HighlightLabelScalecomboBox10.Text = "未选定";
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(172, 19);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(41, 12);
			this.label32.TabIndex = 57;
			this.label32.Text = "大小：";
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(19, 22);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(41, 12);
			this.label33.TabIndex = 7;
			this.label33.Text = "颜色：";
			this.HighlightLabelColorcomboBox11.FormattingEnabled = true;
			this.HighlightLabelColorcomboBox11.Location = new System.Drawing.Point(67, 19);
			this.HighlightLabelColorcomboBox11.Name = "HighlightLabelColorcomboBox11";
			this.HighlightLabelColorcomboBox11.Size = new System.Drawing.Size(94, 20);
			this.HighlightLabelColorcomboBox11.TabIndex = 56;
			this.HighlightLabelColorcomboBox11.Text = "未选定";
			this.tabPage3.Controls.Add(this.label13);
			this.tabPage3.Controls.Add(this.comboBox1LineMode);
			this.tabPage3.Controls.Add(this.label12);
			this.tabPage3.Controls.Add(this.comboBoxLineHight);
			this.tabPage3.Controls.Add(this.groupBox6);
			this.tabPage3.Controls.Add(this.groupBox5);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(518, 131);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "线设置";
			this.tabPage3.UseVisualStyleBackColor = true;
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(378, 71);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(77, 12);
			this.label13.TabIndex = 20;
			this.label13.Text = "海拔模式列：";
			this.comboBox1LineMode.FormattingEnabled = true;
			this.comboBox1LineMode.Items.AddRange(new object[]
			{
				"clampToGround",
				"relativeToSeaFloor ",
				"clampToSeaFloor ",
				"relativeToGround",
				"absolute"
			});
			this.comboBox1LineMode.Location = new System.Drawing.Point(380, 92);
			this.comboBox1LineMode.Name = "comboBox1LineMode";
			this.comboBox1LineMode.Size = new System.Drawing.Size(113, 20);
			this.comboBox1LineMode.TabIndex = 19;
			this.comboBox1LineMode.Text = "未选定";
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(379, 13);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(77, 12);
			this.label12.TabIndex = 18;
			this.label12.Text = "海拔高度列：";
			this.comboBoxLineHight.FormattingEnabled = true;
			this.comboBoxLineHight.Items.AddRange(new object[]
			{
				"clampToGround",
				"relativeToSeaFloor ",
				"clampToSeaFloor ",
				"relativeToGround",
				"absolute"
			});
			this.comboBoxLineHight.Location = new System.Drawing.Point(381, 34);
			this.comboBoxLineHight.Name = "comboBoxLineHight";
			this.comboBoxLineHight.Size = new System.Drawing.Size(112, 20);
			this.comboBoxLineHight.TabIndex = 17;
			this.comboBoxLineHight.Text = "未选定";
			this.groupBox6.Controls.Add(this.HightlightLineScalecomboBox14);
			this.groupBox6.Controls.Add(this.label36);
			this.groupBox6.Controls.Add(this.label37);
			this.groupBox6.Controls.Add(this.HighlightLineColorcomboBox15);
			this.groupBox6.Location = new System.Drawing.Point(3, 60);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(353, 65);
			this.groupBox6.TabIndex = 5;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "高亮";
			this.HightlightLineScalecomboBox14.FormattingEnabled = true;
			this.HightlightLineScalecomboBox14.Location = new System.Drawing.Point(238, 24);
			this.HightlightLineScalecomboBox14.Name = "HightlightLineScalecomboBox14";
			this.HightlightLineScalecomboBox14.Size = new System.Drawing.Size(94, 20);
			this.HightlightLineScalecomboBox14.TabIndex = 62;
			this.HightlightLineScalecomboBox14.Text = "未选定";
			this.label36.AutoSize = true;
			this.label36.Location = new System.Drawing.Point(181, 26);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(41, 12);
			this.label36.TabIndex = 61;
			this.label36.Text = "大小：";
			this.label37.AutoSize = true;
			this.label37.Location = new System.Drawing.Point(28, 24);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(41, 12);
			this.label37.TabIndex = 59;
			this.label37.Text = "颜色：";
			this.HighlightLineColorcomboBox15.FormattingEnabled = true;
			this.HighlightLineColorcomboBox15.Location = new System.Drawing.Point(76, 21);
			this.HighlightLineColorcomboBox15.Name = "HighlightLineColorcomboBox15";
			this.HighlightLineColorcomboBox15.Size = new System.Drawing.Size(94, 20);
			this.HighlightLineColorcomboBox15.TabIndex = 60;
			this.HighlightLineColorcomboBox15.Text = "未选定";
			this.groupBox5.Controls.Add(this.NormalLineScalecomboBox12);
			this.groupBox5.Controls.Add(this.label34);
			this.groupBox5.Controls.Add(this.label35);
			this.groupBox5.Controls.Add(this.NormalLineColorcomboBox13);
			this.groupBox5.Location = new System.Drawing.Point(3, 3);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(353, 51);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "通常";
			this.NormalLineScalecomboBox12.FormattingEnabled = true;
			this.NormalLineScalecomboBox12.Location = new System.Drawing.Point(238, 21);
			this.NormalLineScalecomboBox12.Name = "NormalLineScalecomboBox12";
			this.NormalLineScalecomboBox12.Size = new System.Drawing.Size(94, 20);
			this.NormalLineScalecomboBox12.TabIndex = 62;
			this.NormalLineScalecomboBox12.Text = "未选定";
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(181, 24);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(41, 12);
			this.label34.TabIndex = 61;
			this.label34.Text = "大小：";
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(28, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(41, 12);
			this.label35.TabIndex = 59;
			this.label35.Text = "颜色：";
			this.NormalLineColorcomboBox13.FormattingEnabled = true;
			this.NormalLineColorcomboBox13.Location = new System.Drawing.Point(76, 21);
			this.NormalLineColorcomboBox13.Name = "NormalLineColorcomboBox13";
			this.NormalLineColorcomboBox13.Size = new System.Drawing.Size(94, 20);
			this.NormalLineColorcomboBox13.TabIndex = 60;
			this.NormalLineColorcomboBox13.Text = "未选定";
			this.tabPage11.Controls.Add(this.groupBox14);
			this.tabPage11.Controls.Add(this.groupBox13);
			this.tabPage11.Location = new System.Drawing.Point(4, 22);
			this.tabPage11.Name = "tabPage11";
			this.tabPage11.Size = new System.Drawing.Size(518, 131);
			this.tabPage11.TabIndex = 3;
			this.tabPage11.Text = "3D模型";
			this.tabPage11.UseVisualStyleBackColor = true;
			this.groupBox14.Controls.Add(this.modelHeadingcomboBox2);
			this.groupBox14.Controls.Add(this.label106);
			this.groupBox14.Controls.Add(this.label8);
			this.groupBox14.Controls.Add(this.ModelColumnscomboBox1);
			this.groupBox14.Location = new System.Drawing.Point(250, 5);
			this.groupBox14.Name = "groupBox14";
			this.groupBox14.Size = new System.Drawing.Size(275, 105);
			this.groupBox14.TabIndex = 11;
			this.groupBox14.TabStop = false;
			this.groupBox14.Text = "模型所在列：";
			this.modelHeadingcomboBox2.FormattingEnabled = true;
			this.modelHeadingcomboBox2.Location = new System.Drawing.Point(156, 49);
			this.modelHeadingcomboBox2.Name = "modelHeadingcomboBox2";
			this.modelHeadingcomboBox2.Size = new System.Drawing.Size(99, 20);
			this.modelHeadingcomboBox2.TabIndex = 60;
			this.modelHeadingcomboBox2.Text = "未选定";
			this.label106.AutoSize = true;
			this.label106.Location = new System.Drawing.Point(154, 24);
			this.label106.Name = "label106";
			this.label106.Size = new System.Drawing.Size(101, 12);
			this.label106.TabIndex = 59;
			this.label106.Text = "选择模型方位角：";
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(101, 12);
			this.label8.TabIndex = 58;
			this.label8.Text = "选择模型所在列：";
			this.ModelColumnscomboBox1.FormattingEnabled = true;
			this.ModelColumnscomboBox1.Location = new System.Drawing.Point(18, 49);
			this.ModelColumnscomboBox1.Name = "ModelColumnscomboBox1";
			this.ModelColumnscomboBox1.Size = new System.Drawing.Size(99, 20);
			this.ModelColumnscomboBox1.TabIndex = 57;
			this.ModelColumnscomboBox1.Text = "未选定";
			this.groupBox13.Controls.Add(this.ModelSourceFoldertextBox2);
			this.groupBox13.Controls.Add(this.button8);
			this.groupBox13.Location = new System.Drawing.Point(3, 3);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new System.Drawing.Size(236, 114);
			this.groupBox13.TabIndex = 10;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "资源与模型名匹配模式：";
			this.ModelSourceFoldertextBox2.Location = new System.Drawing.Point(13, 62);
			this.ModelSourceFoldertextBox2.Multiline = true;
			this.ModelSourceFoldertextBox2.Name = "ModelSourceFoldertextBox2";
			this.ModelSourceFoldertextBox2.Size = new System.Drawing.Size(205, 38);
			this.ModelSourceFoldertextBox2.TabIndex = 11;
			this.button8.Location = new System.Drawing.Point(13, 17);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(62, 42);
			this.button8.TabIndex = 10;
			this.button8.Text = "打开存放模型资源的文件夹";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new EventHandler(this.button8_Click);
			this.tabPage14.Controls.Add(this.comboBox6PolorFillColor);
			this.tabPage14.Controls.Add(this.label20);
			this.tabPage14.Controls.Add(this.comboBox4PolygonAltitude);
			this.tabPage14.Controls.Add(this.label18);
			this.tabPage14.Controls.Add(this.comboBox5PolyonLineWidth);
			this.tabPage14.Controls.Add(this.label19);
			this.tabPage14.Controls.Add(this.comboBox3PolygonOutColor);
			this.tabPage14.Controls.Add(this.label17);
			this.tabPage14.Controls.Add(this.label16);
			this.tabPage14.Controls.Add(this.comboBox2PolygonOuter);
			this.tabPage14.Controls.Add(this.comboBox1PolygonDes);
			this.tabPage14.Controls.Add(this.label15);
			this.tabPage14.Controls.Add(this.label14);
			this.tabPage14.Controls.Add(this.comboBox1PolygonName);
			this.tabPage14.Location = new System.Drawing.Point(4, 22);
			this.tabPage14.Name = "tabPage14";
			this.tabPage14.Size = new System.Drawing.Size(518, 131);
			this.tabPage14.TabIndex = 4;
			this.tabPage14.Text = "扇区或多边形设置";
			this.tabPage14.UseVisualStyleBackColor = true;
			this.comboBox6PolorFillColor.FormattingEnabled = true;
			this.comboBox6PolorFillColor.Location = new System.Drawing.Point(91, 20);
			this.comboBox6PolorFillColor.Name = "comboBox6PolorFillColor";
			this.comboBox6PolorFillColor.Size = new System.Drawing.Size(94, 20);
			this.comboBox6PolorFillColor.TabIndex = 70;
			this.comboBox6PolorFillColor.Text = "未选定";
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(8, 24);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(77, 12);
			this.label20.TabIndex = 69;
			this.label20.Text = "填充颜色列：";
			this.comboBox4PolygonAltitude.FormattingEnabled = true;
			this.comboBox4PolygonAltitude.Location = new System.Drawing.Point(346, 56);
			this.comboBox4PolygonAltitude.Name = "comboBox4PolygonAltitude";
			this.comboBox4PolygonAltitude.Size = new System.Drawing.Size(94, 20);
			this.comboBox4PolygonAltitude.TabIndex = 68;
			this.comboBox4PolygonAltitude.Text = "未选定";
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(262, 59);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(77, 12);
			this.label18.TabIndex = 67;
			this.label18.Text = "海拔模式列：";
			this.comboBox5PolyonLineWidth.FormattingEnabled = true;
			this.comboBox5PolyonLineWidth.Location = new System.Drawing.Point(346, 20);
			this.comboBox5PolyonLineWidth.Name = "comboBox5PolyonLineWidth";
			this.comboBox5PolyonLineWidth.Size = new System.Drawing.Size(94, 20);
			this.comboBox5PolyonLineWidth.TabIndex = 66;
			this.comboBox5PolyonLineWidth.Text = "未选定";
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(262, 23);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(65, 12);
			this.label19.TabIndex = 65;
			this.label19.Text = "线条粗细：";
			this.comboBox3PolygonOutColor.FormattingEnabled = true;
			this.comboBox3PolygonOutColor.Location = new System.Drawing.Point(91, 59);
			this.comboBox3PolygonOutColor.Name = "comboBox3PolygonOutColor";
			this.comboBox3PolygonOutColor.Size = new System.Drawing.Size(94, 20);
			this.comboBox3PolygonOutColor.TabIndex = 64;
			this.comboBox3PolygonOutColor.Text = "未选定";
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(8, 59);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(77, 12);
			this.label17.TabIndex = 63;
			this.label17.Text = "外边框颜色：";
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 96);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(77, 12);
			this.label16.TabIndex = 61;
			this.label16.Text = "多边形外环：";
			this.label16.Visible = false;
			this.comboBox2PolygonOuter.FormattingEnabled = true;
			this.comboBox2PolygonOuter.Location = new System.Drawing.Point(87, 94);
			this.comboBox2PolygonOuter.Name = "comboBox2PolygonOuter";
			this.comboBox2PolygonOuter.Size = new System.Drawing.Size(94, 20);
			this.comboBox2PolygonOuter.TabIndex = 62;
			this.comboBox2PolygonOuter.Text = "未选定";
			this.comboBox2PolygonOuter.Visible = false;
			this.comboBox1PolygonDes.FormattingEnabled = true;
			this.comboBox1PolygonDes.Location = new System.Drawing.Point(439, 94);
			this.comboBox1PolygonDes.Name = "comboBox1PolygonDes";
			this.comboBox1PolygonDes.Size = new System.Drawing.Size(79, 20);
			this.comboBox1PolygonDes.TabIndex = 60;
			this.comboBox1PolygonDes.Text = "未选定";
			this.comboBox1PolygonDes.Visible = false;
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(360, 96);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(77, 12);
			this.label15.TabIndex = 59;
			this.label15.Text = "多边形描述：";
			this.label15.Visible = false;
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(182, 96);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(77, 12);
			this.label14.TabIndex = 57;
			this.label14.Text = "多边形名称：";
			this.label14.Visible = false;
			this.comboBox1PolygonName.FormattingEnabled = true;
			this.comboBox1PolygonName.Location = new System.Drawing.Point(261, 94);
			this.comboBox1PolygonName.Name = "comboBox1PolygonName";
			this.comboBox1PolygonName.Size = new System.Drawing.Size(94, 20);
			this.comboBox1PolygonName.TabIndex = 58;
			this.comboBox1PolygonName.Text = "未选定";
			this.comboBox1PolygonName.Visible = false;
			this.tabPage15.Controls.Add(this.comboBox5倾角);
			this.tabPage15.Controls.Add(this.label59);
			this.tabPage15.Controls.Add(this.comboBox1半径);
			this.tabPage15.Controls.Add(this.label21);
			this.tabPage15.Controls.Add(this.comboBox2高度);
			this.tabPage15.Controls.Add(this.label56);
			this.tabPage15.Controls.Add(this.comboBox3方向角);
			this.tabPage15.Controls.Add(this.label57);
			this.tabPage15.Controls.Add(this.comboBox4半功率角);
			this.tabPage15.Controls.Add(this.label58);
			this.tabPage15.Location = new System.Drawing.Point(4, 22);
			this.tabPage15.Name = "tabPage15";
			this.tabPage15.Padding = new Padding(3);
			this.tabPage15.Size = new System.Drawing.Size(518, 131);
			this.tabPage15.TabIndex = 5;
			this.tabPage15.Text = "基站扇区";
			this.tabPage15.UseVisualStyleBackColor = true;
			this.comboBox5倾角.FormattingEnabled = true;
			this.comboBox5倾角.Location = new System.Drawing.Point(103, 90);
			this.comboBox5倾角.Name = "comboBox5倾角";
			this.comboBox5倾角.Size = new System.Drawing.Size(94, 20);
			this.comboBox5倾角.TabIndex = 80;
			this.comboBox5倾角.Text = "未选定";
			this.label59.AutoSize = true;
			this.label59.Location = new System.Drawing.Point(20, 95);
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size(41, 12);
			this.label59.TabIndex = 79;
			this.label59.Text = "倾角：";
			this.comboBox1半径.FormattingEnabled = true;
			this.comboBox1半径.Location = new System.Drawing.Point(103, 18);
			this.comboBox1半径.Name = "comboBox1半径";
			this.comboBox1半径.Size = new System.Drawing.Size(94, 20);
			this.comboBox1半径.TabIndex = 78;
			this.comboBox1半径.Text = "未选定";
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(20, 22);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(41, 12);
			this.label21.TabIndex = 77;
			this.label21.Text = "半径：";
			this.comboBox2高度.FormattingEnabled = true;
			this.comboBox2高度.Location = new System.Drawing.Point(358, 54);
			this.comboBox2高度.Name = "comboBox2高度";
			this.comboBox2高度.Size = new System.Drawing.Size(94, 20);
			this.comboBox2高度.TabIndex = 76;
			this.comboBox2高度.Text = "未选定";
			this.label56.AutoSize = true;
			this.label56.Location = new System.Drawing.Point(274, 57);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(41, 12);
			this.label56.TabIndex = 75;
			this.label56.Text = "高度：";
			this.comboBox3方向角.FormattingEnabled = true;
			this.comboBox3方向角.Location = new System.Drawing.Point(358, 18);
			this.comboBox3方向角.Name = "comboBox3方向角";
			this.comboBox3方向角.Size = new System.Drawing.Size(94, 20);
			this.comboBox3方向角.TabIndex = 74;
			this.comboBox3方向角.Text = "未选定";
			this.label57.AutoSize = true;
			this.label57.Location = new System.Drawing.Point(274, 21);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(53, 12);
			this.label57.TabIndex = 73;
			this.label57.Text = "方向角：";
			this.comboBox4半功率角.FormattingEnabled = true;
			this.comboBox4半功率角.Location = new System.Drawing.Point(103, 52);
			this.comboBox4半功率角.Name = "comboBox4半功率角";
			this.comboBox4半功率角.Size = new System.Drawing.Size(94, 20);
			this.comboBox4半功率角.TabIndex = 72;
			this.comboBox4半功率角.Text = "未选定";
			this.label58.AutoSize = true;
			this.label58.Location = new System.Drawing.Point(20, 57);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(65, 12);
			this.label58.TabIndex = 71;
			this.label58.Text = "半功率角：";
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Controls.Add(this.tabPage5);
			this.tabControl1.Controls.Add(this.tabPage6);
			this.tabControl1.Controls.Add(this.tabPage12);
			this.tabControl1.Controls.Add(this.tabPage16);
			this.tabControl1.Controls.Add(this.tabPage17);
			this.tabControl1.Location = new System.Drawing.Point(6, 19);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(526, 155);
			this.tabControl1.TabIndex = 81;
			this.tabPage4.BackColor = Color.Transparent;
			this.tabPage4.Controls.Add(this.label65);
			this.tabPage4.Controls.Add(this.NormalIcon);
			this.tabPage4.Controls.Add(this.groupBox7);
			this.tabPage4.Controls.Add(this.groupBox8);
			this.tabPage4.ForeColor = SystemColors.ActiveCaption;
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(518, 129);
			this.tabPage4.TabIndex = 0;
			this.tabPage4.Text = "正常图标";
			this.label65.AutoEllipsis = true;
			this.label65.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label65.Location = new System.Drawing.Point(381, 68);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(142, 59);
			this.label65.TabIndex = 4;
			this.label65.Text = "说明：单击上面图标和带有单击字样的颜色可以更换图标及颜色，其它类似操作";
			this.NormalIcon.BackgroundImage = ((Image)componentResourceManager.GetObject("NormalIcon.BackgroundImage"));
			this.NormalIcon.BackgroundImageLayout = ImageLayout.Zoom;
			this.NormalIcon.Font = new Font("宋体", 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.NormalIcon.Location = new System.Drawing.Point(403, 6);
			this.NormalIcon.Name = "NormalIcon";
			this.NormalIcon.Size = new System.Drawing.Size(68, 55);
			this.NormalIcon.TabIndex = 3;
			this.NormalIcon.Text = "单击此可更换图标";
			this.NormalIcon.TextImageRelation = TextImageRelation.TextAboveImage;
			this.NormalIcon.UseVisualStyleBackColor = true;
			this.NormalIcon.Click += new EventHandler(this.NormalIcon_Click);
			this.groupBox7.Controls.Add(this.NormalIconColorButton8);
			this.groupBox7.Controls.Add(this.label22);
			this.groupBox7.Controls.Add(this.label23);
			this.groupBox7.Controls.Add(this.label38);
			this.groupBox7.Controls.Add(this.numericUpDown3);
			this.groupBox7.Controls.Add(this.NormalIconScale);
			this.groupBox7.Location = new System.Drawing.Point(10, 68);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(365, 56);
			this.groupBox7.TabIndex = 2;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "图标";
			this.NormalIconColorButton8.BackColor = Color.Yellow;
			this.NormalIconColorButton8.Location = new System.Drawing.Point(67, 18);
			this.NormalIconColorButton8.Name = "NormalIconColorButton8";
			this.NormalIconColorButton8.Size = new System.Drawing.Size(47, 23);
			this.NormalIconColorButton8.TabIndex = 10;
			this.NormalIconColorButton8.Text = "单击";
			this.NormalIconColorButton8.UseVisualStyleBackColor = false;
			this.NormalIconColorButton8.Click += new EventHandler(this.NormalIconColorButton8_Click);
			this.label22.AutoSize = true;
			this.label22.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label22.ForeColor = SystemColors.ActiveCaptionText;
			this.label22.Location = new System.Drawing.Point(229, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(65, 12);
			this.label22.TabIndex = 9;
			this.label22.Text = "不透明度：";
			this.label23.AutoSize = true;
			this.label23.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label23.ForeColor = SystemColors.ActiveCaptionText;
			this.label23.Location = new System.Drawing.Point(120, 22);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(41, 12);
			this.label23.TabIndex = 8;
			this.label23.Text = "比例：";
			this.label38.AutoSize = true;
			this.label38.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label38.ForeColor = SystemColors.ActiveCaptionText;
			this.label38.Location = new System.Drawing.Point(19, 24);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(41, 12);
			this.label38.TabIndex = 7;
			this.label38.Text = "颜色：";
			this.numericUpDown3.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown3.Name = "numericUpDown3";
			this.numericUpDown3.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown3.TabIndex = 6;
			this.numericUpDown3.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.NormalIconScale.DecimalPlaces = 1;
			this.NormalIconScale.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.NormalIconScale.Location = new System.Drawing.Point(167, 20);
			this.NormalIconScale.Name = "NormalIconScale";
			this.NormalIconScale.Size = new System.Drawing.Size(46, 21);
			this.NormalIconScale.TabIndex = 5;
			this.NormalIconScale.Value = new decimal(new int[]
			{
				11,
				0,
				0,
				65536
			});
			this.groupBox8.BackColor = Color.Transparent;
			this.groupBox8.Controls.Add(this.NormalLabelColorbutton8);
			this.groupBox8.Controls.Add(this.label39);
			this.groupBox8.Controls.Add(this.label40);
			this.groupBox8.Controls.Add(this.label41);
			this.groupBox8.Controls.Add(this.numericUpDown2);
			this.groupBox8.Controls.Add(this.NormalLabelScale);
			this.groupBox8.ForeColor = SystemColors.Desktop;
			this.groupBox8.ImeMode = ImeMode.NoControl;
			this.groupBox8.Location = new System.Drawing.Point(10, 6);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(365, 56);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "标签";
			this.NormalLabelColorbutton8.BackColor = Color.Red;
			this.NormalLabelColorbutton8.Location = new System.Drawing.Point(66, 17);
			this.NormalLabelColorbutton8.Name = "NormalLabelColorbutton8";
			this.NormalLabelColorbutton8.Size = new System.Drawing.Size(48, 23);
			this.NormalLabelColorbutton8.TabIndex = 10;
			this.NormalLabelColorbutton8.Text = "单击";
			this.NormalLabelColorbutton8.UseVisualStyleBackColor = false;
			this.NormalLabelColorbutton8.Click += new EventHandler(this.NormalLabelColorbutton8_Click);
			this.label39.AutoSize = true;
			this.label39.Location = new System.Drawing.Point(229, 24);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(65, 12);
			this.label39.TabIndex = 9;
			this.label39.Text = "不透明度：";
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(120, 22);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(41, 12);
			this.label40.TabIndex = 8;
			this.label40.Text = "比例：";
			this.label41.AutoSize = true;
			this.label41.Location = new System.Drawing.Point(19, 22);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(41, 12);
			this.label41.TabIndex = 7;
			this.label41.Text = "颜色：";
			this.numericUpDown2.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown2.TabIndex = 6;
			this.numericUpDown2.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.NormalLabelScale.DecimalPlaces = 1;
			this.NormalLabelScale.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.NormalLabelScale.Location = new System.Drawing.Point(167, 20);
			this.NormalLabelScale.Name = "NormalLabelScale";
			this.NormalLabelScale.Size = new System.Drawing.Size(46, 21);
			this.NormalLabelScale.TabIndex = 5;
			this.NormalLabelScale.Value = new decimal(new int[]
			{
				11,
				0,
				0,
				65536
			});
			this.tabPage5.Controls.Add(this.HiglightIcon);
			this.tabPage5.Controls.Add(this.groupBox9);
			this.tabPage5.Controls.Add(this.groupBox10);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Padding = new Padding(3);
			this.tabPage5.Size = new System.Drawing.Size(518, 129);
			this.tabPage5.TabIndex = 1;
			this.tabPage5.Text = "高亮图标";
			this.tabPage5.UseVisualStyleBackColor = true;
			this.HiglightIcon.BackgroundImage = ((Image)componentResourceManager.GetObject("HiglightIcon.BackgroundImage"));
			this.HiglightIcon.BackgroundImageLayout = ImageLayout.Zoom;
			this.HiglightIcon.Location = new System.Drawing.Point(407, 29);
			this.HiglightIcon.Name = "HiglightIcon";
			this.HiglightIcon.Size = new System.Drawing.Size(85, 74);
			this.HiglightIcon.TabIndex = 5;
			this.HiglightIcon.Text = "单击此可更换图标";
			this.HiglightIcon.UseVisualStyleBackColor = true;
			this.HiglightIcon.Click += new EventHandler(this.HiglightIcon_Click);
			this.groupBox9.Controls.Add(this.label42);
			this.groupBox9.Controls.Add(this.label43);
			this.groupBox9.Controls.Add(this.label44);
			this.groupBox9.Controls.Add(this.numericUpDown5);
			this.groupBox9.Controls.Add(this.HiglightIconScal);
			this.groupBox9.Controls.Add(this.HiglightIconColorButton);
			this.groupBox9.Location = new System.Drawing.Point(10, 68);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(350, 56);
			this.groupBox9.TabIndex = 4;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "图标";
			this.label42.AutoSize = true;
			this.label42.Location = new System.Drawing.Point(229, 24);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(65, 12);
			this.label42.TabIndex = 9;
			this.label42.Text = "不透明度：";
			this.label43.AutoSize = true;
			this.label43.Location = new System.Drawing.Point(120, 22);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(41, 12);
			this.label43.TabIndex = 8;
			this.label43.Text = "比例：";
			this.label44.AutoSize = true;
			this.label44.Location = new System.Drawing.Point(19, 22);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(41, 12);
			this.label44.TabIndex = 7;
			this.label44.Text = "颜色：";
			this.numericUpDown5.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown5.Name = "numericUpDown5";
			this.numericUpDown5.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown5.TabIndex = 6;
			this.numericUpDown5.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.HiglightIconScal.DecimalPlaces = 1;
			this.HiglightIconScal.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.HiglightIconScal.Location = new System.Drawing.Point(167, 20);
			this.HiglightIconScal.Name = "HiglightIconScal";
			this.HiglightIconScal.Size = new System.Drawing.Size(46, 21);
			this.HiglightIconScal.TabIndex = 5;
			this.HiglightIconScal.Value = new decimal(new int[]
			{
				15,
				0,
				0,
				65536
			});
			this.HiglightIconColorButton.BackColor = Color.Red;
			this.HiglightIconColorButton.Location = new System.Drawing.Point(66, 14);
			this.HiglightIconColorButton.Name = "HiglightIconColorButton";
			this.HiglightIconColorButton.Size = new System.Drawing.Size(48, 27);
			this.HiglightIconColorButton.TabIndex = 4;
			this.HiglightIconColorButton.Text = "单击";
			this.HiglightIconColorButton.UseVisualStyleBackColor = false;
			this.HiglightIconColorButton.Click += new EventHandler(this.HiglightIconColorButton_Click);
			this.groupBox10.Controls.Add(this.label45);
			this.groupBox10.Controls.Add(this.label46);
			this.groupBox10.Controls.Add(this.label47);
			this.groupBox10.Controls.Add(this.numericUpDown7);
			this.groupBox10.Controls.Add(this.HiglightLabelScal);
			this.groupBox10.Controls.Add(this.HiglightLabelColorbutton);
			this.groupBox10.Location = new System.Drawing.Point(10, 6);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(350, 56);
			this.groupBox10.TabIndex = 3;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "标签";
			this.label45.AutoSize = true;
			this.label45.Location = new System.Drawing.Point(229, 24);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(65, 12);
			this.label45.TabIndex = 9;
			this.label45.Text = "不透明度：";
			this.label46.AutoSize = true;
			this.label46.Location = new System.Drawing.Point(120, 22);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(41, 12);
			this.label46.TabIndex = 8;
			this.label46.Text = "比例：";
			this.label47.AutoSize = true;
			this.label47.Location = new System.Drawing.Point(19, 22);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(41, 12);
			this.label47.TabIndex = 7;
			this.label47.Text = "颜色：";
			this.numericUpDown7.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown7.Name = "numericUpDown7";
			this.numericUpDown7.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown7.TabIndex = 6;
			this.numericUpDown7.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.HiglightLabelScal.DecimalPlaces = 1;
			this.HiglightLabelScal.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.HiglightLabelScal.Location = new System.Drawing.Point(167, 20);
			this.HiglightLabelScal.Name = "HiglightLabelScal";
			this.HiglightLabelScal.Size = new System.Drawing.Size(46, 21);
			this.HiglightLabelScal.TabIndex = 5;
			this.HiglightLabelScal.Value = new decimal(new int[]
			{
				15,
				0,
				0,
				65536
			});
			this.HiglightLabelColorbutton.BackColor = Color.DodgerBlue;
			this.HiglightLabelColorbutton.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.HiglightLabelColorbutton.Location = new System.Drawing.Point(66, 17);
			this.HiglightLabelColorbutton.Name = "HiglightLabelColorbutton";
			this.HiglightLabelColorbutton.Size = new System.Drawing.Size(48, 26);
			this.HiglightLabelColorbutton.TabIndex = 4;
			this.HiglightLabelColorbutton.Text = "单击";
			this.HiglightLabelColorbutton.UseVisualStyleBackColor = false;
			this.HiglightLabelColorbutton.Click += new EventHandler(this.HiglightLabelColorbutton_Click);
			this.tabPage6.Controls.Add(this.label48);
			this.tabPage6.Controls.Add(this.LineModecomboBox1);
			this.tabPage6.Controls.Add(this.LineHightNumbericUpdown);
			this.tabPage6.Controls.Add(this.label49);
			this.tabPage6.Controls.Add(this.groupBox11);
			this.tabPage6.Controls.Add(this.groupBox12);
			this.tabPage6.Location = new System.Drawing.Point(4, 22);
			this.tabPage6.Name = "tabPage6";
			this.tabPage6.Size = new System.Drawing.Size(518, 129);
			this.tabPage6.TabIndex = 2;
			this.tabPage6.Text = "线设置";
			this.tabPage6.UseVisualStyleBackColor = true;
			this.label48.AutoSize = true;
			this.label48.Location = new System.Drawing.Point(366, 73);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(89, 12);
			this.label48.TabIndex = 16;
			this.label48.Text = "海拔高度模式：";
			this.LineModecomboBox1.FormattingEnabled = true;
			this.LineModecomboBox1.Items.AddRange(new object[]
			{
				"clampToGround",
				"relativeToSeaFloor ",
				"clampToSeaFloor ",
				"relativeToGround",
				"absolute"
			});
			this.LineModecomboBox1.Location = new System.Drawing.Point(368, 91);
			this.LineModecomboBox1.Name = "LineModecomboBox1";
			this.LineModecomboBox1.Size = new System.Drawing.Size(133, 20);
			this.LineModecomboBox1.TabIndex = 15;
			this.LineModecomboBox1.Text = "clampToGround";
			this.LineHightNumbericUpdown.DecimalPlaces = 1;
			this.LineHightNumbericUpdown.Location = new System.Drawing.Point(410, 23);
			this.LineHightNumbericUpdown.Maximum = new decimal(new int[]
			{
				800000,
				0,
				0,
				0
			});
			this.LineHightNumbericUpdown.Name = "LineHightNumbericUpdown";
			this.LineHightNumbericUpdown.Size = new System.Drawing.Size(90, 21);
			this.LineHightNumbericUpdown.TabIndex = 14;
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(366, 28);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(53, 12);
			this.label49.TabIndex = 13;
			this.label49.Text = "线高度：";
			this.groupBox11.Controls.Add(this.HighlighLineScalnumericUpDown8);
			this.groupBox11.Controls.Add(this.HighLightLineColorbutton9);
			this.groupBox11.Controls.Add(this.label50);
			this.groupBox11.Controls.Add(this.label51);
			this.groupBox11.Controls.Add(this.label52);
			this.groupBox11.Controls.Add(this.numericUpDown4);
			this.groupBox11.Location = new System.Drawing.Point(3, 65);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(357, 53);
			this.groupBox11.TabIndex = 5;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "高亮";
			this.HighlighLineScalnumericUpDown8.DecimalPlaces = 1;
			this.HighlighLineScalnumericUpDown8.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.HighlighLineScalnumericUpDown8.Location = new System.Drawing.Point(167, 17);
			this.HighlighLineScalnumericUpDown8.Name = "HighlighLineScalnumericUpDown8";
			this.HighlighLineScalnumericUpDown8.Size = new System.Drawing.Size(46, 21);
			this.HighlighLineScalnumericUpDown8.TabIndex = 12;
			this.HighlighLineScalnumericUpDown8.Value = new decimal(new int[]
			{
				3,
				0,
				0,
				0
			});
			this.HighLightLineColorbutton9.BackColor = Color.Lime;
			this.HighLightLineColorbutton9.Location = new System.Drawing.Point(55, 17);
			this.HighLightLineColorbutton9.Name = "HighLightLineColorbutton9";
			this.HighLightLineColorbutton9.Size = new System.Drawing.Size(59, 23);
			this.HighLightLineColorbutton9.TabIndex = 11;
			this.HighLightLineColorbutton9.Text = "单击";
			this.HighLightLineColorbutton9.UseVisualStyleBackColor = false;
			this.HighLightLineColorbutton9.Click += new EventHandler(this.HighLightLineColorbutton9_Click);
			this.label50.AutoSize = true;
			this.label50.Location = new System.Drawing.Point(228, 22);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(65, 12);
			this.label50.TabIndex = 9;
			this.label50.Text = "不透明度：";
			this.label51.AutoSize = true;
			this.label51.Location = new System.Drawing.Point(120, 22);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(41, 12);
			this.label51.TabIndex = 8;
			this.label51.Text = "比例：";
			this.label52.AutoSize = true;
			this.label52.Location = new System.Drawing.Point(19, 22);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(41, 12);
			this.label52.TabIndex = 7;
			this.label52.Text = "颜色：";
			this.numericUpDown4.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown4.Name = "numericUpDown4";
			this.numericUpDown4.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown4.TabIndex = 6;
			this.numericUpDown4.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.groupBox12.Controls.Add(this.NormalLineScalnumericUpDown6);
			this.groupBox12.Controls.Add(this.NormalLineColorButton8);
			this.groupBox12.Controls.Add(this.label53);
			this.groupBox12.Controls.Add(this.label54);
			this.groupBox12.Controls.Add(this.label55);
			this.groupBox12.Controls.Add(this.numericUpDown1);
			this.groupBox12.Location = new System.Drawing.Point(3, 3);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new System.Drawing.Size(357, 56);
			this.groupBox12.TabIndex = 4;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "通常";
			this.NormalLineScalnumericUpDown6.DecimalPlaces = 1;
			this.NormalLineScalnumericUpDown6.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.NormalLineScalnumericUpDown6.Location = new System.Drawing.Point(167, 17);
			this.NormalLineScalnumericUpDown6.Name = "NormalLineScalnumericUpDown6";
			this.NormalLineScalnumericUpDown6.Size = new System.Drawing.Size(46, 21);
			this.NormalLineScalnumericUpDown6.TabIndex = 11;
			this.NormalLineScalnumericUpDown6.Value = new decimal(new int[]
			{
				15,
				0,
				0,
				65536
			});
			this.NormalLineColorButton8.BackColor = Color.Orange;
			this.NormalLineColorButton8.Location = new System.Drawing.Point(55, 17);
			this.NormalLineColorButton8.Name = "NormalLineColorButton8";
			this.NormalLineColorButton8.Size = new System.Drawing.Size(59, 23);
			this.NormalLineColorButton8.TabIndex = 10;
			this.NormalLineColorButton8.Text = "单击";
			this.NormalLineColorButton8.UseVisualStyleBackColor = false;
			this.NormalLineColorButton8.Click += new EventHandler(this.NormalLineColorButton8_Click);
			this.label53.AutoSize = true;
			this.label53.Location = new System.Drawing.Point(228, 22);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(65, 12);
			this.label53.TabIndex = 9;
			this.label53.Text = "不透明度：";
			this.label54.AutoSize = true;
			this.label54.Location = new System.Drawing.Point(120, 22);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(41, 12);
			this.label54.TabIndex = 8;
			this.label54.Text = "比例：";
			this.label55.AutoSize = true;
			this.label55.Location = new System.Drawing.Point(19, 22);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(41, 12);
			this.label55.TabIndex = 7;
			this.label55.Text = "颜色：";
			this.numericUpDown1.Location = new System.Drawing.Point(299, 20);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(47, 21);
			this.numericUpDown1.TabIndex = 6;
			this.numericUpDown1.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.tabPage12.Controls.Add(this.chkboxModelDefault);
			this.tabPage12.Controls.Add(this.ShareModePathtextBox2);
			this.tabPage12.Controls.Add(this.button9);
			this.tabPage12.Location = new System.Drawing.Point(4, 22);
			this.tabPage12.Name = "tabPage12";
			this.tabPage12.Size = new System.Drawing.Size(518, 129);
			this.tabPage12.TabIndex = 3;
			this.tabPage12.Text = "模型配制";
			this.tabPage12.UseVisualStyleBackColor = true;
			this.chkboxModelDefault.AutoSize = true;
			this.chkboxModelDefault.Location = new System.Drawing.Point(33, 86);
			this.chkboxModelDefault.Name = "chkboxModelDefault";
			this.chkboxModelDefault.Size = new System.Drawing.Size(96, 16);
			this.chkboxModelDefault.TabIndex = 2;
			this.chkboxModelDefault.Text = "默认铁塔模型";
			this.chkboxModelDefault.UseVisualStyleBackColor = true;
			this.chkboxModelDefault.CheckedChanged += new EventHandler(this.chkboxModelDefault_CheckedChanged);
			this.ShareModePathtextBox2.Location = new System.Drawing.Point(111, 14);
			this.ShareModePathtextBox2.Multiline = true;
			this.ShareModePathtextBox2.Name = "ShareModePathtextBox2";
			this.ShareModePathtextBox2.Size = new System.Drawing.Size(404, 34);
			this.ShareModePathtextBox2.TabIndex = 1;
			this.button9.Location = new System.Drawing.Point(20, 14);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(63, 33);
			this.button9.TabIndex = 0;
			this.button9.Text = "打开模型路径";
			this.button9.UseVisualStyleBackColor = true;
			this.button9.Click += new EventHandler(this.button9_Click);
			this.tabPage16.Controls.Add(this.checkBox5基站重复);
			this.tabPage16.Controls.Add(this.fixedcheckBox5);
			this.tabPage16.Controls.Add(this.polygonheightnumericUpDown8);
			this.tabPage16.Controls.Add(this.label64);
			this.tabPage16.Controls.Add(this.label63);
			this.tabPage16.Controls.Add(this.polygonHeightModecomboBox1);
			this.tabPage16.Controls.Add(this.label62);
			this.tabPage16.Controls.Add(this.outerlinescalenumericUpDown6);
			this.tabPage16.Controls.Add(this.outerlinecolorbutton21);
			this.tabPage16.Controls.Add(this.label61);
			this.tabPage16.Controls.Add(this.pfillcolorbutton20);
			this.tabPage16.Controls.Add(this.label60);
			this.tabPage16.Location = new System.Drawing.Point(4, 22);
			this.tabPage16.Name = "tabPage16";
			this.tabPage16.Padding = new Padding(3);
			this.tabPage16.Size = new System.Drawing.Size(518, 129);
			this.tabPage16.TabIndex = 4;
			this.tabPage16.Text = "多边形、基站设置";
			this.tabPage16.UseVisualStyleBackColor = true;
			this.checkBox5基站重复.AutoSize = true;
			this.checkBox5基站重复.Checked = true;
			this.checkBox5基站重复.CheckState = CheckState.Checked;
			this.checkBox5基站重复.Location = new System.Drawing.Point(380, 58);
			this.checkBox5基站重复.Name = "checkBox5基站重复";
			this.checkBox5基站重复.Size = new System.Drawing.Size(72, 16);
			this.checkBox5基站重复.TabIndex = 101;
			this.checkBox5基站重复.Text = "单点扇区";
			this.checkBox5基站重复.UseVisualStyleBackColor = true;
			this.fixedcheckBox5.AutoSize = true;
			this.fixedcheckBox5.Location = new System.Drawing.Point(380, 19);
			this.fixedcheckBox5.Name = "fixedcheckBox5";
			this.fixedcheckBox5.Size = new System.Drawing.Size(72, 16);
			this.fixedcheckBox5.TabIndex = 97;
			this.fixedcheckBox5.Text = "固定高度";
			this.fixedcheckBox5.UseVisualStyleBackColor = true;
			this.polygonheightnumericUpDown8.Location = new System.Drawing.Point(283, 60);
			this.polygonheightnumericUpDown8.Maximum = new decimal(new int[]
			{
				800000,
				0,
				0,
				0
			});
			this.polygonheightnumericUpDown8.Name = "polygonheightnumericUpDown8";
			this.polygonheightnumericUpDown8.Size = new System.Drawing.Size(64, 21);
			this.polygonheightnumericUpDown8.TabIndex = 79;
			this.label64.AutoSize = true;
			this.label64.Location = new System.Drawing.Point(200, 65);
			this.label64.Name = "label64";
			this.label64.Size = new System.Drawing.Size(77, 12);
			this.label64.TabIndex = 78;
			this.label64.Text = "离地面高度：";
			this.label63.AutoSize = true;
			this.label63.Location = new System.Drawing.Point(103, 103);
			this.label63.Name = "label63";
			this.label63.Size = new System.Drawing.Size(89, 12);
			this.label63.TabIndex = 77;
			this.label63.Text = "海拔高度模式：";
			this.polygonHeightModecomboBox1.FormattingEnabled = true;
			this.polygonHeightModecomboBox1.Items.AddRange(new object[]
			{
				"clampToGround",
				"relativeToSeaFloor ",
				"clampToSeaFloor ",
				"relativeToGround",
				"absolute"
			});
			this.polygonHeightModecomboBox1.Location = new System.Drawing.Point(202, 100);
			this.polygonHeightModecomboBox1.Name = "polygonHeightModecomboBox1";
			this.polygonHeightModecomboBox1.Size = new System.Drawing.Size(147, 20);
			this.polygonHeightModecomboBox1.TabIndex = 76;
			this.polygonHeightModecomboBox1.Text = "clampToGround";
			this.label62.AutoSize = true;
			this.label62.Location = new System.Drawing.Point(200, 21);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(77, 12);
			this.label62.TabIndex = 75;
			this.label62.Text = "外连线粗细：";
			this.outerlinescalenumericUpDown6.DecimalPlaces = 1;
			this.outerlinescalenumericUpDown6.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.outerlinescalenumericUpDown6.Location = new System.Drawing.Point(283, 19);
			this.outerlinescalenumericUpDown6.Name = "outerlinescalenumericUpDown6";
			this.outerlinescalenumericUpDown6.Size = new System.Drawing.Size(64, 21);
			this.outerlinescalenumericUpDown6.TabIndex = 74;
			this.outerlinescalenumericUpDown6.Value = new decimal(new int[]
			{
				15,
				0,
				0,
				65536
			});
			this.outerlinecolorbutton21.BackColor = Color.Lime;
			this.outerlinecolorbutton21.Location = new System.Drawing.Point(105, 60);
			this.outerlinecolorbutton21.Name = "outerlinecolorbutton21";
			this.outerlinecolorbutton21.Size = new System.Drawing.Size(59, 23);
			this.outerlinecolorbutton21.TabIndex = 73;
			this.outerlinecolorbutton21.Text = "单击";
			this.outerlinecolorbutton21.UseVisualStyleBackColor = false;
			this.outerlinecolorbutton21.Click += new EventHandler(this.outerlinecolorbutton21_Click);
			this.label61.AutoSize = true;
			this.label61.Location = new System.Drawing.Point(22, 65);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(77, 12);
			this.label61.TabIndex = 72;
			this.label61.Text = "外边框颜色：";
			this.pfillcolorbutton20.BackColor = Color.Orange;
			this.pfillcolorbutton20.Location = new System.Drawing.Point(105, 19);
			this.pfillcolorbutton20.Name = "pfillcolorbutton20";
			this.pfillcolorbutton20.Size = new System.Drawing.Size(59, 23);
			this.pfillcolorbutton20.TabIndex = 71;
			this.pfillcolorbutton20.Text = "单击";
			this.pfillcolorbutton20.UseVisualStyleBackColor = false;
			this.pfillcolorbutton20.Click += new EventHandler(this.pfillcolorbutton20_Click);
			this.label60.AutoSize = true;
			this.label60.Location = new System.Drawing.Point(34, 21);
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size(65, 12);
			this.label60.TabIndex = 70;
			this.label60.Text = "填充颜色：";
			this.tabPage17.Controls.Add(this.textBox默认高度);
			this.tabPage17.Controls.Add(this.label70);
			this.tabPage17.Controls.Add(this.textBox5默认方向角);
			this.tabPage17.Controls.Add(this.textBox4默认倾角);
			this.tabPage17.Controls.Add(this.textBox3默认功率角);
			this.tabPage17.Controls.Add(this.textBox2默认半径);
			this.tabPage17.Controls.Add(this.label66);
			this.tabPage17.Controls.Add(this.label67);
			this.tabPage17.Controls.Add(this.label68);
			this.tabPage17.Controls.Add(this.label69);
			this.tabPage17.Location = new System.Drawing.Point(4, 22);
			this.tabPage17.Name = "tabPage17";
			this.tabPage17.Padding = new Padding(3);
			this.tabPage17.Size = new System.Drawing.Size(518, 129);
			this.tabPage17.TabIndex = 5;
			this.tabPage17.Text = "扇区参数";
			this.tabPage17.UseVisualStyleBackColor = true;
			this.textBox默认高度.Location = new System.Drawing.Point(352, 47);
			this.textBox默认高度.Name = "textBox默认高度";
			this.textBox默认高度.Size = new System.Drawing.Size(100, 21);
			this.textBox默认高度.TabIndex = 89;
			this.textBox默认高度.Text = "0";
			this.label70.AutoSize = true;
			this.label70.Location = new System.Drawing.Point(274, 50);
			this.label70.Name = "label70";
			this.label70.Size = new System.Drawing.Size(65, 12);
			this.label70.TabIndex = 88;
			this.label70.Text = "默认高度：";
			this.textBox5默认方向角.Location = new System.Drawing.Point(352, 12);
			this.textBox5默认方向角.Name = "textBox5默认方向角";
			this.textBox5默认方向角.Size = new System.Drawing.Size(100, 21);
			this.textBox5默认方向角.TabIndex = 87;
			this.textBox5默认方向角.Text = "120";
			this.textBox4默认倾角.Location = new System.Drawing.Point(115, 88);
			this.textBox4默认倾角.Name = "textBox4默认倾角";
			this.textBox4默认倾角.Size = new System.Drawing.Size(100, 21);
			this.textBox4默认倾角.TabIndex = 86;
			this.textBox4默认倾角.Text = "0";
			this.textBox3默认功率角.Location = new System.Drawing.Point(115, 50);
			this.textBox3默认功率角.Name = "textBox3默认功率角";
			this.textBox3默认功率角.Size = new System.Drawing.Size(100, 21);
			this.textBox3默认功率角.TabIndex = 85;
			this.textBox3默认功率角.Text = "30";
			this.textBox2默认半径.Location = new System.Drawing.Point(115, 14);
			this.textBox2默认半径.Name = "textBox2默认半径";
			this.textBox2默认半径.Size = new System.Drawing.Size(100, 21);
			this.textBox2默认半径.TabIndex = 84;
			this.textBox2默认半径.Text = "100";
			this.label66.AutoSize = true;
			this.label66.Location = new System.Drawing.Point(20, 91);
			this.label66.Name = "label66";
			this.label66.Size = new System.Drawing.Size(65, 12);
			this.label66.TabIndex = 83;
			this.label66.Text = "默认倾角：";
			this.label67.AutoSize = true;
			this.label67.Location = new System.Drawing.Point(20, 18);
			this.label67.Name = "label67";
			this.label67.Size = new System.Drawing.Size(65, 12);
			this.label67.TabIndex = 82;
			this.label67.Text = "默认半径：";
			this.label68.AutoSize = true;
			this.label68.Location = new System.Drawing.Point(274, 17);
			this.label68.Name = "label68";
			this.label68.Size = new System.Drawing.Size(77, 12);
			this.label68.TabIndex = 81;
			this.label68.Text = "默认方向角：";
			this.label69.AutoSize = true;
			this.label69.Location = new System.Drawing.Point(20, 53);
			this.label69.Name = "label69";
			this.label69.Size = new System.Drawing.Size(89, 12);
			this.label69.TabIndex = 80;
			this.label69.Text = "默认半功率角：";
			this.ShareIconCheckedBox.AutoSize = true;
			this.ShareIconCheckedBox.Checked = true;
			this.ShareIconCheckedBox.CheckState = CheckState.Checked;
			this.ShareIconCheckedBox.Location = new System.Drawing.Point(559, 371);
			this.ShareIconCheckedBox.Name = "ShareIconCheckedBox";
			this.ShareIconCheckedBox.Size = new System.Drawing.Size(96, 16);
			this.ShareIconCheckedBox.TabIndex = 82;
			this.ShareIconCheckedBox.Text = "单一地标风格";
			this.ShareIconCheckedBox.UseVisualStyleBackColor = true;
			this.ShareIconCheckedBox.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
			this.tabPage10.Controls.Add(this.button14);
			this.tabPage10.Controls.Add(this.button15);
			this.tabPage10.Controls.Add(this.label7);
			this.tabPage10.Controls.Add(this.IconInnerImageColumns);
			this.tabPage10.Location = new System.Drawing.Point(4, 94);
			this.tabPage10.Name = "tabPage10";
			this.tabPage10.Padding = new Padding(3);
			this.tabPage10.Size = new System.Drawing.Size(222, 379);
			this.tabPage10.TabIndex = 3;
			this.tabPage10.Text = "图片设置";
			this.tabPage10.UseVisualStyleBackColor = true;
			this.button14.Location = new System.Drawing.Point(134, 304);
			this.button14.Name = "button14";
			this.button14.Size = new System.Drawing.Size(63, 26);
			this.button14.TabIndex = 47;
			this.button14.Text = "反选";
			this.button14.UseVisualStyleBackColor = true;
			this.button14.Click += new EventHandler(this.button14_Click);
			this.button15.Location = new System.Drawing.Point(24, 304);
			this.button15.Name = "button15";
			this.button15.Size = new System.Drawing.Size(63, 26);
			this.button15.TabIndex = 46;
			this.button15.Text = "全选";
			this.button15.UseVisualStyleBackColor = true;
			this.button15.Click += new EventHandler(this.button15_Click);
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(7, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(161, 12);
			this.label7.TabIndex = 44;
			this.label7.Text = "存放地标点内图片链接的列：";
			this.IconInnerImageColumns.FormattingEnabled = true;
			this.IconInnerImageColumns.Location = new System.Drawing.Point(7, 39);
			this.IconInnerImageColumns.Name = "IconInnerImageColumns";
			this.IconInnerImageColumns.Size = new System.Drawing.Size(212, 244);
			this.IconInnerImageColumns.TabIndex = 42;
			this.tabPage9.Controls.Add(this.button38);
			this.tabPage9.Controls.Add(this.button39);
			this.tabPage9.Controls.Add(this.checkedListBox2);
			this.tabPage9.Controls.Add(this.label114);
			this.tabPage9.Controls.Add(this.label71);
			this.tabPage9.Controls.Add(this.textBox2);
			this.tabPage9.Controls.Add(this.button12);
			this.tabPage9.Controls.Add(this.button13);
			this.tabPage9.Controls.Add(this.IconInnerTextColumns);
			this.tabPage9.Controls.Add(this.label5);
			this.tabPage9.Location = new System.Drawing.Point(4, 94);
			this.tabPage9.Name = "tabPage9";
			this.tabPage9.Size = new System.Drawing.Size(222, 379);
			this.tabPage9.TabIndex = 2;
			this.tabPage9.Text = "气泡文字";
			this.tabPage9.UseVisualStyleBackColor = true;
			this.button38.Location = new System.Drawing.Point(147, 241);
			this.button38.Name = "button38";
			this.button38.Size = new System.Drawing.Size(63, 26);
			this.button38.TabIndex = 109;
			this.button38.Text = "反选";
			this.button38.UseVisualStyleBackColor = true;
			this.button38.Click += new EventHandler(this.button38_Click_1);
			this.button39.Location = new System.Drawing.Point(6, 241);
			this.button39.Name = "button39";
			this.button39.Size = new System.Drawing.Size(63, 26);
			this.button39.TabIndex = 108;
			this.button39.Text = "全选";
			this.button39.UseVisualStyleBackColor = true;
			this.button39.Click += new EventHandler(this.button39_Click);
			this.checkedListBox2.FormattingEnabled = true;
			this.checkedListBox2.Location = new System.Drawing.Point(6, 167);
			this.checkedListBox2.Name = "checkedListBox2";
			this.checkedListBox2.Size = new System.Drawing.Size(204, 68);
			this.checkedListBox2.TabIndex = 106;
			this.label114.AutoSize = true;
			this.label114.Location = new System.Drawing.Point(9, 150);
			this.label114.Name = "label114";
			this.label114.Size = new System.Drawing.Size(89, 12);
			this.label114.TabIndex = 107;
			this.label114.Text = "线段属性文字：";
			this.label71.Location = new System.Drawing.Point(5, 270);
			this.label71.Margin = new Padding(2, 0, 2, 0);
			this.label71.Name = "label71";
			this.label71.Size = new System.Drawing.Size(161, 30);
			this.label71.TabIndex = 105;
			this.label71.Text = "在下面输入线条的说明文本：";
			this.label71.TextAlign = ContentAlignment.MiddleCenter;
			this.textBox2.Location = new System.Drawing.Point(6, 302);
			this.textBox2.Margin = new Padding(2);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ScrollBars = ScrollBars.Vertical;
			this.textBox2.Size = new System.Drawing.Size(204, 69);
			this.textBox2.TabIndex = 104;
			this.button12.Location = new System.Drawing.Point(148, 113);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(63, 26);
			this.button12.TabIndex = 45;
			this.button12.Text = "反选";
			this.button12.UseVisualStyleBackColor = true;
			this.button12.Click += new EventHandler(this.button12_Click);
			this.button13.Location = new System.Drawing.Point(7, 113);
			this.button13.Name = "button13";
			this.button13.Size = new System.Drawing.Size(63, 26);
			this.button13.TabIndex = 44;
			this.button13.Text = "全选";
			this.button13.UseVisualStyleBackColor = true;
			this.button13.Click += new EventHandler(this.button13_Click);
			this.IconInnerTextColumns.FormattingEnabled = true;
			this.IconInnerTextColumns.Location = new System.Drawing.Point(7, 39);
			this.IconInnerTextColumns.Name = "IconInnerTextColumns";
			this.IconInnerTextColumns.Size = new System.Drawing.Size(204, 68);
			this.IconInnerTextColumns.TabIndex = 41;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(9, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(89, 12);
			this.label5.TabIndex = 43;
			this.label5.Text = "地标点内文字：";
			this.tabPage8.Controls.Add(this.button11);
			this.tabPage8.Controls.Add(this.button10);
			this.tabPage8.Controls.Add(this.label2);
			this.tabPage8.Controls.Add(this.IconNameColumns);
			this.tabPage8.Location = new System.Drawing.Point(4, 94);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Padding = new Padding(3);
			this.tabPage8.Size = new System.Drawing.Size(222, 379);
			this.tabPage8.TabIndex = 1;
			this.tabPage8.Text = "图元名";
			this.tabPage8.UseVisualStyleBackColor = true;
			this.button11.Location = new System.Drawing.Point(122, 318);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(63, 26);
			this.button11.TabIndex = 42;
			this.button11.Text = "反选";
			this.button11.UseVisualStyleBackColor = true;
			this.button11.Click += new EventHandler(this.button11_Click);
			this.button10.Location = new System.Drawing.Point(27, 318);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(63, 26);
			this.button10.TabIndex = 41;
			this.button10.Text = "全选";
			this.button10.UseVisualStyleBackColor = true;
			this.button10.Click += new EventHandler(this.button10_Click);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 12);
			this.label2.TabIndex = 40;
			this.label2.Text = "地标点名称列：";
			this.IconNameColumns.FormattingEnabled = true;
			this.IconNameColumns.Location = new System.Drawing.Point(6, 34);
			this.IconNameColumns.Name = "IconNameColumns";
			this.IconNameColumns.Size = new System.Drawing.Size(221, 276);
			this.IconNameColumns.TabIndex = 0;
			this.tabPage7.Controls.Add(this.AltcomBox);
			this.tabPage7.Controls.Add(this.label111);
			this.tabPage7.Controls.Add(this.InSameColumnradioButtonAndName);
			this.tabPage7.Controls.Add(this.comboBox1LonLatarray);
			this.tabPage7.Controls.Add(this.label11);
			this.tabPage7.Controls.Add(this.radioButton1isinsamexls);
			this.tabPage7.Controls.Add(this.InSameRowradioButton2);
			this.tabPage7.Controls.Add(this.InSameColumnradioButton);
			this.tabPage7.Controls.Add(this.LatitudeColumncomboBox2);
			this.tabPage7.Controls.Add(this.label9);
			this.tabPage7.Controls.Add(this.LongitudeColumncomboBox2);
			this.tabPage7.Controls.Add(this.label10);
			this.tabPage7.Controls.Add(this.label6);
			this.tabPage7.Controls.Add(this.label1);
			this.tabPage7.Controls.Add(this.textBox6);
			this.tabPage7.Controls.Add(this.textBox1);
			this.tabPage7.Controls.Add(this.LatitudeColumncomboBox1);
			this.tabPage7.Controls.Add(this.label4);
			this.tabPage7.Controls.Add(this.LongitudeColumncomboBox1);
			this.tabPage7.Controls.Add(this.label3);
			this.tabPage7.Location = new System.Drawing.Point(4, 94);
			this.tabPage7.Name = "tabPage7";
			this.tabPage7.Padding = new Padding(3);
			this.tabPage7.Size = new System.Drawing.Size(222, 379);
			this.tabPage7.TabIndex = 0;
			this.tabPage7.Text = "经纬度";
			this.tabPage7.UseVisualStyleBackColor = true;
			this.AltcomBox.FormattingEnabled = true;
			this.AltcomBox.Location = new System.Drawing.Point(95, 252);
			this.AltcomBox.Name = "AltcomBox";
			this.AltcomBox.Size = new System.Drawing.Size(94, 20);
			this.AltcomBox.TabIndex = 104;
			this.AltcomBox.Text = "未选定";
			this.label111.AutoSize = true;
			this.label111.Location = new System.Drawing.Point(14, 259);
			this.label111.Name = "label111";
			this.label111.Size = new System.Drawing.Size(77, 12);
			this.label111.TabIndex = 103;
			this.label111.Text = "高程所在列：";
			this.InSameColumnradioButtonAndName.AutoSize = true;
			this.InSameColumnradioButtonAndName.Location = new System.Drawing.Point(16, 119);
			this.InSameColumnradioButtonAndName.Name = "InSameColumnradioButtonAndName";
			this.InSameColumnradioButtonAndName.Size = new System.Drawing.Size(143, 16);
			this.InSameColumnradioButtonAndName.TabIndex = 101;
			this.InSameColumnradioButtonAndName.Text = "线段同列有相同项目名";
			this.InSameColumnradioButtonAndName.UseVisualStyleBackColor = true;
			this.InSameColumnradioButtonAndName.CheckedChanged += new EventHandler(this.InSameColumnradioButtonAndName_CheckedChanged);
			this.comboBox1LonLatarray.FormattingEnabled = true;
			this.comboBox1LonLatarray.Location = new System.Drawing.Point(94, 226);
			this.comboBox1LonLatarray.Name = "comboBox1LonLatarray";
			this.comboBox1LonLatarray.Size = new System.Drawing.Size(94, 20);
			this.comboBox1LonLatarray.TabIndex = 76;
			this.comboBox1LonLatarray.Text = "未选定";
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(14, 232);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(77, 12);
			this.label11.TabIndex = 75;
			this.label11.Text = "坐标串在列：";
			this.radioButton1isinsamexls.AutoSize = true;
			this.radioButton1isinsamexls.Location = new System.Drawing.Point(16, 96);
			this.radioButton1isinsamexls.Name = "radioButton1isinsamexls";
			this.radioButton1isinsamexls.Size = new System.Drawing.Size(179, 16);
			this.radioButton1isinsamexls.TabIndex = 74;
			this.radioButton1isinsamexls.Text = "线段所有坐标全部位于一列中";
			this.radioButton1isinsamexls.UseVisualStyleBackColor = true;
			this.radioButton1isinsamexls.CheckedChanged += new EventHandler(this.radioButton1isinsamexls_CheckedChanged);
			this.InSameRowradioButton2.AutoSize = true;
			this.InSameRowradioButton2.Location = new System.Drawing.Point(16, 75);
			this.InSameRowradioButton2.Name = "InSameRowradioButton2";
			this.InSameRowradioButton2.Size = new System.Drawing.Size(191, 16);
			this.InSameRowradioButton2.TabIndex = 73;
			this.InSameRowradioButton2.Text = "线段起点和终点同行且左右结构";
			this.InSameRowradioButton2.UseVisualStyleBackColor = true;
			this.InSameRowradioButton2.CheckedChanged += new EventHandler(this.InSameRowradioButton2_CheckedChanged);
			this.InSameColumnradioButton.AutoSize = true;
			this.InSameColumnradioButton.Checked = true;
			this.InSameColumnradioButton.Location = new System.Drawing.Point(16, 55);
			this.InSameColumnradioButton.Name = "InSameColumnradioButton";
			this.InSameColumnradioButton.Size = new System.Drawing.Size(191, 16);
			this.InSameColumnradioButton.TabIndex = 72;
			this.InSameColumnradioButton.TabStop = true;
			this.InSameColumnradioButton.Text = "线段起点和终点同列且上下结构";
			this.InSameColumnradioButton.UseVisualStyleBackColor = true;
			this.InSameColumnradioButton.CheckedChanged += new EventHandler(this.InSameColumnradioButton_CheckedChanged);
			this.LatitudeColumncomboBox2.FormattingEnabled = true;
			this.LatitudeColumncomboBox2.Location = new System.Drawing.Point(13, 349);
			this.LatitudeColumncomboBox2.Name = "LatitudeColumncomboBox2";
			this.LatitudeColumncomboBox2.Size = new System.Drawing.Size(175, 20);
			this.LatitudeColumncomboBox2.TabIndex = 71;
			this.LatitudeColumncomboBox2.Text = "未选定";
			this.label9.Location = new System.Drawing.Point(16, 329);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(164, 21);
			this.label9.TabIndex = 70;
			this.label9.Text = "分段线终点纬度所在列：";
			this.LongitudeColumncomboBox2.FormattingEnabled = true;
			this.LongitudeColumncomboBox2.Location = new System.Drawing.Point(15, 303);
			this.LongitudeColumncomboBox2.Name = "LongitudeColumncomboBox2";
			this.LongitudeColumncomboBox2.Size = new System.Drawing.Size(175, 20);
			this.LongitudeColumncomboBox2.TabIndex = 69;
			this.LongitudeColumncomboBox2.Text = "未选定";
			this.label10.Location = new System.Drawing.Point(11, 281);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(164, 21);
			this.label10.TabIndex = 68;
			this.label10.Text = "分段线终点经度所在列：";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(14, 37);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(77, 12);
			this.label6.TabIndex = 67;
			this.label6.Text = "经纬度开始行";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 66;
			this.label1.Text = "表头所在行";
			this.textBox6.Location = new System.Drawing.Point(97, 29);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(94, 21);
			this.textBox6.TabIndex = 65;
			this.textBox6.Text = "2";
			this.textBox1.Location = new System.Drawing.Point(98, 7);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(94, 21);
			this.textBox1.TabIndex = 64;
			this.textBox1.Text = "1";
			this.LatitudeColumncomboBox1.FormattingEnabled = true;
			this.LatitudeColumncomboBox1.Location = new System.Drawing.Point(95, 199);
			this.LatitudeColumncomboBox1.Name = "LatitudeColumncomboBox1";
			this.LatitudeColumncomboBox1.Size = new System.Drawing.Size(94, 20);
			this.LatitudeColumncomboBox1.TabIndex = 63;
			this.LatitudeColumncomboBox1.Text = "未选定";
			this.LatitudeColumncomboBox1.SelectedIndexChanged += new EventHandler(this.LatitudeColumncomboBox1_SelectedIndexChanged);
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(14, 206);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 12);
			this.label4.TabIndex = 62;
			this.label4.Text = "纬度所在列：";
			this.LongitudeColumncomboBox1.FormattingEnabled = true;
			this.LongitudeColumncomboBox1.Location = new System.Drawing.Point(95, 170);
			this.LongitudeColumncomboBox1.Name = "LongitudeColumncomboBox1";
			this.LongitudeColumncomboBox1.Size = new System.Drawing.Size(94, 20);
			this.LongitudeColumncomboBox1.TabIndex = 61;
			this.LongitudeColumncomboBox1.Text = "未选定";
			this.LongitudeColumncomboBox1.SelectedIndexChanged += new EventHandler(this.LongitudeColumncomboBox1_SelectedIndexChanged);
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(14, 177);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 12);
			this.label3.TabIndex = 27;
			this.label3.Text = "经度所在列：";
			this.tabControl2.Anchor = AnchorStyles.Left;
			this.tabControl2.Controls.Add(this.tabPage7);
			this.tabControl2.Controls.Add(this.tabPage8);
			this.tabControl2.Controls.Add(this.tabPage9);
			this.tabControl2.Controls.Add(this.tabPage10);
			this.tabControl2.Controls.Add(this.tabPage13);
			this.tabControl2.Controls.Add(this.tabPage18);
			this.tabControl2.Controls.Add(this.tabPage19);
			this.tabControl2.Controls.Add(this.tabPage20);
			this.tabControl2.Controls.Add(this.tabPage21);
			this.tabControl2.Controls.Add(this.tabPage22);
			this.tabControl2.Controls.Add(this.tabPage23);
			this.tabControl2.Controls.Add(this.tabPage24);
			this.tabControl2.Controls.Add(this.tabPage25);
			this.tabControl2.Location = new System.Drawing.Point(6, 146);
			this.tabControl2.Multiline = true;
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(230, 477);
			this.tabControl2.SizeMode = TabSizeMode.FillToRight;
			this.tabControl2.TabIndex = 83;
			this.tabPage13.Controls.Add(this.isconnectotherline);
			this.tabPage13.Controls.Add(this.targetexcelnamelabel11);
			this.tabPage13.Controls.Add(this.targetexcelnamecomboBox1);
			this.tabPage13.Controls.Add(this.targetexcelname);
			this.tabPage13.Location = new System.Drawing.Point(4, 94);
			this.tabPage13.Name = "tabPage13";
			this.tabPage13.Padding = new Padding(3);
			this.tabPage13.Size = new System.Drawing.Size(222, 379);
			this.tabPage13.TabIndex = 4;
			this.tabPage13.Text = "接线标记";
			this.tabPage13.UseVisualStyleBackColor = true;
			this.isconnectotherline.AutoSize = true;
			this.isconnectotherline.Location = new System.Drawing.Point(99, 78);
			this.isconnectotherline.Name = "isconnectotherline";
			this.isconnectotherline.Size = new System.Drawing.Size(72, 16);
			this.isconnectotherline.TabIndex = 59;
			this.isconnectotherline.Text = "钩选接线";
			this.isconnectotherline.UseVisualStyleBackColor = true;
			this.targetexcelnamelabel11.AutoSize = true;
			this.targetexcelnamelabel11.Location = new System.Drawing.Point(16, 37);
			this.targetexcelnamelabel11.Name = "targetexcelnamelabel11";
			this.targetexcelnamelabel11.Size = new System.Drawing.Size(77, 12);
			this.targetexcelnamelabel11.TabIndex = 57;
			this.targetexcelnamelabel11.Text = "交接标记列：";
			this.targetexcelnamecomboBox1.FormattingEnabled = true;
			this.targetexcelnamecomboBox1.Location = new System.Drawing.Point(99, 34);
			this.targetexcelnamecomboBox1.Name = "targetexcelnamecomboBox1";
			this.targetexcelnamecomboBox1.Size = new System.Drawing.Size(94, 20);
			this.targetexcelnamecomboBox1.TabIndex = 58;
			this.targetexcelnamecomboBox1.Text = "未选定";
			this.targetexcelname.FormattingEnabled = true;
			this.targetexcelname.Location = new System.Drawing.Point(18, 116);
			this.targetexcelname.Name = "targetexcelname";
			this.targetexcelname.Size = new System.Drawing.Size(200, 212);
			this.targetexcelname.TabIndex = 43;
			this.tabPage18.Controls.Add(this.groupBox18);
			this.tabPage18.Controls.Add(this.groupBox17);
			this.tabPage18.Location = new System.Drawing.Point(4, 94);
			this.tabPage18.Margin = new Padding(2);
			this.tabPage18.Name = "tabPage18";
			this.tabPage18.Size = new System.Drawing.Size(222, 379);
			this.tabPage18.TabIndex = 5;
			this.tabPage18.Text = "分级条件";
			this.tabPage18.UseVisualStyleBackColor = true;
			this.groupBox18.Controls.Add(this.label89);
			this.groupBox18.Controls.Add(this.numericUpDown8);
			this.groupBox18.Controls.Add(this.numericUpDown6);
			this.groupBox18.Controls.Add(this.label82);
			this.groupBox18.Controls.Add(this.label81);
			this.groupBox18.Controls.Add(this.label80);
			this.groupBox18.Controls.Add(this.checkBox6);
			this.groupBox18.Location = new System.Drawing.Point(2, 215);
			this.groupBox18.Margin = new Padding(2);
			this.groupBox18.Name = "groupBox18";
			this.groupBox18.Padding = new Padding(2);
			this.groupBox18.Size = new System.Drawing.Size(221, 139);
			this.groupBox18.TabIndex = 1;
			this.groupBox18.TabStop = false;
			this.groupBox18.Text = "根据数值大小按图标大小分级展示:";
			this.label89.Location = new System.Drawing.Point(11, 91);
			this.label89.Margin = new Padding(2, 0, 2, 0);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(203, 37);
			this.label89.TabIndex = 88;
			this.label89.Text = "说明：请在设置非共享式的风格的设置中把图标大小的列设置为数值所在的列";
			this.numericUpDown8.DecimalPlaces = 1;
			this.numericUpDown8.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.numericUpDown8.Location = new System.Drawing.Point(64, 63);
			this.numericUpDown8.Maximum = new decimal(new int[]
			{
				100000,
				0,
				0,
				0
			});
			this.numericUpDown8.Name = "numericUpDown8";
			this.numericUpDown8.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown8.TabIndex = 87;
			this.numericUpDown8.Value = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			this.numericUpDown6.DecimalPlaces = 1;
			this.numericUpDown6.Increment = new decimal(new int[]
			{
				5,
				0,
				0,
				131072
			});
			this.numericUpDown6.Location = new System.Drawing.Point(171, 63);
			this.numericUpDown6.Maximum = new decimal(new int[]
			{
				20,
				0,
				0,
				0
			});
			this.numericUpDown6.Name = "numericUpDown6";
			this.numericUpDown6.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown6.TabIndex = 86;
			this.numericUpDown6.Value = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.label82.AutoSize = true;
			this.label82.Location = new System.Drawing.Point(116, 71);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(65, 12);
			this.label82.TabIndex = 85;
			this.label82.Text = "图标增大：";
			this.label81.AutoSize = true;
			this.label81.Location = new System.Drawing.Point(7, 71);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(65, 12);
			this.label81.TabIndex = 83;
			this.label81.Text = "值每增加：";
			this.label80.AutoSize = true;
			this.label80.Location = new System.Drawing.Point(8, 45);
			this.label80.Name = "label80";
			this.label80.Size = new System.Drawing.Size(125, 12);
			this.label80.TabIndex = 82;
			this.label80.Text = "按照某个值倍数递增：";
			this.checkBox6.AutoSize = true;
			this.checkBox6.Location = new System.Drawing.Point(13, 19);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.Size = new System.Drawing.Size(204, 16);
			this.checkBox6.TabIndex = 81;
			this.checkBox6.Text = "根据数值大小按图标比例分级预警";
			this.checkBox6.UseVisualStyleBackColor = true;
			this.groupBox17.Controls.Add(this.label91);
			this.groupBox17.Controls.Add(this.checkBox5);
			this.groupBox17.Controls.Add(this.Level1numericUpDown9);
			this.groupBox17.Controls.Add(this.label78);
			this.groupBox17.Controls.Add(this.Level2numericUpDown10);
			this.groupBox17.Controls.Add(this.label79);
			this.groupBox17.Controls.Add(this.Level3numericUpDown8);
			this.groupBox17.Controls.Add(this.label77);
			this.groupBox17.Controls.Add(this.label76);
			this.groupBox17.Controls.Add(this.label75);
			this.groupBox17.Controls.Add(this.label74);
			this.groupBox17.Controls.Add(this.Level4numericUpDown6);
			this.groupBox17.Controls.Add(this.label73);
			this.groupBox17.Controls.Add(this.label72);
			this.groupBox17.Location = new System.Drawing.Point(2, 6);
			this.groupBox17.Margin = new Padding(2);
			this.groupBox17.Name = "groupBox17";
			this.groupBox17.Padding = new Padding(2);
			this.groupBox17.Size = new System.Drawing.Size(219, 195);
			this.groupBox17.TabIndex = 0;
			this.groupBox17.TabStop = false;
			this.groupBox17.Text = "四级预警条件:";
			this.label91.Location = new System.Drawing.Point(7, 146);
			this.label91.Margin = new Padding(2, 0, 2, 0);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(203, 47);
			this.label91.TabIndex = 89;
			this.label91.Text = "说明：请在“设置非共享式的风格”的设置中把图标颜色的列设置为数值所在的列";
			this.checkBox5.AutoSize = true;
			this.checkBox5.Location = new System.Drawing.Point(12, 20);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(180, 16);
			this.checkBox5.TabIndex = 80;
			this.checkBox5.Text = "根据数值大小按颜色分级预警";
			this.checkBox5.UseVisualStyleBackColor = true;
			this.Level1numericUpDown9.DecimalPlaces = 2;
			this.Level1numericUpDown9.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.Level1numericUpDown9.Location = new System.Drawing.Point(157, 114);
			this.Level1numericUpDown9.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.Level1numericUpDown9.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.Level1numericUpDown9.Name = "Level1numericUpDown9";
			this.Level1numericUpDown9.Size = new System.Drawing.Size(46, 21);
			this.Level1numericUpDown9.TabIndex = 79;
			this.Level1numericUpDown9.ValueChanged += new EventHandler(this.Level1numericUpDown9_ValueChanged);
			this.label78.AutoSize = true;
			this.label78.Location = new System.Drawing.Point(98, 121);
			this.label78.Margin = new Padding(2, 0, 2, 0);
			this.label78.Name = "label78";
			this.label78.Size = new System.Drawing.Size(65, 12);
			this.label78.TabIndex = 78;
			this.label78.Text = "数值大于：";
			this.Level2numericUpDown10.DecimalPlaces = 2;
			this.Level2numericUpDown10.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.Level2numericUpDown10.Location = new System.Drawing.Point(157, 88);
			this.Level2numericUpDown10.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.Level2numericUpDown10.Name = "Level2numericUpDown10";
			this.Level2numericUpDown10.Size = new System.Drawing.Size(46, 21);
			this.Level2numericUpDown10.TabIndex = 77;
			this.Level2numericUpDown10.Value = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			this.Level2numericUpDown10.VisibleChanged += new EventHandler(this.Level2numericUpDown10_VisibleChanged);
			this.label79.AutoSize = true;
			this.label79.Location = new System.Drawing.Point(100, 96);
			this.label79.Margin = new Padding(2, 0, 2, 0);
			this.label79.Name = "label79";
			this.label79.Size = new System.Drawing.Size(65, 12);
			this.label79.TabIndex = 76;
			this.label79.Text = "数值大于：";
			this.Level3numericUpDown8.DecimalPlaces = 2;
			this.Level3numericUpDown8.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.Level3numericUpDown8.Location = new System.Drawing.Point(157, 62);
			this.Level3numericUpDown8.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.Level3numericUpDown8.Name = "Level3numericUpDown8";
			this.Level3numericUpDown8.Size = new System.Drawing.Size(46, 21);
			this.Level3numericUpDown8.TabIndex = 75;
			this.Level3numericUpDown8.Value = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			this.Level3numericUpDown8.ValueChanged += new EventHandler(this.Level3numericUpDown8_ValueChanged);
			this.label77.AutoSize = true;
			this.label77.Location = new System.Drawing.Point(98, 70);
			this.label77.Margin = new Padding(2, 0, 2, 0);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(65, 12);
			this.label77.TabIndex = 74;
			this.label77.Text = "数值大于：";
			this.label76.AutoSize = true;
			this.label76.Location = new System.Drawing.Point(9, 122);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(89, 12);
			this.label76.TabIndex = 73;
			this.label76.Text = "蓝色一般预警：";
			this.label75.AutoSize = true;
			this.label75.Location = new System.Drawing.Point(10, 96);
			this.label75.Name = "label75";
			this.label75.Size = new System.Drawing.Size(89, 12);
			this.label75.TabIndex = 72;
			this.label75.Text = "橙色较大预警：";
			this.label74.AutoSize = true;
			this.label74.Location = new System.Drawing.Point(9, 70);
			this.label74.Name = "label74";
			this.label74.Size = new System.Drawing.Size(89, 12);
			this.label74.TabIndex = 71;
			this.label74.Text = "黄色重大预警：";
			this.Level4numericUpDown6.DecimalPlaces = 2;
			this.Level4numericUpDown6.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.Level4numericUpDown6.Location = new System.Drawing.Point(157, 38);
			this.Level4numericUpDown6.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.Level4numericUpDown6.Name = "Level4numericUpDown6";
			this.Level4numericUpDown6.Size = new System.Drawing.Size(46, 21);
			this.Level4numericUpDown6.TabIndex = 70;
			this.Level4numericUpDown6.Value = new decimal(new int[]
			{
				20,
				0,
				0,
				0
			});
			this.label73.AutoSize = true;
			this.label73.Location = new System.Drawing.Point(100, 46);
			this.label73.Margin = new Padding(2, 0, 2, 0);
			this.label73.Name = "label73";
			this.label73.Size = new System.Drawing.Size(65, 12);
			this.label73.TabIndex = 69;
			this.label73.Text = "数值大于：";
			this.label72.AutoSize = true;
			this.label72.Location = new System.Drawing.Point(10, 46);
			this.label72.Name = "label72";
			this.label72.Size = new System.Drawing.Size(89, 12);
			this.label72.TabIndex = 68;
			this.label72.Text = "红色特大预警：";
			this.tabPage19.Controls.Add(this.comboBox1kindtag);
			this.tabPage19.Controls.Add(this.label83);
			this.tabPage19.Location = new System.Drawing.Point(4, 94);
			this.tabPage19.Margin = new Padding(2);
			this.tabPage19.Name = "tabPage19";
			this.tabPage19.Padding = new Padding(2);
			this.tabPage19.Size = new System.Drawing.Size(222, 379);
			this.tabPage19.TabIndex = 6;
			this.tabPage19.Text = "分类标识";
			this.tabPage19.UseVisualStyleBackColor = true;
			this.comboBox1kindtag.FormattingEnabled = true;
			this.comboBox1kindtag.Location = new System.Drawing.Point(88, 21);
			this.comboBox1kindtag.Name = "comboBox1kindtag";
			this.comboBox1kindtag.Size = new System.Drawing.Size(94, 20);
			this.comboBox1kindtag.TabIndex = 63;
			this.comboBox1kindtag.Text = "未选定";
			this.label83.AutoSize = true;
			this.label83.Location = new System.Drawing.Point(14, 23);
			this.label83.Name = "label83";
			this.label83.Size = new System.Drawing.Size(77, 12);
			this.label83.TabIndex = 62;
			this.label83.Text = "分类标识列：";
			this.tabPage20.Controls.Add(this.groupBox19);
			this.tabPage20.Location = new System.Drawing.Point(4, 94);
			this.tabPage20.Name = "tabPage20";
			this.tabPage20.Padding = new Padding(3);
			this.tabPage20.Size = new System.Drawing.Size(222, 379);
			this.tabPage20.TabIndex = 7;
			this.tabPage20.Text = "多级颜色展示";
			this.tabPage20.UseVisualStyleBackColor = true;
			this.groupBox19.Controls.Add(this.label100);
			this.groupBox19.Controls.Add(this.button27);
			this.groupBox19.Controls.Add(this.button26);
			this.groupBox19.Controls.Add(this.button25);
			this.groupBox19.Controls.Add(this.button24);
			this.groupBox19.Controls.Add(this.button23);
			this.groupBox19.Controls.Add(this.button22);
			this.groupBox19.Controls.Add(this.button21);
			this.groupBox19.Controls.Add(this.button20);
			this.groupBox19.Controls.Add(this.numericUpDown15);
			this.groupBox19.Controls.Add(this.label96);
			this.groupBox19.Controls.Add(this.numericUpDown14);
			this.groupBox19.Controls.Add(this.label94);
			this.groupBox19.Controls.Add(this.numericUpDown13);
			this.groupBox19.Controls.Add(this.label92);
			this.groupBox19.Controls.Add(this.checkBox7);
			this.groupBox19.Controls.Add(this.numericUpDown9);
			this.groupBox19.Controls.Add(this.label84);
			this.groupBox19.Controls.Add(this.numericUpDown10);
			this.groupBox19.Controls.Add(this.label85);
			this.groupBox19.Controls.Add(this.numericUpDown11);
			this.groupBox19.Controls.Add(this.label86);
			this.groupBox19.Controls.Add(this.numericUpDown12);
			this.groupBox19.Controls.Add(this.label90);
			this.groupBox19.Location = new System.Drawing.Point(2, 5);
			this.groupBox19.Margin = new Padding(2);
			this.groupBox19.Name = "groupBox19";
			this.groupBox19.Padding = new Padding(2);
			this.groupBox19.Size = new System.Drawing.Size(219, 340);
			this.groupBox19.TabIndex = 1;
			this.groupBox19.TabStop = false;
			this.groupBox19.Text = "多级分级条件:";
			this.label100.Location = new System.Drawing.Point(85, 278);
			this.label100.Margin = new Padding(2, 0, 2, 0);
			this.label100.Name = "label100";
			this.label100.Size = new System.Drawing.Size(120, 63);
			this.label100.TabIndex = 98;
			this.label100.Text = "说明：请在“设置非共享式的风格”的设置中把图标颜色的列设置为数值所在的列";
			this.button27.BackColor = Color.Snow;
			this.button27.Location = new System.Drawing.Point(14, 286);
			this.button27.Name = "button27";
			this.button27.Size = new System.Drawing.Size(48, 23);
			this.button27.TabIndex = 97;
			this.button27.Text = "默认";
			this.button27.UseVisualStyleBackColor = false;
			this.button27.Click += new EventHandler(this.button27_Click);
			this.button26.BackColor = Color.DeepPink;
			this.button26.Location = new System.Drawing.Point(14, 241);
			this.button26.Name = "button26";
			this.button26.Size = new System.Drawing.Size(48, 23);
			this.button26.TabIndex = 96;
			this.button26.Text = "单击";
			this.button26.UseVisualStyleBackColor = false;
			this.button26.Click += new EventHandler(this.button26_Click);
			this.button25.BackColor = Color.Lime;
			this.button25.Location = new System.Drawing.Point(14, 206);
			this.button25.Name = "button25";
			this.button25.Size = new System.Drawing.Size(48, 23);
			this.button25.TabIndex = 95;
			this.button25.Text = "单击";
			this.button25.UseVisualStyleBackColor = false;
			this.button25.Click += new EventHandler(this.button25_Click);
			this.button24.BackColor = Color.Green;
			this.button24.Location = new System.Drawing.Point(14, 177);
			this.button24.Name = "button24";
			this.button24.Size = new System.Drawing.Size(48, 23);
			this.button24.TabIndex = 94;
			this.button24.Text = "单击";
			this.button24.UseVisualStyleBackColor = false;
			this.button24.Click += new EventHandler(this.button24_Click);
			this.button23.BackColor = Color.Blue;
			this.button23.Location = new System.Drawing.Point(14, 146);
			this.button23.Name = "button23";
			this.button23.Size = new System.Drawing.Size(48, 23);
			this.button23.TabIndex = 93;
			this.button23.Text = "单击";
			this.button23.UseVisualStyleBackColor = false;
			this.button23.Click += new EventHandler(this.button23_Click);
			this.button22.BackColor = Color.Orange;
			this.button22.Location = new System.Drawing.Point(14, 111);
			this.button22.Name = "button22";
			this.button22.Size = new System.Drawing.Size(48, 23);
			this.button22.TabIndex = 92;
			this.button22.Text = "单击";
			this.button22.UseVisualStyleBackColor = false;
			this.button22.Click += new EventHandler(this.button22_Click);
			this.button21.BackColor = Color.Yellow;
			this.button21.Location = new System.Drawing.Point(14, 79);
			this.button21.Name = "button21";
			this.button21.Size = new System.Drawing.Size(48, 23);
			this.button21.TabIndex = 91;
			this.button21.Text = "单击";
			this.button21.UseVisualStyleBackColor = false;
			this.button21.Click += new EventHandler(this.button21_Click);
			this.button20.BackColor = Color.Red;
			this.button20.Location = new System.Drawing.Point(14, 50);
			this.button20.Name = "button20";
			this.button20.Size = new System.Drawing.Size(48, 23);
			this.button20.TabIndex = 90;
			this.button20.Text = "单击";
			this.button20.UseVisualStyleBackColor = false;
			this.button20.Click += new EventHandler(this.button20_Click_1);
			this.numericUpDown15.DecimalPlaces = 2;
			this.numericUpDown15.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown15.Location = new System.Drawing.Point(145, 242);
			this.numericUpDown15.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown15.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.numericUpDown15.Name = "numericUpDown15";
			this.numericUpDown15.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown15.TabIndex = 89;
			this.label96.AutoSize = true;
			this.label96.Location = new System.Drawing.Point(84, 246);
			this.label96.Margin = new Padding(2, 0, 2, 0);
			this.label96.Name = "label96";
			this.label96.Size = new System.Drawing.Size(65, 12);
			this.label96.TabIndex = 88;
			this.label96.Text = "数值大于：";
			this.numericUpDown14.DecimalPlaces = 2;
			this.numericUpDown14.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown14.Location = new System.Drawing.Point(146, 210);
			this.numericUpDown14.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown14.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.numericUpDown14.Name = "numericUpDown14";
			this.numericUpDown14.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown14.TabIndex = 86;
			this.label94.AutoSize = true;
			this.label94.Location = new System.Drawing.Point(85, 212);
			this.label94.Margin = new Padding(2, 0, 2, 0);
			this.label94.Name = "label94";
			this.label94.Size = new System.Drawing.Size(65, 12);
			this.label94.TabIndex = 85;
			this.label94.Text = "数值大于：";
			this.numericUpDown13.DecimalPlaces = 2;
			this.numericUpDown13.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown13.Location = new System.Drawing.Point(145, 178);
			this.numericUpDown13.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown13.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.numericUpDown13.Name = "numericUpDown13";
			this.numericUpDown13.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown13.TabIndex = 83;
			this.label92.AutoSize = true;
			this.label92.Location = new System.Drawing.Point(84, 182);
			this.label92.Margin = new Padding(2, 0, 2, 0);
			this.label92.Name = "label92";
			this.label92.Size = new System.Drawing.Size(65, 12);
			this.label92.TabIndex = 82;
			this.label92.Text = "数值大于：";
			this.checkBox7.AutoSize = true;
			this.checkBox7.Location = new System.Drawing.Point(14, 27);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.Size = new System.Drawing.Size(180, 16);
			this.checkBox7.TabIndex = 80;
			this.checkBox7.Text = "根据数值大小按颜色分级预警";
			this.checkBox7.UseVisualStyleBackColor = true;
			this.numericUpDown9.DecimalPlaces = 2;
			this.numericUpDown9.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown9.Location = new System.Drawing.Point(145, 148);
			this.numericUpDown9.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown9.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.numericUpDown9.Name = "numericUpDown9";
			this.numericUpDown9.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown9.TabIndex = 79;
			this.label84.AutoSize = true;
			this.label84.Location = new System.Drawing.Point(84, 151);
			this.label84.Margin = new Padding(2, 0, 2, 0);
			this.label84.Name = "label84";
			this.label84.Size = new System.Drawing.Size(65, 12);
			this.label84.TabIndex = 78;
			this.label84.Text = "数值大于：";
			this.numericUpDown10.DecimalPlaces = 2;
			this.numericUpDown10.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown10.Location = new System.Drawing.Point(145, 118);
			this.numericUpDown10.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown10.Name = "numericUpDown10";
			this.numericUpDown10.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown10.TabIndex = 77;
			this.numericUpDown10.Value = new decimal(new int[]
			{
				5,
				0,
				0,
				0
			});
			this.label85.AutoSize = true;
			this.label85.Location = new System.Drawing.Point(85, 118);
			this.label85.Margin = new Padding(2, 0, 2, 0);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(65, 12);
			this.label85.TabIndex = 76;
			this.label85.Text = "数值大于：";
			this.numericUpDown11.DecimalPlaces = 2;
			this.numericUpDown11.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown11.Location = new System.Drawing.Point(145, 86);
			this.numericUpDown11.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown11.Name = "numericUpDown11";
			this.numericUpDown11.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown11.TabIndex = 75;
			this.numericUpDown11.Value = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			this.label86.AutoSize = true;
			this.label86.Location = new System.Drawing.Point(84, 90);
			this.label86.Margin = new Padding(2, 0, 2, 0);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(65, 12);
			this.label86.TabIndex = 74;
			this.label86.Text = "数值大于：";
			this.numericUpDown12.DecimalPlaces = 2;
			this.numericUpDown12.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				131072
			});
			this.numericUpDown12.Location = new System.Drawing.Point(145, 54);
			this.numericUpDown12.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDown12.Name = "numericUpDown12";
			this.numericUpDown12.Size = new System.Drawing.Size(46, 21);
			this.numericUpDown12.TabIndex = 70;
			this.numericUpDown12.Value = new decimal(new int[]
			{
				20,
				0,
				0,
				0
			});
			this.label90.AutoSize = true;
			this.label90.Location = new System.Drawing.Point(85, 57);
			this.label90.Margin = new Padding(2, 0, 2, 0);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(65, 12);
			this.label90.TabIndex = 69;
			this.label90.Text = "数值大于：";
			this.tabPage21.Controls.Add(this.button29);
			this.tabPage21.Controls.Add(this.comboBox1);
			this.tabPage21.Controls.Add(this.label95);
			this.tabPage21.Controls.Add(this.comboBox1name);
			this.tabPage21.Controls.Add(this.label93);
			this.tabPage21.Controls.Add(this.checkedListBox1database);
			this.tabPage21.Controls.Add(this.label88);
			this.tabPage21.Controls.Add(this.label87);
			this.tabPage21.Controls.Add(this.comboBox1database);
			this.tabPage21.Controls.Add(this.button28);
			this.tabPage21.Location = new System.Drawing.Point(4, 94);
			this.tabPage21.Margin = new Padding(2);
			this.tabPage21.Name = "tabPage21";
			this.tabPage21.Padding = new Padding(2);
			this.tabPage21.Size = new System.Drawing.Size(222, 379);
			this.tabPage21.TabIndex = 8;
			this.tabPage21.Text = "excel与数据库匹配";
			this.tabPage21.UseVisualStyleBackColor = true;
			this.tabPage21.Click += new EventHandler(this.tabPage21_Click);
			this.button29.Location = new System.Drawing.Point(14, 251);
			this.button29.Margin = new Padding(2);
			this.button29.Name = "button29";
			this.button29.Size = new System.Drawing.Size(192, 29);
			this.button29.TabIndex = 72;
			this.button29.Text = "从数据库中抓取并与表格组合成新表";
			this.button29.UseVisualStyleBackColor = true;
			this.button29.Click += new EventHandler(this.button29_Click);
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(88, 226);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(94, 20);
			this.comboBox1.TabIndex = 71;
			this.comboBox1.Text = "未选定";
			this.label95.AutoSize = true;
			this.label95.Location = new System.Drawing.Point(7, 201);
			this.label95.Name = "label95";
			this.label95.Size = new System.Drawing.Size(113, 12);
			this.label95.TabIndex = 70;
			this.label95.Text = "表格关键字所在列：";
			this.comboBox1name.FormattingEnabled = true;
			this.comboBox1name.Location = new System.Drawing.Point(88, 166);
			this.comboBox1name.Name = "comboBox1name";
			this.comboBox1name.Size = new System.Drawing.Size(94, 20);
			this.comboBox1name.TabIndex = 69;
			this.comboBox1name.Text = "未选定";
			this.label93.AutoSize = true;
			this.label93.Location = new System.Drawing.Point(7, 166);
			this.label93.Name = "label93";
			this.label93.Size = new System.Drawing.Size(77, 12);
			this.label93.TabIndex = 68;
			this.label93.Text = "库名所在列：";
			this.checkedListBox1database.FormattingEnabled = true;
			this.checkedListBox1database.Location = new System.Drawing.Point(14, 78);
			this.checkedListBox1database.Margin = new Padding(2);
			this.checkedListBox1database.Name = "checkedListBox1database";
			this.checkedListBox1database.Size = new System.Drawing.Size(168, 68);
			this.checkedListBox1database.TabIndex = 60;
			this.label88.Location = new System.Drawing.Point(12, 55);
			this.label88.Margin = new Padding(2, 0, 2, 0);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(47, 18);
			this.label88.TabIndex = 59;
			this.label88.Text = "字段名:";
			this.label87.Location = new System.Drawing.Point(97, 22);
			this.label87.Margin = new Padding(2, 0, 2, 0);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(47, 18);
			this.label87.TabIndex = 58;
			this.label87.Text = "数据表:";
			this.comboBox1database.FormattingEnabled = true;
			this.comboBox1database.Location = new System.Drawing.Point(149, 20);
			this.comboBox1database.Name = "comboBox1database";
			this.comboBox1database.Size = new System.Drawing.Size(71, 20);
			this.comboBox1database.TabIndex = 57;
			this.comboBox1database.Text = "未选定";
			this.comboBox1database.SelectedIndexChanged += new EventHandler(this.comboBox1database_SelectedIndexChanged);
			this.button28.Location = new System.Drawing.Point(14, 15);
			this.button28.Name = "button28";
			this.button28.Size = new System.Drawing.Size(70, 26);
			this.button28.TabIndex = 15;
			this.button28.Text = "选择数据库";
			this.button28.UseVisualStyleBackColor = true;
			this.button28.Click += new EventHandler(this.button28_Click);
			this.tabPage22.Controls.Add(this.label99);
			this.tabPage22.Controls.Add(this.textBox3SQL);
			this.tabPage22.Controls.Add(this.button31);
			this.tabPage22.Controls.Add(this.checkedListBox1);
			this.tabPage22.Controls.Add(this.label97);
			this.tabPage22.Controls.Add(this.label98);
			this.tabPage22.Controls.Add(this.comboBox3);
			this.tabPage22.Controls.Add(this.button30);
			this.tabPage22.Location = new System.Drawing.Point(4, 94);
			this.tabPage22.Margin = new Padding(2);
			this.tabPage22.Name = "tabPage22";
			this.tabPage22.Padding = new Padding(2);
			this.tabPage22.Size = new System.Drawing.Size(222, 379);
			this.tabPage22.TabIndex = 9;
			this.tabPage22.Text = "数据库提取";
			this.tabPage22.UseVisualStyleBackColor = true;
			this.label99.Location = new System.Drawing.Point(13, 158);
			this.label99.Margin = new Padding(2, 0, 2, 0);
			this.label99.Name = "label99";
			this.label99.Size = new System.Drawing.Size(75, 18);
			this.label99.TabIndex = 77;
			this.label99.Text = "SQL语句：";
			this.textBox3SQL.Location = new System.Drawing.Point(8, 178);
			this.textBox3SQL.Margin = new Padding(2);
			this.textBox3SQL.Multiline = true;
			this.textBox3SQL.Name = "textBox3SQL";
			this.textBox3SQL.Size = new System.Drawing.Size(206, 98);
			this.textBox3SQL.TabIndex = 76;
			this.textBox3SQL.Text = "select * from 经纬度数据";
			this.button31.Location = new System.Drawing.Point(22, 294);
			this.button31.Margin = new Padding(2);
			this.button31.Name = "button31";
			this.button31.Size = new System.Drawing.Size(167, 30);
			this.button31.TabIndex = 75;
			this.button31.Text = "执行SQL提取数据到界面表格";
			this.button31.UseVisualStyleBackColor = true;
			this.button31.Click += new EventHandler(this.button31_Click);
			this.checkedListBox1.FormattingEnabled = true;
			this.checkedListBox1.Location = new System.Drawing.Point(8, 76);
			this.checkedListBox1.Margin = new Padding(2);
			this.checkedListBox1.Name = "checkedListBox1";
			this.checkedListBox1.Size = new System.Drawing.Size(206, 68);
			this.checkedListBox1.TabIndex = 74;
			this.label97.Location = new System.Drawing.Point(5, 54);
			this.label97.Margin = new Padding(2, 0, 2, 0);
			this.label97.Name = "label97";
			this.label97.Size = new System.Drawing.Size(47, 18);
			this.label97.TabIndex = 73;
			this.label97.Text = "字段名:";
			this.label98.Location = new System.Drawing.Point(90, 21);
			this.label98.Margin = new Padding(2, 0, 2, 0);
			this.label98.Name = "label98";
			this.label98.Size = new System.Drawing.Size(47, 18);
			this.label98.TabIndex = 72;
			this.label98.Text = "数据表:";
			this.comboBox3.FormattingEnabled = true;
			this.comboBox3.Location = new System.Drawing.Point(142, 18);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(71, 20);
			this.comboBox3.TabIndex = 71;
			this.comboBox3.Text = "未选定";
			this.comboBox3.SelectedIndexChanged += new EventHandler(this.comboBox3_SelectedIndexChanged);
			this.button30.Location = new System.Drawing.Point(8, 14);
			this.button30.Name = "button30";
			this.button30.Size = new System.Drawing.Size(70, 26);
			this.button30.TabIndex = 70;
			this.button30.Text = "选择数据库";
			this.button30.UseVisualStyleBackColor = true;
			this.button30.Click += new EventHandler(this.button30_Click);
			this.tabPage23.Controls.Add(this.button32);
			this.tabPage23.Controls.Add(this.button33);
			this.tabPage23.Controls.Add(this.checkedListBoxTable);
			this.tabPage23.Controls.Add(this.label101);
			this.tabPage23.Location = new System.Drawing.Point(4, 94);
			this.tabPage23.Margin = new Padding(2);
			this.tabPage23.Name = "tabPage23";
			this.tabPage23.Padding = new Padding(2);
			this.tabPage23.Size = new System.Drawing.Size(222, 379);
			this.tabPage23.TabIndex = 10;
			this.tabPage23.Text = "气泡表格";
			this.tabPage23.UseVisualStyleBackColor = true;
			this.button32.Location = new System.Drawing.Point(142, 198);
			this.button32.Name = "button32";
			this.button32.Size = new System.Drawing.Size(63, 26);
			this.button32.TabIndex = 49;
			this.button32.Text = "反选";
			this.button32.UseVisualStyleBackColor = true;
			this.button32.Click += new EventHandler(this.button32_Click);
			this.button33.Location = new System.Drawing.Point(3, 198);
			this.button33.Name = "button33";
			this.button33.Size = new System.Drawing.Size(63, 26);
			this.button33.TabIndex = 48;
			this.button33.Text = "全选";
			this.button33.UseVisualStyleBackColor = true;
			this.button33.Click += new EventHandler(this.button33_Click);
			this.checkedListBoxTable.FormattingEnabled = true;
			this.checkedListBoxTable.Location = new System.Drawing.Point(3, 33);
			this.checkedListBoxTable.Name = "checkedListBoxTable";
			this.checkedListBoxTable.Size = new System.Drawing.Size(204, 148);
			this.checkedListBoxTable.TabIndex = 46;
			this.label101.AutoSize = true;
			this.label101.Location = new System.Drawing.Point(5, 10);
			this.label101.Name = "label101";
			this.label101.Size = new System.Drawing.Size(89, 12);
			this.label101.TabIndex = 47;
			this.label101.Text = "地标内的表格：";
			this.tabPage24.Controls.Add(this.label105);
			this.tabPage24.Controls.Add(this.comboBoxPairStyletag);
			this.tabPage24.Controls.Add(this.label104);
			this.tabPage24.Controls.Add(this.label103);
			this.tabPage24.Controls.Add(this.label102);
			this.tabPage24.Controls.Add(this.comboBoxNormalStyrl);
			this.tabPage24.Controls.Add(this.comboBoxHightligtStyle);
			this.tabPage24.Controls.Add(this.comboBoxPairStyle);
			this.tabPage24.Controls.Add(this.checkBoxXmlStyle);
			this.tabPage24.Location = new System.Drawing.Point(4, 94);
			this.tabPage24.Margin = new Padding(2);
			this.tabPage24.Name = "tabPage24";
			this.tabPage24.Padding = new Padding(2);
			this.tabPage24.Size = new System.Drawing.Size(222, 379);
			this.tabPage24.TabIndex = 11;
			this.tabPage24.Text = "图标风格列";
			this.tabPage24.UseVisualStyleBackColor = true;
			this.label105.AutoSize = true;
			this.label105.Location = new System.Drawing.Point(7, 48);
			this.label105.Margin = new Padding(2, 0, 2, 0);
			this.label105.Name = "label105";
			this.label105.Size = new System.Drawing.Size(71, 12);
			this.label105.TabIndex = 65;
			this.label105.Text = "组合风格id:";
			this.comboBoxPairStyletag.FormattingEnabled = true;
			this.comboBoxPairStyletag.Location = new System.Drawing.Point(88, 49);
			this.comboBoxPairStyletag.Name = "comboBoxPairStyletag";
			this.comboBoxPairStyletag.Size = new System.Drawing.Size(94, 20);
			this.comboBoxPairStyletag.TabIndex = 63;
			this.comboBoxPairStyletag.Text = "未选定";
			this.label104.AutoSize = true;
			this.label104.Location = new System.Drawing.Point(19, 187);
			this.label104.Margin = new Padding(2, 0, 2, 0);
			this.label104.Name = "label104";
			this.label104.Size = new System.Drawing.Size(59, 12);
			this.label104.TabIndex = 62;
			this.label104.Text = "高亮图标:";
			this.label103.AutoSize = true;
			this.label103.Location = new System.Drawing.Point(19, 146);
			this.label103.Margin = new Padding(2, 0, 2, 0);
			this.label103.Name = "label103";
			this.label103.Size = new System.Drawing.Size(59, 12);
			this.label103.TabIndex = 61;
			this.label103.Text = "正常图标:";
			this.label102.AutoSize = true;
			this.label102.Location = new System.Drawing.Point(19, 94);
			this.label102.Margin = new Padding(2, 0, 2, 0);
			this.label102.Name = "label102";
			this.label102.Size = new System.Drawing.Size(59, 12);
			this.label102.TabIndex = 60;
			this.label102.Text = "组合风格:";
			this.comboBoxNormalStyrl.FormattingEnabled = true;
			this.comboBoxNormalStyrl.Location = new System.Drawing.Point(88, 143);
			this.comboBoxNormalStyrl.Name = "comboBoxNormalStyrl";
			this.comboBoxNormalStyrl.Size = new System.Drawing.Size(94, 20);
			this.comboBoxNormalStyrl.TabIndex = 59;
			this.comboBoxNormalStyrl.Text = "未选定";
			this.comboBoxHightligtStyle.FormattingEnabled = true;
			this.comboBoxHightligtStyle.Location = new System.Drawing.Point(88, 181);
			this.comboBoxHightligtStyle.Name = "comboBoxHightligtStyle";
			this.comboBoxHightligtStyle.Size = new System.Drawing.Size(94, 20);
			this.comboBoxHightligtStyle.TabIndex = 58;
			this.comboBoxHightligtStyle.Text = "未选定";
			this.comboBoxPairStyle.FormattingEnabled = true;
			this.comboBoxPairStyle.Location = new System.Drawing.Point(88, 94);
			this.comboBoxPairStyle.Name = "comboBoxPairStyle";
			this.comboBoxPairStyle.Size = new System.Drawing.Size(94, 20);
			this.comboBoxPairStyle.TabIndex = 57;
			this.comboBoxPairStyle.Text = "未选定";
			this.checkBoxXmlStyle.Location = new System.Drawing.Point(33, 15);
			this.checkBoxXmlStyle.Margin = new Padding(2);
			this.checkBoxXmlStyle.Name = "checkBoxXmlStyle";
			this.checkBoxXmlStyle.Size = new System.Drawing.Size(148, 19);
			this.checkBoxXmlStyle.TabIndex = 0;
			this.checkBoxXmlStyle.Text = "图标风格xml描述";
			this.checkBoxXmlStyle.UseVisualStyleBackColor = true;
			this.tabPage25.Controls.Add(this.button36);
			this.tabPage25.Controls.Add(this.label110);
			this.tabPage25.Controls.Add(this.line3HeightnumericUpDown18);
			this.tabPage25.Controls.Add(this.line2HeightnumericUpDown17);
			this.tabPage25.Controls.Add(this.label109);
			this.tabPage25.Controls.Add(this.line1HeightnumericUpDown16);
			this.tabPage25.Controls.Add(this.label108);
			this.tabPage25.Controls.Add(this.label107);
			this.tabPage25.Controls.Add(this.thirdline);
			this.tabPage25.Controls.Add(this.secondline);
			this.tabPage25.Controls.Add(this.firstline);
			this.tabPage25.Controls.Add(this.textBox3);
			this.tabPage25.Controls.Add(this.button35);
			this.tabPage25.Location = new System.Drawing.Point(4, 94);
			this.tabPage25.Name = "tabPage25";
			this.tabPage25.Padding = new Padding(3);
			this.tabPage25.Size = new System.Drawing.Size(222, 379);
			this.tabPage25.TabIndex = 12;
			this.tabPage25.Text = "生成三相线";
			this.tabPage25.UseVisualStyleBackColor = true;
			this.button36.Location = new System.Drawing.Point(56, 234);
			this.button36.Name = "button36";
			this.button36.Size = new System.Drawing.Size(92, 39);
			this.button36.TabIndex = 103;
			this.button36.Text = "一键生成点、线和杆塔文件";
			this.button36.UseVisualStyleBackColor = true;
			this.button36.Click += new EventHandler(this.button36_Click);
			this.label110.AutoSize = true;
			this.label110.Location = new System.Drawing.Point(38, 189);
			this.label110.Name = "label110";
			this.label110.Size = new System.Drawing.Size(59, 12);
			this.label110.TabIndex = 114;
			this.label110.Text = "线3高度：";
			this.line3HeightnumericUpDown18.Location = new System.Drawing.Point(97, 187);
			this.line3HeightnumericUpDown18.Maximum = new decimal(new int[]
			{
				800000,
				0,
				0,
				0
			});
			this.line3HeightnumericUpDown18.Name = "line3HeightnumericUpDown18";
			this.line3HeightnumericUpDown18.Size = new System.Drawing.Size(90, 21);
			this.line3HeightnumericUpDown18.TabIndex = 113;
			this.line3HeightnumericUpDown18.Value = new decimal(new int[]
			{
				50,
				0,
				0,
				0
			});
			this.line2HeightnumericUpDown17.Location = new System.Drawing.Point(97, 154);
			this.line2HeightnumericUpDown17.Maximum = new decimal(new int[]
			{
				800000,
				0,
				0,
				0
			});
			this.line2HeightnumericUpDown17.Name = "line2HeightnumericUpDown17";
			this.line2HeightnumericUpDown17.Size = new System.Drawing.Size(90, 21);
			this.line2HeightnumericUpDown17.TabIndex = 112;
			this.line2HeightnumericUpDown17.Value = new decimal(new int[]
			{
				35,
				0,
				0,
				0
			});
			this.label109.AutoSize = true;
			this.label109.Location = new System.Drawing.Point(38, 157);
			this.label109.Name = "label109";
			this.label109.Size = new System.Drawing.Size(59, 12);
			this.label109.TabIndex = 111;
			this.label109.Text = "线2高度：";
			this.line1HeightnumericUpDown16.Location = new System.Drawing.Point(97, 121);
			this.line1HeightnumericUpDown16.Maximum = new decimal(new int[]
			{
				800000,
				0,
				0,
				0
			});
			this.line1HeightnumericUpDown16.Name = "line1HeightnumericUpDown16";
			this.line1HeightnumericUpDown16.Size = new System.Drawing.Size(90, 21);
			this.line1HeightnumericUpDown16.TabIndex = 110;
			this.line1HeightnumericUpDown16.Value = new decimal(new int[]
			{
				25,
				0,
				0,
				0
			});
			this.label108.AutoSize = true;
			this.label108.Location = new System.Drawing.Point(38, 122);
			this.label108.Name = "label108";
			this.label108.Size = new System.Drawing.Size(59, 12);
			this.label108.TabIndex = 109;
			this.label108.Text = "线1高度：";
			this.label107.AutoSize = true;
			this.label107.Location = new System.Drawing.Point(12, 74);
			this.label107.Name = "label107";
			this.label107.Size = new System.Drawing.Size(47, 12);
			this.label107.TabIndex = 108;
			this.label107.Text = "线间距:";
			this.thirdline.BackColor = Color.Yellow;
			this.thirdline.Location = new System.Drawing.Point(173, 24);
			this.thirdline.Name = "thirdline";
			this.thirdline.Size = new System.Drawing.Size(48, 23);
			this.thirdline.TabIndex = 107;
			this.thirdline.Text = "单击";
			this.thirdline.UseVisualStyleBackColor = false;
			this.thirdline.Click += new EventHandler(this.thirdline_Click);
			this.secondline.BackColor = Color.Lime;
			this.secondline.Location = new System.Drawing.Point(119, 24);
			this.secondline.Name = "secondline";
			this.secondline.Size = new System.Drawing.Size(48, 23);
			this.secondline.TabIndex = 106;
			this.secondline.Text = "单击";
			this.secondline.UseVisualStyleBackColor = false;
			this.secondline.Click += new EventHandler(this.secondline_Click);
			this.firstline.BackColor = Color.Red;
			this.firstline.Location = new System.Drawing.Point(65, 24);
			this.firstline.Name = "firstline";
			this.firstline.Size = new System.Drawing.Size(48, 23);
			this.firstline.TabIndex = 105;
			this.firstline.Text = "单击";
			this.firstline.UseVisualStyleBackColor = false;
			this.firstline.Click += new EventHandler(this.firstline_Click);
			this.textBox3.Location = new System.Drawing.Point(75, 65);
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(121, 36);
			this.textBox3.TabIndex = 104;
			this.textBox3.Text = "0.0000333144143721562925090295041981";
			this.button35.Location = new System.Drawing.Point(6, 14);
			this.button35.Name = "button35";
			this.button35.Size = new System.Drawing.Size(53, 39);
			this.button35.TabIndex = 103;
			this.button35.Text = "生成三相线";
			this.button35.UseVisualStyleBackColor = true;
			this.button35.Click += new EventHandler(this.button35_Click);
			this.CreatModelButton.Location = new System.Drawing.Point(1101, 52);
			this.CreatModelButton.Name = "CreatModelButton";
			this.CreatModelButton.Size = new System.Drawing.Size(67, 30);
			this.CreatModelButton.TabIndex = 84;
			this.CreatModelButton.Text = "生成3D\r\n";
			this.CreatModelButton.UseVisualStyleBackColor = true;
			this.CreatModelButton.Click += new EventHandler(this.CreatModelButton_Click);
			this.groupBox15.Anchor = AnchorStyles.None;
			this.groupBox15.Controls.Add(this.tabControl1);
			this.groupBox15.Location = new System.Drawing.Point(6, 9);
			this.groupBox15.Name = "groupBox15";
			this.groupBox15.Size = new System.Drawing.Size(579, 180);
			this.groupBox15.TabIndex = 85;
			this.groupBox15.TabStop = false;
			this.groupBox15.Text = "设置共享式的风格模式，所有的地标使用相同的样式风格";
			this.groupBox16.Controls.Add(this.NormaltabControl1);
			this.groupBox16.Location = new System.Drawing.Point(22, 6);
			this.groupBox16.Name = "groupBox16";
			this.groupBox16.Size = new System.Drawing.Size(538, 177);
			this.groupBox16.TabIndex = 86;
			this.groupBox16.TabStop = false;
			this.groupBox16.Text = "设置非共享式的风格，即每个地标的风格都在表格中注明其属性";
			this.HighlightModeCheckedBox.AutoSize = true;
			this.HighlightModeCheckedBox.Checked = true;
			this.HighlightModeCheckedBox.CheckState = CheckState.Checked;
			this.HighlightModeCheckedBox.Location = new System.Drawing.Point(677, 371);
			this.HighlightModeCheckedBox.Name = "HighlightModeCheckedBox";
			this.HighlightModeCheckedBox.Size = new System.Drawing.Size(72, 16);
			this.HighlightModeCheckedBox.TabIndex = 87;
			this.HighlightModeCheckedBox.Text = "高亮模式";
			this.HighlightModeCheckedBox.UseVisualStyleBackColor = true;
			this.HighlightModeCheckedBox.CheckedChanged += new EventHandler(this.HighlightModeCheckedBox_CheckedChanged);
			this.ShareModelcheckBox1.AutoSize = true;
			this.ShareModelcheckBox1.Checked = true;
			this.ShareModelcheckBox1.CheckState = CheckState.Checked;
			this.ShareModelcheckBox1.Location = new System.Drawing.Point(774, 371);
			this.ShareModelcheckBox1.Name = "ShareModelcheckBox1";
			this.ShareModelcheckBox1.Size = new System.Drawing.Size(72, 16);
			this.ShareModelcheckBox1.TabIndex = 88;
			this.ShareModelcheckBox1.Text = "单一模型\r\n";
			this.ShareModelcheckBox1.UseVisualStyleBackColor = true;
			this.ShareModelcheckBox1.CheckedChanged += new EventHandler(this.ShareModelcheckBox1_CheckedChanged);
			this.button1.Anchor = AnchorStyles.None;
			this.button1.Location = new System.Drawing.Point(961, 345);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(44, 35);
			this.button1.TabIndex = 89;
			this.button1.Text = "注册";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click_1);
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(12, 41);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(108, 16);
			this.checkBox1.TabIndex = 46;
			this.checkBox1.Text = "去除地标内广告";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged_1);
			this.button16.Location = new System.Drawing.Point(1110, 432);
			this.button16.Name = "button16";
			this.button16.Size = new System.Drawing.Size(44, 35);
			this.button16.TabIndex = 90;
			this.button16.Text = "批量转换";
			this.button16.UseVisualStyleBackColor = true;
			this.button16.Click += new EventHandler(this.button16_Click);
			this.button17.Anchor = AnchorStyles.None;
			this.button17.Location = new System.Drawing.Point(961, 268);
			this.button17.Name = "button17";
			this.button17.Size = new System.Drawing.Size(44, 35);
			this.button17.TabIndex = 91;
			this.button17.Text = "打开模板";
			this.button17.UseVisualStyleBackColor = true;
			this.button17.Click += new EventHandler(this.button17_Click);
			this.checkBox2.Anchor = AnchorStyles.None;
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(-137, 92);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(60, 16);
			this.checkBox2.TabIndex = 92;
			this.checkBox2.Text = "导出点";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox3.Anchor = AnchorStyles.None;
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(252, 21);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(72, 16);
			this.checkBox3.TabIndex = 93;
			this.checkBox3.Text = "导出线条";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.checkBox4.AutoSize = true;
			this.checkBox4.Location = new System.Drawing.Point(148, 21);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Size = new System.Drawing.Size(72, 16);
			this.checkBox4.TabIndex = 94;
			this.checkBox4.Text = "导出线段";
			this.checkBox4.UseVisualStyleBackColor = true;
			this.button18.Location = new System.Drawing.Point(1101, 316);
			this.button18.Name = "button18";
			this.button18.Size = new System.Drawing.Size(67, 30);
			this.button18.TabIndex = 95;
			this.button18.Text = "生成面";
			this.button18.UseVisualStyleBackColor = true;
			this.button18.Click += new EventHandler(this.button18_Click);
			this.button19.Location = new System.Drawing.Point(1101, 238);
			this.button19.Name = "button19";
			this.button19.Size = new System.Drawing.Size(67, 30);
			this.button19.TabIndex = 97;
			this.button19.Text = "生成基站";
			this.button19.UseVisualStyleBackColor = true;
			this.button19.Click += new EventHandler(this.button19_Click);
			this.button34.Location = new System.Drawing.Point(1111, 566);
			this.button34.Name = "button34";
			this.button34.Size = new System.Drawing.Size(43, 32);
			this.button34.TabIndex = 102;
			this.button34.Text = "button34";
			this.button34.UseVisualStyleBackColor = true;
			this.button34.Visible = false;
			this.button34.Click += new EventHandler(this.button34_Click);
			this.distance_checkBox.AutoSize = true;
			this.distance_checkBox.Checked = true;
			this.distance_checkBox.CheckState = CheckState.Checked;
			this.distance_checkBox.Location = new System.Drawing.Point(148, 44);
			this.distance_checkBox.Name = "distance_checkBox";
			this.distance_checkBox.Size = new System.Drawing.Size(72, 16);
			this.distance_checkBox.TabIndex = 103;
			this.distance_checkBox.Text = "显示距离";
			this.distance_checkBox.UseVisualStyleBackColor = true;
			this.button37.Location = new System.Drawing.Point(1110, 513);
			this.button37.Name = "button37";
			this.button37.Size = new System.Drawing.Size(44, 41);
			this.button37.TabIndex = 104;
			this.button37.Text = "高程提取";
			this.button37.UseVisualStyleBackColor = true;
			this.button37.Visible = false;
			this.button37.Click += new EventHandler(this.button37_Click);
			this.openFileDialog1.FileName = "openFileDialog1";
			this.exportDistExcelChk.AutoSize = true;
			this.exportDistExcelChk.Location = new System.Drawing.Point(252, 44);
			this.exportDistExcelChk.Name = "exportDistExcelChk";
			this.exportDistExcelChk.Size = new System.Drawing.Size(84, 16);
			this.exportDistExcelChk.TabIndex = 105;
			this.exportDistExcelChk.Text = "导出距离表";
			this.exportDistExcelChk.UseVisualStyleBackColor = true;
			this.menuStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.文件ToolStripMenuItem,
				this.生成ToolStripMenuItem,
				this.设置ToolStripMenuItem,
				this.批量生成ToolStripMenuItem,
				this.查看ToolStripMenuItem,
				this.工具ToolStripMenuItem,
				this.帮助ToolStripMenuItem
			});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(882, 25);
			this.menuStrip1.TabIndex = 106;
			this.menuStrip1.Text = "menuStrip1";
			this.文件ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.打开ToolStripMenuItem
			});
			this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
			this.文件ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.文件ToolStripMenuItem.Text = "文件";
			this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
			this.打开ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
			this.打开ToolStripMenuItem.Text = "打开";
			this.打开ToolStripMenuItem.Click += new EventHandler(this.打开ToolStripMenuItem_Click);
			this.生成ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.生成点ToolStripMenuItem,
				this.生成线ToolStripMenuItem,
				this.生成线段ToolStripMenuItem,
				this.生成多边形ToolStripMenuItem,
				this.生成基站ToolStripMenuItem,
				this.生成三维架空线路ToolStripMenuItem,
				this.一键生成点线ToolStripMenuItem,
				this.一键生成点线段ToolStripMenuItem,
				this.一键生成点线段模型ToolStripMenuItem
			});
			this.生成ToolStripMenuItem.Name = "生成ToolStripMenuItem";
			this.生成ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.生成ToolStripMenuItem.Text = "生成";
			this.生成点ToolStripMenuItem.Name = "生成点ToolStripMenuItem";
			this.生成点ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成点ToolStripMenuItem.Text = "生成点";
			this.生成点ToolStripMenuItem.Click += new EventHandler(this.生成点ToolStripMenuItem_Click);
			this.生成线ToolStripMenuItem.Name = "生成线ToolStripMenuItem";
			this.生成线ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成线ToolStripMenuItem.Text = "生成线";
			this.生成线ToolStripMenuItem.Click += new EventHandler(this.生成线ToolStripMenuItem_Click);
			this.生成线段ToolStripMenuItem.Name = "生成线段ToolStripMenuItem";
			this.生成线段ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成线段ToolStripMenuItem.Text = "生成线段";
			this.生成线段ToolStripMenuItem.Click += new EventHandler(this.生成线段ToolStripMenuItem_Click);
			this.生成多边形ToolStripMenuItem.Name = "生成多边形ToolStripMenuItem";
			this.生成多边形ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成多边形ToolStripMenuItem.Text = "生成多边形";
			this.生成多边形ToolStripMenuItem.Click += new EventHandler(this.生成多边形ToolStripMenuItem_Click);
			this.生成基站ToolStripMenuItem.Name = "生成基站ToolStripMenuItem";
			this.生成基站ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成基站ToolStripMenuItem.Text = "生成基站 ";
			this.生成基站ToolStripMenuItem.Click += new EventHandler(this.生成基站ToolStripMenuItem_Click);
			this.生成三维架空线路ToolStripMenuItem.Name = "生成三维架空线路ToolStripMenuItem";
			this.生成三维架空线路ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.生成三维架空线路ToolStripMenuItem.Text = "生成三维架空线路";
			this.生成三维架空线路ToolStripMenuItem.Click += new EventHandler(this.生成三维架空线路ToolStripMenuItem_Click);
			this.一键生成点线ToolStripMenuItem.Name = "一键生成点线ToolStripMenuItem";
			this.一键生成点线ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.一键生成点线ToolStripMenuItem.Text = "一键生成点线";
			this.一键生成点线ToolStripMenuItem.Click += new EventHandler(this.一键生成点线ToolStripMenuItem_Click);
			this.一键生成点线段ToolStripMenuItem.Name = "一键生成点线段ToolStripMenuItem";
			this.一键生成点线段ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.一键生成点线段ToolStripMenuItem.Text = "一键生成点线段";
			this.一键生成点线段ToolStripMenuItem.Click += new EventHandler(this.一键生成点线段ToolStripMenuItem_Click);
			this.一键生成点线段模型ToolStripMenuItem.Name = "一键生成点线段模型ToolStripMenuItem";
			this.一键生成点线段模型ToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
			this.一键生成点线段模型ToolStripMenuItem.Text = "一键生成点线段模型";
			this.一键生成点线段模型ToolStripMenuItem.Click += new EventHandler(this.一键生成点线段模型ToolStripMenuItem_Click);
			this.设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.读取ini脚本ToolStripMenuItem,
				this.保存ini脚本ToolStripMenuItem
			});
			this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
			this.设置ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.设置ToolStripMenuItem.Text = "设置";
			this.读取ini脚本ToolStripMenuItem.Name = "读取ini脚本ToolStripMenuItem";
			this.读取ini脚本ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.读取ini脚本ToolStripMenuItem.Text = "读取ini脚本";
			this.读取ini脚本ToolStripMenuItem.Click += new EventHandler(this.读取ini脚本ToolStripMenuItem_Click);
			this.保存ini脚本ToolStripMenuItem.Name = "保存ini脚本ToolStripMenuItem";
			this.保存ini脚本ToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.保存ini脚本ToolStripMenuItem.Text = "保存ini脚本";
			this.保存ini脚本ToolStripMenuItem.Click += new EventHandler(this.保存ini脚本ToolStripMenuItem_Click);
			this.批量生成ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.打开模板表ToolStripMenuItem,
				this.以此模板批量生成ToolStripMenuItem
			});
			this.批量生成ToolStripMenuItem.Name = "批量生成ToolStripMenuItem";
			this.批量生成ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
			this.批量生成ToolStripMenuItem.Text = "批量生成";
			this.打开模板表ToolStripMenuItem.Name = "打开模板表ToolStripMenuItem";
			this.打开模板表ToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
			this.打开模板表ToolStripMenuItem.Text = "打开模板表";
			this.打开模板表ToolStripMenuItem.Click += new EventHandler(this.打开模板表ToolStripMenuItem_Click);
			this.以此模板批量生成ToolStripMenuItem.Name = "以此模板批量生成ToolStripMenuItem";
			this.以此模板批量生成ToolStripMenuItem.Size = new System.Drawing.Size(424, 22);
			this.以此模板批量生成ToolStripMenuItem.Text = "以此模板批量生成点、线条、线段、点线段kmz、点线段模型kmz";
			this.以此模板批量生成ToolStripMenuItem.Click += new EventHandler(this.以此模板批量生成ToolStripMenuItem_Click);
			this.查看ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.缓存目录ToolStripMenuItem,
				this.生成目录ToolStripMenuItem,
				this.查看生成的AotoCad文件目录ToolStripMenuItem,
				this.查看生成的Shp文件目录ToolStripMenuItem
			});
			this.查看ToolStripMenuItem.Name = "查看ToolStripMenuItem";
			this.查看ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.查看ToolStripMenuItem.Text = "查看";
			this.缓存目录ToolStripMenuItem.Name = "缓存目录ToolStripMenuItem";
			this.缓存目录ToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.缓存目录ToolStripMenuItem.Text = "查看缓存目录";
			this.缓存目录ToolStripMenuItem.Click += new EventHandler(this.缓存目录ToolStripMenuItem_Click);
			this.生成目录ToolStripMenuItem.Name = "生成目录ToolStripMenuItem";
			this.生成目录ToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.生成目录ToolStripMenuItem.Text = "查看生成的目录";
			this.生成目录ToolStripMenuItem.Click += new EventHandler(this.生成目录ToolStripMenuItem_Click);
			this.查看生成的AotoCad文件目录ToolStripMenuItem.Name = "查看生成的AotoCad文件目录ToolStripMenuItem";
			this.查看生成的AotoCad文件目录ToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.查看生成的AotoCad文件目录ToolStripMenuItem.Text = "查看生成的AotoCad文件目录";
			this.查看生成的AotoCad文件目录ToolStripMenuItem.Click += new EventHandler(this.查看生成的AotoCad文件目录ToolStripMenuItem_Click);
			this.查看生成的Shp文件目录ToolStripMenuItem.Name = "查看生成的Shp文件目录ToolStripMenuItem";
			this.查看生成的Shp文件目录ToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.查看生成的Shp文件目录ToolStripMenuItem.Text = "查看生成的Shp文件目录";
			this.查看生成的Shp文件目录ToolStripMenuItem.Click += new EventHandler(this.查看生成的Shp文件目录ToolStripMenuItem_Click);
			this.工具ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.kmlexcel相互转换ToolStripMenuItem,
				this.gPS相片转谷歌ToolStripMenuItem,
				this.测试ToolStripMenuItem
			});
			this.工具ToolStripMenuItem.Name = "工具ToolStripMenuItem";
			this.工具ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.工具ToolStripMenuItem.Text = "工具";
			this.kmlexcel相互转换ToolStripMenuItem.Name = "kmlexcel相互转换ToolStripMenuItem";
			this.kmlexcel相互转换ToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.kmlexcel相互转换ToolStripMenuItem.Text = "kml\\excel相互转换";
			this.kmlexcel相互转换ToolStripMenuItem.Click += new EventHandler(this.kmlexcel相互转换ToolStripMenuItem_Click);
			this.gPS相片转谷歌ToolStripMenuItem.Name = "gPS相片转谷歌ToolStripMenuItem";
			this.gPS相片转谷歌ToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.gPS相片转谷歌ToolStripMenuItem.Text = "GPS相片转谷歌";
			this.gPS相片转谷歌ToolStripMenuItem.Click += new EventHandler(this.gPS相片转谷歌ToolStripMenuItem_Click);
			this.测试ToolStripMenuItem.Name = "测试ToolStripMenuItem";
			this.测试ToolStripMenuItem.Size = new System.Drawing.Size(244, 22);
			this.测试ToolStripMenuItem.Text = "单表以关键字所在行分割成多表";
			this.测试ToolStripMenuItem.ToolTipText = "点击这个菜单后，然后输入分割符号,确定后选择要分割的表";
			this.测试ToolStripMenuItem.Click += new EventHandler(this.测试ToolStripMenuItem_Click);
			this.帮助ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.软件注册ToolStripMenuItem,
				this.world文档ToolStripMenuItem
			});
			this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
			this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.帮助ToolStripMenuItem.Text = "帮助";
			this.软件注册ToolStripMenuItem.Name = "软件注册ToolStripMenuItem";
			this.软件注册ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.软件注册ToolStripMenuItem.Text = "软件注册";
			this.软件注册ToolStripMenuItem.Click += new EventHandler(this.软件注册ToolStripMenuItem_Click);
			this.world文档ToolStripMenuItem.Name = "world文档ToolStripMenuItem";
			this.world文档ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.world文档ToolStripMenuItem.Text = "world文档";
			this.world文档ToolStripMenuItem.Click += new EventHandler(this.world文档ToolStripMenuItem_Click);
			this.tabControl3.Controls.Add(this.tabPage26);
			this.tabControl3.Controls.Add(this.tabPage27);
			this.tabControl3.Location = new System.Drawing.Point(249, 390);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(616, 225);
			this.tabControl3.TabIndex = 107;
			this.tabPage26.Controls.Add(this.groupBox15);
			this.tabPage26.Location = new System.Drawing.Point(4, 22);
			this.tabPage26.Name = "tabPage26";
			this.tabPage26.Padding = new Padding(3);
			this.tabPage26.Size = new System.Drawing.Size(608, 199);
			this.tabPage26.TabIndex = 0;
			this.tabPage26.Text = "默认地标风格";
			this.tabPage26.UseVisualStyleBackColor = true;
			this.tabPage27.Controls.Add(this.groupBox16);
			this.tabPage27.Location = new System.Drawing.Point(4, 22);
			this.tabPage27.Name = "tabPage27";
			this.tabPage27.Padding = new Padding(3);
			this.tabPage27.Size = new System.Drawing.Size(608, 199);
			this.tabPage27.TabIndex = 1;
			this.tabPage27.Text = "高级地标风格";
			this.tabPage27.UseVisualStyleBackColor = true;
			this.label113.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.label113.AutoSize = true;
			this.label113.Location = new System.Drawing.Point(13, 648);
			this.label113.Name = "label113";
			this.label113.Size = new System.Drawing.Size(101, 12);
			this.label113.TabIndex = 108;
			this.label113.Text = "当前打开的文件：";
			this.textBox4.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.textBox4.Location = new System.Drawing.Point(120, 645);
			this.textBox4.Name = "textBox4";
			this.textBox4.Size = new System.Drawing.Size(745, 21);
			this.textBox4.TabIndex = 109;
			this.tabControl4.Controls.Add(this.tabPage28);
			this.tabControl4.Controls.Add(this.tabPage30);
			this.tabControl4.Controls.Add(this.tabPage29);
			this.tabControl4.Controls.Add(this.tabPage31);
			this.tabControl4.Location = new System.Drawing.Point(245, 265);
			this.tabControl4.Name = "tabControl4";
			this.tabControl4.SelectedIndex = 0;
			this.tabControl4.Size = new System.Drawing.Size(616, 100);
			this.tabControl4.TabIndex = 110;
			this.tabPage28.Controls.Add(this.rb_dfmne);
			this.tabPage28.Controls.Add(this.rbDMSLikeDStyle);
			this.tabPage28.Controls.Add(this.rB_dmsStyle);
			this.tabPage28.Controls.Add(this.radioButton1);
			this.tabPage28.Location = new System.Drawing.Point(4, 22);
			this.tabPage28.Name = "tabPage28";
			this.tabPage28.Padding = new Padding(3);
			this.tabPage28.Size = new System.Drawing.Size(608, 74);
			this.tabPage28.TabIndex = 0;
			this.tabPage28.Text = "表格经纬度格式设置";
			this.tabPage28.UseVisualStyleBackColor = true;
			this.rb_dfmne.AutoSize = true;
			this.rb_dfmne.Location = new System.Drawing.Point(341, 30);
			this.rb_dfmne.Name = "rb_dfmne";
			this.rb_dfmne.Size = new System.Drawing.Size(125, 16);
			this.rb_dfmne.TabIndex = 104;
			this.rb_dfmne.Text = "度:分 :秒N或E格式";
			this.rb_dfmne.UseVisualStyleBackColor = true;
			this.rbDMSLikeDStyle.AutoSize = true;
			this.rbDMSLikeDStyle.Location = new System.Drawing.Point(223, 30);
			this.rbDMSLikeDStyle.Name = "rbDMSLikeDStyle";
			this.rbDMSLikeDStyle.Size = new System.Drawing.Size(95, 16);
			this.rbDMSLikeDStyle.TabIndex = 104;
			this.rbDMSLikeDStyle.Text = "度分秒写成度";
			this.rbDMSLikeDStyle.UseVisualStyleBackColor = true;
			this.rB_dmsStyle.AutoSize = true;
			this.rB_dmsStyle.Location = new System.Drawing.Point(123, 30);
			this.rB_dmsStyle.Name = "rB_dmsStyle";
			this.rB_dmsStyle.Size = new System.Drawing.Size(83, 16);
			this.rB_dmsStyle.TabIndex = 104;
			this.rB_dmsStyle.Text = "度分秒格式";
			this.rB_dmsStyle.UseVisualStyleBackColor = true;
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(26, 30);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(83, 16);
			this.radioButton1.TabIndex = 104;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "默认小数度";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.tabPage30.Controls.Add(this.checkBox13);
			this.tabPage30.Controls.Add(this.checkBox12);
			this.tabPage30.Controls.Add(this.checkBox11);
			this.tabPage30.Controls.Add(this.checkBox10);
			this.tabPage30.Controls.Add(this.checkBox9);
			this.tabPage30.Controls.Add(this.checkBox8);
			this.tabPage30.Location = new System.Drawing.Point(4, 22);
			this.tabPage30.Name = "tabPage30";
			this.tabPage30.Size = new System.Drawing.Size(608, 74);
			this.tabPage30.TabIndex = 2;
			this.tabPage30.Text = "导出数据类型参数设置";
			this.tabPage30.UseVisualStyleBackColor = true;
			this.checkBox13.AutoSize = true;
			this.checkBox13.Checked = true;
			this.checkBox13.CheckState = CheckState.Checked;
			this.checkBox13.Location = new System.Drawing.Point(40, 29);
			this.checkBox13.Name = "checkBox13";
			this.checkBox13.Size = new System.Drawing.Size(66, 16);
			this.checkBox13.TabIndex = 0;
			this.checkBox13.Text = "KML文件";
			this.checkBox13.UseVisualStyleBackColor = true;
			this.checkBox12.AutoSize = true;
			this.checkBox12.Location = new System.Drawing.Point(458, 29);
			this.checkBox12.Name = "checkBox12";
			this.checkBox12.Size = new System.Drawing.Size(90, 16);
			this.checkBox12.TabIndex = 0;
			this.checkBox12.Text = "mapinfo文件";
			this.checkBox12.UseVisualStyleBackColor = true;
			this.checkBox11.AutoSize = true;
			this.checkBox11.Location = new System.Drawing.Point(377, 29);
			this.checkBox11.Name = "checkBox11";
			this.checkBox11.Size = new System.Drawing.Size(66, 16);
			this.checkBox11.TabIndex = 0;
			this.checkBox11.Text = "gpx文件";
			this.checkBox11.UseVisualStyleBackColor = true;
			this.checkBox10.AutoSize = true;
			this.checkBox10.Location = new System.Drawing.Point(296, 29);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.Size = new System.Drawing.Size(66, 16);
			this.checkBox10.TabIndex = 0;
			this.checkBox10.Text = "gml文件";
			this.checkBox10.UseVisualStyleBackColor = true;
			this.checkBox9.AutoSize = true;
			this.checkBox9.Location = new System.Drawing.Point(215, 29);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.Size = new System.Drawing.Size(66, 16);
			this.checkBox9.TabIndex = 0;
			this.checkBox9.Text = "dxf文件";
			this.checkBox9.UseVisualStyleBackColor = true;
			this.checkBox9.CheckedChanged += new EventHandler(this.checkBox9_CheckedChanged);
			this.checkBox8.AutoSize = true;
			this.checkBox8.Location = new System.Drawing.Point(134, 29);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.Size = new System.Drawing.Size(66, 16);
			this.checkBox8.TabIndex = 0;
			this.checkBox8.Text = "shp文件";
			this.checkBox8.UseVisualStyleBackColor = true;
			this.tabPage29.Controls.Add(this.isCreatePointChk);
			this.tabPage29.Controls.Add(this.checkBox15);
			this.tabPage29.Controls.Add(this.checkBox14);
			this.tabPage29.Controls.Add(this.checkBox3);
			this.tabPage29.Controls.Add(this.checkBox4);
			this.tabPage29.Controls.Add(this.exportDistExcelChk);
			this.tabPage29.Controls.Add(this.distance_checkBox);
			this.tabPage29.Location = new System.Drawing.Point(4, 22);
			this.tabPage29.Name = "tabPage29";
			this.tabPage29.Padding = new Padding(3);
			this.tabPage29.Size = new System.Drawing.Size(608, 74);
			this.tabPage29.TabIndex = 1;
			this.tabPage29.Text = "批量导出参数设置";
			this.tabPage29.UseVisualStyleBackColor = true;
			this.isCreatePointChk.AutoSize = true;
			this.isCreatePointChk.Location = new System.Drawing.Point(20, 21);
			this.isCreatePointChk.Name = "isCreatePointChk";
			this.isCreatePointChk.Size = new System.Drawing.Size(60, 16);
			this.isCreatePointChk.TabIndex = 108;
			this.isCreatePointChk.Text = "导出点";
			this.isCreatePointChk.UseVisualStyleBackColor = true;
			this.checkBox15.AutoSize = true;
			this.checkBox15.Location = new System.Drawing.Point(358, 21);
			this.checkBox15.Name = "checkBox15";
			this.checkBox15.Size = new System.Drawing.Size(102, 16);
			this.checkBox15.TabIndex = 107;
			this.checkBox15.Text = "导出点线段kmz";
			this.checkBox15.UseVisualStyleBackColor = true;
			this.checkBox14.AutoSize = true;
			this.checkBox14.Location = new System.Drawing.Point(20, 44);
			this.checkBox14.Name = "checkBox14";
			this.checkBox14.Size = new System.Drawing.Size(126, 16);
			this.checkBox14.TabIndex = 106;
			this.checkBox14.Text = "导出点线段模型kmz";
			this.checkBox14.UseVisualStyleBackColor = true;
			this.tabPage31.Controls.Add(this.radioButton3);
			this.tabPage31.Controls.Add(this.radioButton2);
			this.tabPage31.Location = new System.Drawing.Point(4, 22);
			this.tabPage31.Name = "tabPage31";
			this.tabPage31.Padding = new Padding(3);
			this.tabPage31.Size = new System.Drawing.Size(608, 74);
			this.tabPage31.TabIndex = 3;
			this.tabPage31.Text = "坐标转换";
			this.tabPage31.UseVisualStyleBackColor = true;
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(170, 25);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(89, 16);
			this.radioButton3.TabIndex = 48;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "wgs84转cj20";
			this.radioButton3.UseVisualStyleBackColor = true;
			this.radioButton3.Click += new EventHandler(this.radioButton3_Click);
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(51, 25);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(89, 16);
			this.radioButton2.TabIndex = 47;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "cj20转wgs84";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.Click += new EventHandler(this.radioButton2_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(882, 678);
			base.Controls.Add(this.tabControl4);
			base.Controls.Add(this.textBox4);
			base.Controls.Add(this.label113);
			base.Controls.Add(this.tabControl3);
			base.Controls.Add(this.button37);
			base.Controls.Add(this.button34);
			base.Controls.Add(this.button19);
			base.Controls.Add(this.button18);
			base.Controls.Add(this.checkBox2);
			base.Controls.Add(this.button17);
			base.Controls.Add(this.button16);
			base.Controls.Add(this.checkBox1);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.ShareModelcheckBox1);
			base.Controls.Add(this.HighlightModeCheckedBox);
			base.Controls.Add(this.CreatModelButton);
			base.Controls.Add(this.tabControl2);
			base.Controls.Add(this.ShareIconCheckedBox);
			base.Controls.Add(this.button7);
			base.Controls.Add(this.button6);
			base.Controls.Add(this.button5);
			base.Controls.Add(this.button4);
			base.Controls.Add(this.button3);
			base.Controls.Add(this.listBox1);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.dataGridView1);
			base.Controls.Add(this.menuStrip1);
			base.MainMenuStrip = this.menuStrip1;
			base.MaximizeBox = false;
			base.Name = "Form1";
			this.Text = "EXCEL转GIS专家10.0，支持U盘注册，适合任何EXCEL模板，www.gis-expert.example或www.map-tools.example 2016.1203版本";
			base.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
			base.Load += new EventHandler(this.Form1_Load);
			base.SizeChanged += new EventHandler(this.Form1_SizeChanged);
			((ISupportInitialize)this.dataGridView1).EndInit();
			this.NormaltabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tabPage11.ResumeLayout(false);
			this.groupBox14.ResumeLayout(false);
			this.groupBox14.PerformLayout();
			this.groupBox13.ResumeLayout(false);
			this.groupBox13.PerformLayout();
			this.tabPage14.ResumeLayout(false);
			this.tabPage14.PerformLayout();
			this.tabPage15.ResumeLayout(false);
			this.tabPage15.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			((ISupportInitialize)this.numericUpDown3).EndInit();
			((ISupportInitialize)this.NormalIconScale).EndInit();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			((ISupportInitialize)this.numericUpDown2).EndInit();
			((ISupportInitialize)this.NormalLabelScale).EndInit();
			this.tabPage5.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			((ISupportInitialize)this.numericUpDown5).EndInit();
			((ISupportInitialize)this.HiglightIconScal).EndInit();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			((ISupportInitialize)this.numericUpDown7).EndInit();
			((ISupportInitialize)this.HiglightLabelScal).EndInit();
			this.tabPage6.ResumeLayout(false);
			this.tabPage6.PerformLayout();
			((ISupportInitialize)this.LineHightNumbericUpdown).EndInit();
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			((ISupportInitialize)this.HighlighLineScalnumericUpDown8).EndInit();
			((ISupportInitialize)this.numericUpDown4).EndInit();
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			((ISupportInitialize)this.NormalLineScalnumericUpDown6).EndInit();
			((ISupportInitialize)this.numericUpDown1).EndInit();
			this.tabPage12.ResumeLayout(false);
			this.tabPage12.PerformLayout();
			this.tabPage16.ResumeLayout(false);
			this.tabPage16.PerformLayout();
			((ISupportInitialize)this.polygonheightnumericUpDown8).EndInit();
			((ISupportInitialize)this.outerlinescalenumericUpDown6).EndInit();
			this.tabPage17.ResumeLayout(false);
			this.tabPage17.PerformLayout();
			this.tabPage10.ResumeLayout(false);
			this.tabPage10.PerformLayout();
			this.tabPage9.ResumeLayout(false);
			this.tabPage9.PerformLayout();
			this.tabPage8.ResumeLayout(false);
			this.tabPage8.PerformLayout();
			this.tabPage7.ResumeLayout(false);
			this.tabPage7.PerformLayout();
			this.tabControl2.ResumeLayout(false);
			this.tabPage13.ResumeLayout(false);
			this.tabPage13.PerformLayout();
			this.tabPage18.ResumeLayout(false);
			this.groupBox18.ResumeLayout(false);
			this.groupBox18.PerformLayout();
			((ISupportInitialize)this.numericUpDown8).EndInit();
			((ISupportInitialize)this.numericUpDown6).EndInit();
			this.groupBox17.ResumeLayout(false);
			this.groupBox17.PerformLayout();
			((ISupportInitialize)this.Level1numericUpDown9).EndInit();
			((ISupportInitialize)this.Level2numericUpDown10).EndInit();
			((ISupportInitialize)this.Level3numericUpDown8).EndInit();
			((ISupportInitialize)this.Level4numericUpDown6).EndInit();
			this.tabPage19.ResumeLayout(false);
			this.tabPage19.PerformLayout();
			this.tabPage20.ResumeLayout(false);
			this.groupBox19.ResumeLayout(false);
			this.groupBox19.PerformLayout();
			((ISupportInitialize)this.numericUpDown15).EndInit();
			((ISupportInitialize)this.numericUpDown14).EndInit();
			((ISupportInitialize)this.numericUpDown13).EndInit();
			((ISupportInitialize)this.numericUpDown9).EndInit();
			((ISupportInitialize)this.numericUpDown10).EndInit();
			((ISupportInitialize)this.numericUpDown11).EndInit();
			((ISupportInitialize)this.numericUpDown12).EndInit();
			this.tabPage21.ResumeLayout(false);
			this.tabPage21.PerformLayout();
			this.tabPage22.ResumeLayout(false);
			this.tabPage22.PerformLayout();
			this.tabPage23.ResumeLayout(false);
			this.tabPage23.PerformLayout();
			this.tabPage24.ResumeLayout(false);
			this.tabPage24.PerformLayout();
			this.tabPage25.ResumeLayout(false);
			this.tabPage25.PerformLayout();
			((ISupportInitialize)this.line3HeightnumericUpDown18).EndInit();
			((ISupportInitialize)this.line2HeightnumericUpDown17).EndInit();
			((ISupportInitialize)this.line1HeightnumericUpDown16).EndInit();
			this.groupBox15.ResumeLayout(false);
			this.groupBox16.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl3.ResumeLayout(false);
			this.tabPage26.ResumeLayout(false);
			this.tabPage27.ResumeLayout(false);
			this.tabControl4.ResumeLayout(false);
			this.tabPage28.ResumeLayout(false);
			this.tabPage28.PerformLayout();
			this.tabPage30.ResumeLayout(false);
			this.tabPage30.PerformLayout();
			this.tabPage29.ResumeLayout(false);
			this.tabPage29.PerformLayout();
			this.tabPage31.ResumeLayout(false);
			this.tabPage31.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private Button button38;
		private Button button39;
		private Label label114;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem 文件ToolStripMenuItem;
		private ToolStripMenuItem 打开ToolStripMenuItem;
		private ToolStripMenuItem 生成ToolStripMenuItem;
		private ToolStripMenuItem 生成点ToolStripMenuItem;
		private ToolStripMenuItem 生成线ToolStripMenuItem;
		private ToolStripMenuItem 生成线段ToolStripMenuItem;
		private ToolStripMenuItem 生成多边形ToolStripMenuItem;
		private ToolStripMenuItem 生成基站ToolStripMenuItem;
		private ToolStripMenuItem 生成三维架空线路ToolStripMenuItem;
		private ToolStripMenuItem 一键生成点线ToolStripMenuItem;
		private ToolStripMenuItem 一键生成点线段ToolStripMenuItem;
		private ToolStripMenuItem 一键生成点线段模型ToolStripMenuItem;
		private ToolStripMenuItem 设置ToolStripMenuItem;
		private ToolStripMenuItem 读取ini脚本ToolStripMenuItem;
		private ToolStripMenuItem 保存ini脚本ToolStripMenuItem;
		private ToolStripMenuItem 批量生成ToolStripMenuItem;
		private ToolStripMenuItem 打开模板表ToolStripMenuItem;
		private ToolStripMenuItem 以此模板批量生成ToolStripMenuItem;
		private ToolStripMenuItem 查看ToolStripMenuItem;
		private ToolStripMenuItem 缓存目录ToolStripMenuItem;
		private ToolStripMenuItem 生成目录ToolStripMenuItem;
		private ToolStripMenuItem 查看生成的AotoCad文件目录ToolStripMenuItem;
		private ToolStripMenuItem 查看生成的Shp文件目录ToolStripMenuItem;
		private ToolStripMenuItem 工具ToolStripMenuItem;
		private ToolStripMenuItem kmlexcel相互转换ToolStripMenuItem;
		private ToolStripMenuItem gPS相片转谷歌ToolStripMenuItem;
		private ToolStripMenuItem 测试ToolStripMenuItem;
		private ToolStripMenuItem 帮助ToolStripMenuItem;
		private ToolStripMenuItem 软件注册ToolStripMenuItem;
		private ToolStripMenuItem world文档ToolStripMenuItem;
		private TabControl tabControl3;
		private TabPage tabPage26;
		private TabPage tabPage27;
		private Label label113;
		private TextBox textBox4;
		private TabControl tabControl4;
		private TabPage tabPage28;
		private RadioButton radioButton1;
		private TabPage tabPage30;
		private CheckBox checkBox13;
		private CheckBox checkBox12;
		private CheckBox checkBox11;
		private CheckBox checkBox10;
		private CheckBox checkBox9;
		private CheckBox checkBox8;
		private TabPage tabPage29;
		private CheckBox isCreatePointChk;
		private CheckBox checkBox15;
		private CheckBox checkBox14;
		private TabPage tabPage31;
		private RadioButton radioButton3;
		private RadioButton radioButton2;
	}
}
