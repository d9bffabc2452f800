/*
 * Holds the KML text fragments, Windows Forms controls and conversion state shared by the partial
 * Form1 class. The string constants are pieces of KML markup meant to be joined around per-row
 * values such as style ids, colors, scales, icon addresses and coordinates, so each piece ends
 * exactly where the next variable value must be inserted. The control fields are the form's inputs
 * for picking spreadsheet columns and style settings. The second region holds form-level state:
 * column indexes, default style fragments, accumulated KML text and running distances. Because
 * this state lives on the form instance, it persists from one conversion to the next unless other
 * code reassigns it.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public const string imghead = "<img  src=\"file:///";

        public const string imgend = "\">";

        /// <summary>
        /// Relative variant of imghead: the path is appended right after the dot, so "/pics/a.png"
        /// becomes src="./pics/a.png", resolved against the KML file's own folder; it still needs
        /// imgend to close the tag.
        /// </summary>
        public const string imghead2 = "<img  src=\".";

        /// <summary>
        /// Builds a StyleMap in the order iconhead + mapId + iconnormalhead + normalStyleId +
        /// iconunnormalhead + highlightStyleId + iconend. iconnormalhead opens with the quote and
        /// bracket that close the id attribute, and the two style ids are written without '#'
        /// because the fragments already supply it.
        /// </summary>
        public const string iconhead = "<StyleMap id=\"";

        public const string iconnormalhead = "\"><Pair><key>normal</key><styleUrl>#";

        public const string iconunnormalhead = "</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#";

        public const string iconend = "</styleUrl></Pair></StyleMap>";

        /// <summary>
        /// Builds a point Style in the order conid + id + concolor + iconColor + conscale +
        /// iconScale + coniconhref + iconHref + connamecolor + labelColor + conplacenamescale +
        /// labelScale + conplacemarkend; leaving out any piece leaves an element unclosed.
        /// </summary>
        public const string conid = "<Style id=\"";

        public const string concolor = "\"><IconStyle><color>";

        public const string conscale = "</color><scale>";

        public const string coniconhref = "</scale><Icon><href>";

        /// <summary>
        /// The hotSpot is fixed in pixels, so every style from this chain anchors its icon at the
        /// same point whatever icon or scale is chosen.
        /// </summary>
        public const string connamecolor = "</href></Icon><hotSpot x=\"20\" y=\"2\" xunits=\"pixels\" yunits=\"pixels\"/></IconStyle><LabelStyle><color>";

        public const string conplacenamescale = "</color><scale>";

        public const string conplacemarkend = "</scale></LabelStyle></Style>";

        /// <summary>
        /// Same opening text as conid and conlineid; the style built with yszj and ysw has a fixed
        /// scale of 1.1, no color element and no LabelStyle.
        /// </summary>
        public const string yst = "<Style id=\"";

        public const string yszj = "\"><IconStyle><scale>1.1</scale><Icon><href>";

        public const string ysw = "</href></Icon></IconStyle></Style>";

        /// <summary>
        /// After conlineid + id, this chain gives conlineid + id + lineconcolor + color +
        /// lineconwidth + width + linestyleend, a Style that holds only a LineStyle.
        /// </summary>
        public const string lineconcolor = "\"><LineStyle><color>";

        public const string lineconwidth = "</color><width>";

        public const string linestyleend = "</width></LineStyle></Style>";

        public const string conlineid = "<Style id=\"";


        /// <summary>
        /// The leading " ]]&gt;" closes a CDATA section opened before the description text, which
        /// lets that text carry raw HTML such as the img tags above without escaping; the styleUrl
        /// is then opened and already carries the '#'.
        /// </summary>
        public const string cadatend = " ]]></description><styleUrl>#";

        /// <summary>
        /// Together with qjzbsj this wraps the coordinate text: cadatend + "s1" + yyyy +
        /// "116.39,39.91" + qjzbsj gives
        /// #s1&lt;/styleUrl&gt;&lt;Point&gt;&lt;coordinates&gt;116.39,39.91,0&lt;/coordinates&gt;,
        /// so the value inserted must be "longitude,latitude" in KML order.
        /// </summary>
        public const string yyyy = "</styleUrl><Point><coordinates>";



        /// <summary>
        /// Appends a fixed altitude of 0 after the inserted longitude and latitude, then closes the
        /// Point and the Placemark, so a single insert finishes the whole placemark.
        /// </summary>
        public const string qjzbsj = ",0</coordinates></Point></Placemark>";

        public const string kmlend = "</Document></kml>";

        /// <summary>
        /// Opens both the kml root and a Document named KmlFile, so it must be paired with kmlend
        /// or lineend; the declared UTF-8 encoding has to match how the bytes are actually written.
        /// </summary>
        public const string kmlstart = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>KmlFile</name>";

        /// <summary>
        /// Unlike kmlstart it opens only the kml root, so the caller must open a Document itself
        /// (dbntplzd holds the opening "&lt;Document&gt;&lt;name&gt;") before kmlend or lineend can
        /// close one.
        /// </summary>
        public const string xmlheader = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\">";


        /// <summary>
        /// Same text as kmlstart, character for character.
        /// </summary>
        public const string kmldchead = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>KmlFile</name>";







        /// <summary>
        /// Same text as kmlend; it closes a Document as well as the kml root, so it only fits after
        /// a header that opened one.
        /// </summary>
        public const string lineend = "</Document></kml>";

        /// <summary>
        /// 6378137 metres is the WGS 84 equatorial radius, so any distance computed from it comes
        /// out in metres.
        /// </summary>
        private const double EARTH_RADIUS = 6378137D;


        /// <summary>
        /// Starts null; anything that disposes it must check for null first.
        /// </summary>
        public IContainer components = null;

        #region System.Windows.Forms入口

        public DataGridView dataGridView1;

        public Button button2;

        public ListBox listBox1;

        public Button button3;

        public SaveFileDialog saveFileDialog1;

        public Button button4;

        public Button button5;

        public Button button6;

        public Button button7;

        public TabControl NormaltabControl1;

        public TabPage tabPage1;

        public GroupBox groupBox2;

        public Label label25;

        public ComboBox NormalIconHrefcomboBox5;

        public ComboBox NormalIconScalcomboBox6;

        public Label label26;

        public Label label27;

        public ComboBox NormalIconColorcomboBox7;

        public GroupBox groupBox1;

        public ComboBox NormalLabelScalcomboBox3;

        public Label label24;

        public Label label29;

        public ComboBox NormalLabelColorcomboBox1;

        public TabPage tabPage2;

        public GroupBox groupBox3;

        public Label label28;

        public ComboBox HighlightIconHrefcomboBox4;

        public ComboBox HighlightIconScalecomboBox8;

        public Label label30;

        public Label label31;

        public ComboBox HighlightIconColorcomboBox9;

        public GroupBox groupBox4;

        public ComboBox HighlightLabelScalecomboBox10;

        public Label label32;

        public Label label33;

        public ComboBox HighlightLabelColorcomboBox11;

        public TabPage tabPage3;

        public GroupBox groupBox6;

        public ComboBox HightlightLineScalecomboBox14;

        public Label label36;

        public Label label37;

        public ComboBox HighlightLineColorcomboBox15;

        public GroupBox groupBox5;

        public ComboBox NormalLineScalecomboBox12;

        public Label label34;

        public Label label35;

        public ComboBox NormalLineColorcomboBox13;

        public TabControl tabControl1;

        public TabPage tabPage4;

        public Button NormalIcon;

        public GroupBox groupBox7;

        public Label label22;

        public Label label23;

        public Label label38;

        public NumericUpDown numericUpDown3;

        public NumericUpDown NormalIconScale;

        public GroupBox groupBox8;

        public Label label39;

        public Label label40;

        public Label label41;

        public NumericUpDown numericUpDown2;

        public NumericUpDown NormalLabelScale;

        public TabPage tabPage5;

        public Button HiglightIcon;

        public GroupBox groupBox9;

        public Label label42;

        public Label label43;

        public Label label44;

        public NumericUpDown numericUpDown5;

        public NumericUpDown HiglightIconScal;

        public Button HiglightIconColorButton;

        public GroupBox groupBox10;

        public Label label45;

        public Label label46;

        public Label label47;

        public NumericUpDown numericUpDown7;

        public NumericUpDown HiglightLabelScal;

        public Button HiglightLabelColorbutton;

        public TabPage tabPage6;

        public Label label48;

        public ComboBox LineModecomboBox1;

        public NumericUpDown LineHightNumbericUpdown;

        public Label label49;

        public GroupBox groupBox11;

        public Label label50;

        public Label label51;

        public Label label52;

        public NumericUpDown numericUpDown4;

        public GroupBox groupBox12;

        public Label label53;

        public Label label54;

        public Label label55;

        public NumericUpDown numericUpDown1;

        public Button NormalIconColorButton8;

        public Button NormalLabelColorbutton8;

        public NumericUpDown HighlighLineScalnumericUpDown8;

        public Button HighLightLineColorbutton9;

        public NumericUpDown NormalLineScalnumericUpDown6;

        public Button NormalLineColorButton8;

        public CheckBox ShareIconCheckedBox;

        /// <summary>
        /// ColorDialog returns a Color in alpha, red, green, blue terms, while the KML color
        /// strings in this class are written alpha, blue, green, red, so a chosen color cannot be
        /// inserted without reordering its bytes.
        /// </summary>
        public ColorDialog colorDialog1;

        public TabPage tabPage10;

        public Label label7;

        public CheckedListBox IconInnerImageColumns;

        public TabPage tabPage9;

        public CheckedListBox IconInnerTextColumns;

        public Label label5;

        public TabPage tabPage8;

        public Label label2;

        public CheckedListBox IconNameColumns;

        public TabPage tabPage7;

        public Label label6;

        public Label label1;

        public TextBox textBox6;

        public TextBox textBox1;

        public ComboBox LatitudeColumncomboBox1;

        public Label label4;

        public ComboBox LongitudeColumncomboBox1;

        public Label label3;

        public TabControl tabControl2;

        public TabPage tabPage11;

        public GroupBox groupBox14;

        public GroupBox groupBox13;

        public TextBox ModelSourceFoldertextBox2;

        public Button button8;

        public Label label8;

        public ComboBox ModelColumnscomboBox1;

        public Button CreatModelButton;

        public FolderBrowserDialog folderBrowserDialog1;

        public GroupBox groupBox15;

        public GroupBox groupBox16;

        public CheckBox HighlightModeCheckedBox;

        public TabPage tabPage12;

        public TextBox ShareModePathtextBox2;

        public Button button9;

        public CheckBox ShareModelcheckBox1;

        public Button button11;

        public Button button10;

        public Button button12;

        public Button button13;

        public Button button14;

        public Button button15;

        public Button button1;

        public CheckBox checkBox1;

        public ComboBox LatitudeColumncomboBox2;

        public Label label9;

        public ComboBox LongitudeColumncomboBox2;

        public Label label10;

        public RadioButton InSameRowradioButton2;

        public RadioButton InSameColumnradioButton;

        public Button button16;

        public Button button17;

        public TabPage tabPage13;

        public CheckedListBox targetexcelname;

        public Label targetexcelnamelabel11;

        public ComboBox targetexcelnamecomboBox1;

        public CheckBox isconnectotherline;

        public CheckBox checkBox2;

        public CheckBox checkBox3;

        public CheckBox checkBox4;

        public RadioButton radioButton1isinsamexls;

        public ComboBox comboBox1LonLatarray;

        public Label label11;

        public Label label12;

        public ComboBox comboBoxLineHight;

        public Label label13;

        public ComboBox comboBox1LineMode;

        public Button button18;

        public TabPage tabPage14;

        public ComboBox comboBox1PolygonDes;

        public Label label15;

        public Label label14;

        public ComboBox comboBox1PolygonName;

        public ComboBox comboBox4PolygonAltitude;

        public Label label18;

        public ComboBox comboBox5PolyonLineWidth;

        public Label label19;

        public ComboBox comboBox3PolygonOutColor;

        public Label label17;

        public Label label16;

        public ComboBox comboBox2PolygonOuter;

        public ComboBox comboBox6PolorFillColor;

        public Label label20;

        public TabPage tabPage15;

        public ComboBox comboBox5倾角;

        public Label label59;

        public ComboBox comboBox1半径;

        public Label label21;

        public ComboBox comboBox2高度;

        public Label label56;

        public ComboBox comboBox3方向角;

        public Label label57;

        public ComboBox comboBox4半功率角;

        public Label label58;

        public Button button19;

        public TabPage tabPage16;

        public NumericUpDown polygonheightnumericUpDown8;

        public Label label64;

        public Label label63;

        public ComboBox polygonHeightModecomboBox1;

        public Label label62;

        public NumericUpDown outerlinescalenumericUpDown6;

        public Button outerlinecolorbutton21;

        public Label label61;

        public Button pfillcolorbutton20;

        public Label label60;

        public CheckBox fixedcheckBox5;

        public CheckBox checkBox5DMS;

        public Label label65;

        public CheckBox checkBox5基站重复;

        public TabPage tabPage17;

        public Label label66;

        public Label label67;

        public Label label68;

        public Label label69;

        public TextBox textBox5默认方向角;

        public TextBox textBox4默认倾角;

        public TextBox textBox3默认功率角;

        public TextBox textBox2默认半径;

        public TextBox textBox默认高度;

        public Label label70;

        public RadioButton InSameColumnradioButtonAndName;

        public CheckBox PTKcheckBox5;

        public CheckBox RTKcheckBox5;

        public Label label71;

        public TextBox textBox2;

        /// <summary>
        /// These tab pages, group boxes, labels and buttons are private, unlike most controls here,
        /// so only Form1's own code can reach them.
        /// </summary>
        private TabPage tabPage18;

        private GroupBox groupBox17;

        public Label label72;

        public NumericUpDown Level4numericUpDown6;

        private Label label73;

        public Label label76;

        public Label label75;

        public Label label74;

        public NumericUpDown Level1numericUpDown9;

        private Label label78;

        public NumericUpDown Level2numericUpDown10;

        private Label label79;

        public NumericUpDown Level3numericUpDown8;

        private Label label77;

        public CheckBox checkBox5;

        private GroupBox groupBox18;

        public CheckBox checkBox6;

        public NumericUpDown numericUpDown6;

        public Label label82;

        public Label label81;

        public Label label80;

        public NumericUpDown numericUpDown8;

        private TabPage tabPage19;

        public ComboBox comboBox1kindtag;

        public Label label83;

        private TabPage tabPage20;

        private GroupBox groupBox19;

        public CheckBox checkBox7;

        public NumericUpDown numericUpDown9;

        private Label label84;

        public NumericUpDown numericUpDown10;

        private Label label85;

        public NumericUpDown numericUpDown11;

        private Label label86;

        public NumericUpDown numericUpDown12;

        private Label label90;

        public NumericUpDown numericUpDown15;

        private Label label96;

        public NumericUpDown numericUpDown14;

        private Label label94;

        public NumericUpDown numericUpDown13;

        private Label label92;

        public Button button26;

        public Button button25;

        public Button button24;

        public Button button23;

        public Button button22;

        public Button button21;

        public Button button20;

        public Button button27;

        private TabPage tabPage21;

        private Button button28;

        public ComboBox comboBox1database;

        private Label label87;

        private CheckedListBox checkedListBox1database;

        private Label label88;

        public ComboBox comboBox1name;

        public Label label93;

        public ComboBox comboBox1;

        public Label label95;

        private Button button29;

        private TabPage tabPage22;

        private CheckedListBox checkedListBox1;

        private Label label97;

        private Label label98;

        public ComboBox comboBox3;

        private Button button30;

        private Label label99;

        private TextBox textBox3SQL;

        private Button button31;

        private Label label89;

        private Label label91;

        private Label label100;

        private TabPage tabPage23;

        public Button button32;

        public Button button33;

        public CheckedListBox checkedListBoxTable;

        public Label label101;

        private TabPage tabPage24;

        private Label label105;

        public ComboBox comboBoxPairStyletag;

        private Label label104;

        private Label label103;

        private Label label102;

        public ComboBox comboBoxNormalStyrl;

        public ComboBox comboBoxHightligtStyle;

        public ComboBox comboBoxPairStyle;

        public CheckBox checkBoxXmlStyle;

        public ComboBox modelHeadingcomboBox2;

        public Label label106;

        private Button button34;

        private Button button35;

        private TextBox textBox3;

        private TabPage tabPage25;

        public Button thirdline;

        public Button secondline;

        public Button firstline;

        private Label label107;

        public Label label110;

        public NumericUpDown line3HeightnumericUpDown18;

        public NumericUpDown line2HeightnumericUpDown17;

        public Label label109;

        public NumericUpDown line1HeightnumericUpDown16;

        public Label label108;

        private CheckBox chkboxModelDefault;

        private Button button36;

        public CheckBox distance_checkBox;

        public ComboBox AltcomBox;

        public Label label111;

        public Label label112;

        public ComboBox comboBox2;

        private Button button37;

        private OpenFileDialog openFileDialog1;

        private CheckBox exportDistExcelChk;
        #endregion

        #region 变量名

        public string filename;

        /// <summary>
        /// Starts false, so nothing here marks a workbook as loaded until other code sets it.
        /// </summary>
        public bool isXlsFileOpen = false;





        /// <summary>
        /// Like the other column-index fields it starts at 0, which cannot be told apart from a
        /// real choice of the first column when indexes are zero-based.
        /// </summary>
        public int AltColumn = 0;









        public int dbntplz = 0;




        /// <summary>
        /// Column indexes for line color and width in normal and highlight state; all four start at
        /// 0.
        /// </summary>
        public int NormalLineColorColumn = 0;

        public int NormalLineScaleColumn = 0;

        public int HightlightLineColorColumn = 0;

        public int HightlightScaleColumn = 0;

        /// <summary>
        /// Begins with the quote and bracket that close a Style id attribute, so it goes straight
        /// after an id, and ends inside an open &lt;scale&gt; that NormalIconScald fills; the color
        /// ff00ff00 is opaque green in KML's aabbggrr order.
        /// </summary>
        public string NormalIconColord = "\"><IconStyle><color>ff00ff00</color><scale>";

        /// <summary>
        /// The scale text alone, with no closing tag; the fragment that follows must supply
        /// &lt;/scale&gt; and close the IconStyle.
        /// </summary>
        public string NormalIconScald = "1";

        /// <summary>
        /// Same shape as NormalIconColord; ffff0000 read as aabbggrr is opaque blue.
        /// </summary>
        public string HighlightIconColord = "\"><IconStyle><color>ffff0000</color><scale>";

        /// <summary>
        /// Opens a LabelStyle directly after a Style id, with 80 as the alpha byte (128 of 255,
        /// about half transparent); the open &lt;scale&gt; is closed by a fragment such as
        /// HighlightLabelScaled.
        /// </summary>
        public string HighlightLabelColord = "\"><LabelStyle><color>8000ff00</color><scale>";

        /// <summary>
        /// The normal and highlight defaults hold the same absolute web address, so without other
        /// input both states show the same icon.
        /// </summary>
        public string NormalIconHrefd = "http://code.google.com/earth/images/kml-icons/shapes/placemark_circle_highlight.png";

        public string HighlightIconHrefd = "http://code.google.com/earth/images/kml-icons/shapes/placemark_circle_highlight.png";

        /// <summary>
        /// Finishes a label scale with a leading space, e.g. &lt;scale&gt; 1.0&lt;/scale&gt;, then
        /// closes both the LabelStyle and the Style.
        /// </summary>
        public string NormalLabelScald = " 1.0</scale></LabelStyle></Style>";

        /// <summary>
        /// Despite its name this closes a LabelStyle, and its text is identical to
        /// HighlightLabelScaled.
        /// </summary>
        public string HighlightIconScaled = " 1.2</scale></LabelStyle></Style>";

        /// <summary>
        /// Opening half of a Document and its name element; the name text and &lt;/name&gt; must
        /// follow.
        /// </summary>
        public string dbntplzd = "<Document><name>";

        public string NormalLabelColord = "\"><LabelStyle><color>8000ff00</color><scale>";

        public string HighlightLabelScaled = " 1.2</scale></LabelStyle></Style>";

        public string LonLatColumnd = "</Point></placemark>";

        /// <summary>
        /// Default line color strings in aabbggrr order, 8000ff00 being green at alpha 0x80; the
        /// width defaults stay text so they can be spliced into markup without formatting.
        /// </summary>
        public string NormalLineColorColumnd = "8000ff00";

        public string NormalLineScaleColumnd = "1";

        public string HightlightLineColorColumnd = "8000ff00";

        public string HightlightScaleColumnd = "3";





        /// <summary>
        /// Text accumulators that start empty, so writing them before any rows are processed
        /// produces empty text rather than null.
        /// </summary>
        private string kmldata1 = "";

        private string kmldata2 = "";

        private string kmldata4 = "";

        private string kmldata5 = "";

        private int aa;


        public string modelHeadingText = "0x666240";

        public string advertisementtag = "sssws";

        private double ddd = 0.0;

        private string linename = null;

        /// <summary>
        /// Running distance totals kept on the form, so they carry over between conversions unless
        /// reset.
        /// </summary>
        private double linedistance = 0.0;

        private double starttoenddistance = 0.0;

        private double fulldistance = 0.0;

        private double distancetoend = 0.0;

        public bool isok = false;

        private string kmldata3 = "";

        private int index;

        /// <summary>
        /// KML altitude mode element; clampToGround ignores any altitude in the coordinates, while
        /// relativeToGround in LineHightd1 measures it above the terrain.
        /// </summary>
        public string linemode = "<altitudeMode>clampToGround</altitudeMode>";



        /// <summary>
        /// Both values start with '&gt;' and end with '&lt;', so they equal an element's whole text
        /// as it appears in markup and cannot match part of a longer number.
        /// </summary>
        public string linestyletxt1 = ">0.8  1<";

        public string linestyletxt2 = ">0.8  3<";








        public int modelHeadingIndex = 0;

        public string NormalLineColord = "8000ff00";

        public string NormalLineScaled = "2";

        public string HighlightLineColord = "8000ff00";

        public string HighlightLineScaled = "3";

        /// <summary>
        /// Two of the three mode fields hold clampToGround and one relativeToGround; each is a
        /// complete element ready to insert into a LineString or Polygon.
        /// </summary>
        public string LineHightd = "<altitudeMode>clampToGround</altitudeMode>";

        public string LineHightd1 = "<altitudeMode>relativeToGround</altitudeMode>";

        public string LineHightModed = "<altitudeMode>clampToGround</altitudeMode>";

        public int endLongitudeColumn;

        public int endLatitudeColumn;

        private string firstdescription = "";



        private bool is2 = false;

        private bool is3 = false;

        private bool is1 = false;

        private int columncount;

        private string modelforldertemp = "";

        private string modelforlder = "";

        private string modelcollection = "";

        private string modellatlon;
        /// <summary>
        /// Null until assigned, so indexing it before the save path is split would throw.
        /// </summary>
        private string[] savepathsplit;
        private bool isSameColumAndName = false;
        private int xlscount = 0;

        /// <summary>
        /// Column indexes for the polygon settings, all starting at 0; the strings ending in d
        /// below hold the fallback values.
        /// </summary>
        private int PolygonNameColumn = 0;

        private int PolygonDescrtionColumn = 0;

        private int PolygonOuterCoordnateColumn = 0;

        private int PolygonOuterLineColor = 0;

        private int PolygonOuterLineWidth = 0;

        private int PolygonFillColor = 0;

        private int PolygonAltitude = 0;

        private int kindtag = 0;

        public string PolygonNameColumnd = "";

        public string PolygonDescrtionColumnd = "";

        public string PolygonOuterCoordnateColumnd = "";

        /// <summary>
        /// Opaque green outline at width 3 by default, in aabbggrr order.
        /// </summary>
        public string PolygonOuterLineColord = "ff00ff00";

        public string PolygonOuterLineWidthd = "3";

        /// <summary>
        /// Fill alpha 0x80 is 128 of 255, so the default fill is about half transparent and the
        /// ground under the polygon still shows.
        /// </summary>
        public string PolygonFillColord = "8000ff00";

        /// <summary>
        /// Kept as text so it can be written straight into coordinate strings without number
        /// formatting.
        /// </summary>
        public string PolygonAltituded = "0";

        public int x;

        public int y;

        public int h;

        public int r;

        public int ang;

        public int theta;

        public int downtile;

        public int h_end;

        public double h_default;

        public double r_default;

        public double ang_default;

        public double theta_default;

        public double downtile_default;

        public double h_end_default;

        /// <summary>
        /// Starts empty; coordinate text is appended or assigned by other code before it can form a
        /// polygon boundary.
        /// </summary>
        public string polygoncoordnates = "";

        public string temp1;

        public string temp2;

        public string tempfolder1;

        public string tempfolder2;

        public string tempfolder3;

        public string tempfolder4;

        public float pointarray;

        public int pointcount;

        private string coordsector;

        private string coordsector1;

        private string coordsector2;

        private string datapath;

        private string tempname;

        private DataRow dr;

        private DataRow drnew;

        private string[] datashema;

        /// <summary>
        /// Coordinates kept as strings, so comparing old and new values compares text: "120.0" and
        /// "120" count as different.
        /// </summary>
        private string newLon;

        private string newlat;

        private string oldLon;

        private string oldLat;

        private string newLonLat;
        #endregion

    }
}
