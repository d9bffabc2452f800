namespace KML处理专家
{
    partial class EXCEL和KML相互转换
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button20 = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.button23 = new System.Windows.Forms.Button();
            this.button24 = new System.Windows.Forms.Button();
            this.button25 = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.超级kml转excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新版kml转excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开kmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excel转kmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.本软件导出的excel逆向转换kmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excel转kml专家适合任何模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量分割kmlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出点文件格式的excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出线文件格式的excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出面文件格式的excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.数据处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点连成线ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点连成多段线ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点连成面ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML线拆成点ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML面拆成点ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML线分解成多条线ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML面分解成多条线ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML线输出缓冲线ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML转ACCESSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点导入ACCESSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML线导入ACCESSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML面导入ACCESSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML转3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点转3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML转MIFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML点转MIFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML线转MIFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kML面转MIFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.批量处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kmlkmz批量转accessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kmlkmz批量转excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于我们ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.numberofpointtextBox3 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numberoflinetextBox4 = new System.Windows.Forms.TextBox();
            this.numberoflinearringtextBox5 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dataGridView5 = new System.Windows.Forms.DataGridView();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(444, 588);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(332, 39);
            this.textBox1.TabIndex = 19;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(46, 588);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(474, 39);
            this.textBox2.TabIndex = 20;
            // 
            // button20
            // 
            this.button20.Location = new System.Drawing.Point(804, 568);
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size(68, 32);
            this.button20.TabIndex = 21;
            this.button20.Text = "查找定位";
            this.button20.UseVisualStyleBackColor = true;
            this.button20.Click += new System.EventHandler(this.button20_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dataGridView1.Location = new System.Drawing.Point(362, 602);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(575, 48);
            this.dataGridView1.TabIndex = 23;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point(641, 563);
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size(69, 33);
            this.button23.TabIndex = 25;
            this.button23.Text = "更改数据库";
            this.button23.UseVisualStyleBackColor = true;
            this.button23.Click += new System.EventHandler(this.button23_Click);
            // 
            // button24
            // 
            this.button24.Location = new System.Drawing.Point(606, 602);
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size(71, 34);
            this.button24.TabIndex = 26;
            this.button24.Text = "button24";
            this.button24.UseVisualStyleBackColor = true;
            this.button24.Click += new System.EventHandler(this.button24_Click);
            // 
            // button25
            // 
            this.button25.Location = new System.Drawing.Point(716, 564);
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size(71, 32);
            this.button25.TabIndex = 27;
            this.button25.Text = "新版KML转EXCEL";
            this.button25.UseVisualStyleBackColor = true;
            this.button25.Click += new System.EventHandler(this.button25_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem,
            this.导出ToolStripMenuItem,
            this.数据处理ToolStripMenuItem,
            this.kML转ACCESSToolStripMenuItem,
            this.kML转3DToolStripMenuItem,
            this.kML转MIFToolStripMenuItem,
            this.批量处理ToolStripMenuItem,
            this.关于我们ToolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(730, 25);
            this.menuStrip1.TabIndex = 28;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.超级kml转excelToolStripMenuItem,
            this.新版kml转excelToolStripMenuItem,
            this.打开kmlToolStripMenuItem,
            this.excel转kmlToolStripMenuItem,
            this.批量分割kmlToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // 超级kml转excelToolStripMenuItem
            // 
            this.超级kml转excelToolStripMenuItem.Name = "超级kml转excelToolStripMenuItem";
            this.超级kml转excelToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.超级kml转excelToolStripMenuItem.Text = "超级kml转excel";
            this.超级kml转excelToolStripMenuItem.Click += new System.EventHandler(this.超级kml转excelToolStripMenuItem_Click);
            // 
            // 新版kml转excelToolStripMenuItem
            // 
            this.新版kml转excelToolStripMenuItem.Name = "新版kml转excelToolStripMenuItem";
            this.新版kml转excelToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.新版kml转excelToolStripMenuItem.Text = "新版kml转excel";
            this.新版kml转excelToolStripMenuItem.Click += new System.EventHandler(this.新版kml转excelToolStripMenuItem_Click);
            // 
            // 打开kmlToolStripMenuItem
            // 
            this.打开kmlToolStripMenuItem.Name = "打开kmlToolStripMenuItem";
            this.打开kmlToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.打开kmlToolStripMenuItem.Text = "旧版kml转excel";
            this.打开kmlToolStripMenuItem.Click += new System.EventHandler(this.打开kmlToolStripMenuItem_Click);
            // 
            // excel转kmlToolStripMenuItem
            // 
            this.excel转kmlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.本软件导出的excel逆向转换kmlToolStripMenuItem,
            this.excel转kml专家适合任何模板ToolStripMenuItem});
            this.excel转kmlToolStripMenuItem.Name = "excel转kmlToolStripMenuItem";
            this.excel转kmlToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.excel转kmlToolStripMenuItem.Text = "excel转kml";
            this.excel转kmlToolStripMenuItem.Click += new System.EventHandler(this.excel转kmlToolStripMenuItem_Click);
            // 
            // 本软件导出的excel逆向转换kmlToolStripMenuItem
            // 
            this.本软件导出的excel逆向转换kmlToolStripMenuItem.Name = "本软件导出的excel逆向转换kmlToolStripMenuItem";
            this.本软件导出的excel逆向转换kmlToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.本软件导出的excel逆向转换kmlToolStripMenuItem.Text = "新版导出的excel逆向转成kml";
            this.本软件导出的excel逆向转换kmlToolStripMenuItem.Click += new System.EventHandler(this.本软件导出的excel逆向转换kmlToolStripMenuItem_Click);
            // 
            // excel转kml专家适合任何模板ToolStripMenuItem
            // 
            this.excel转kml专家适合任何模板ToolStripMenuItem.Name = "excel转kml专家适合任何模板ToolStripMenuItem";
            this.excel转kml专家适合任何模板ToolStripMenuItem.Size = new System.Drawing.Size(237, 22);
            this.excel转kml专家适合任何模板ToolStripMenuItem.Text = "excel转kml专家,适合任何模板";
            this.excel转kml专家适合任何模板ToolStripMenuItem.Click += new System.EventHandler(this.excel转kml专家适合任何模板ToolStripMenuItem_Click);
            // 
            // 批量分割kmlToolStripMenuItem
            // 
            this.批量分割kmlToolStripMenuItem.Name = "批量分割kmlToolStripMenuItem";
            this.批量分割kmlToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.批量分割kmlToolStripMenuItem.Text = "批量分割kml";
            this.批量分割kmlToolStripMenuItem.Click += new System.EventHandler(this.批量分割kmlToolStripMenuItem_Click);
            // 
            // 导出ToolStripMenuItem
            // 
            this.导出ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出点文件格式的excelToolStripMenuItem,
            this.导出线文件格式的excelToolStripMenuItem,
            this.导出面文件格式的excelToolStripMenuItem});
            this.导出ToolStripMenuItem.Name = "导出ToolStripMenuItem";
            this.导出ToolStripMenuItem.Size = new System.Drawing.Size(73, 21);
            this.导出ToolStripMenuItem.Text = "导出excel";
            // 
            // 导出点文件格式的excelToolStripMenuItem
            // 
            this.导出点文件格式的excelToolStripMenuItem.Name = "导出点文件格式的excelToolStripMenuItem";
            this.导出点文件格式的excelToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.导出点文件格式的excelToolStripMenuItem.Text = "导出点文件格式的excel";
            this.导出点文件格式的excelToolStripMenuItem.Click += new System.EventHandler(this.导出点文件格式的excelToolStripMenuItem_Click);
            // 
            // 导出线文件格式的excelToolStripMenuItem
            // 
            this.导出线文件格式的excelToolStripMenuItem.Name = "导出线文件格式的excelToolStripMenuItem";
            this.导出线文件格式的excelToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.导出线文件格式的excelToolStripMenuItem.Text = "导出线文件格式的excel";
            this.导出线文件格式的excelToolStripMenuItem.Click += new System.EventHandler(this.导出线文件格式的excelToolStripMenuItem_Click);
            // 
            // 导出面文件格式的excelToolStripMenuItem
            // 
            this.导出面文件格式的excelToolStripMenuItem.Name = "导出面文件格式的excelToolStripMenuItem";
            this.导出面文件格式的excelToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.导出面文件格式的excelToolStripMenuItem.Text = "导出面文件格式的excel";
            this.导出面文件格式的excelToolStripMenuItem.Click += new System.EventHandler(this.导出面文件格式的excelToolStripMenuItem_Click);
            // 
            // 数据处理ToolStripMenuItem
            // 
            this.数据处理ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kML点连成线ToolStripMenuItem,
            this.kML点连成多段线ToolStripMenuItem,
            this.kML点连成面ToolStripMenuItem,
            this.kML线拆成点ToolStripMenuItem,
            this.kML面拆成点ToolStripMenuItem,
            this.kML线分解成多条线ToolStripMenuItem,
            this.kML面分解成多条线ToolStripMenuItem,
            this.kML线输出缓冲线ToolStripMenuItem});
            this.数据处理ToolStripMenuItem.Name = "数据处理ToolStripMenuItem";
            this.数据处理ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.数据处理ToolStripMenuItem.Text = "数据处理";
            // 
            // kML点连成线ToolStripMenuItem
            // 
            this.kML点连成线ToolStripMenuItem.Name = "kML点连成线ToolStripMenuItem";
            this.kML点连成线ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML点连成线ToolStripMenuItem.Text = "KML点连成线";
            this.kML点连成线ToolStripMenuItem.Click += new System.EventHandler(this.kML点连成线ToolStripMenuItem_Click);
            // 
            // kML点连成多段线ToolStripMenuItem
            // 
            this.kML点连成多段线ToolStripMenuItem.Name = "kML点连成多段线ToolStripMenuItem";
            this.kML点连成多段线ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML点连成多段线ToolStripMenuItem.Text = "KML点连成多段线";
            this.kML点连成多段线ToolStripMenuItem.Click += new System.EventHandler(this.kML点连成多段线ToolStripMenuItem_Click);
            // 
            // kML点连成面ToolStripMenuItem
            // 
            this.kML点连成面ToolStripMenuItem.Name = "kML点连成面ToolStripMenuItem";
            this.kML点连成面ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML点连成面ToolStripMenuItem.Text = "KML点连成面";
            this.kML点连成面ToolStripMenuItem.Click += new System.EventHandler(this.kML点连成面ToolStripMenuItem_Click);
            // 
            // kML线拆成点ToolStripMenuItem
            // 
            this.kML线拆成点ToolStripMenuItem.Name = "kML线拆成点ToolStripMenuItem";
            this.kML线拆成点ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML线拆成点ToolStripMenuItem.Text = "KML线拆成点";
            this.kML线拆成点ToolStripMenuItem.Click += new System.EventHandler(this.kML线拆成点ToolStripMenuItem_Click);
            // 
            // kML面拆成点ToolStripMenuItem
            // 
            this.kML面拆成点ToolStripMenuItem.Name = "kML面拆成点ToolStripMenuItem";
            this.kML面拆成点ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML面拆成点ToolStripMenuItem.Text = "KML面拆成点";
            this.kML面拆成点ToolStripMenuItem.Click += new System.EventHandler(this.kML面拆成点ToolStripMenuItem_Click);
            // 
            // kML线分解成多条线ToolStripMenuItem
            // 
            this.kML线分解成多条线ToolStripMenuItem.Name = "kML线分解成多条线ToolStripMenuItem";
            this.kML线分解成多条线ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML线分解成多条线ToolStripMenuItem.Text = "KML线分解成多条线";
            this.kML线分解成多条线ToolStripMenuItem.Click += new System.EventHandler(this.kML线分解成多条线ToolStripMenuItem_Click);
            // 
            // kML面分解成多条线ToolStripMenuItem
            // 
            this.kML面分解成多条线ToolStripMenuItem.Name = "kML面分解成多条线ToolStripMenuItem";
            this.kML面分解成多条线ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML面分解成多条线ToolStripMenuItem.Text = "KML面分解成多条线";
            this.kML面分解成多条线ToolStripMenuItem.Click += new System.EventHandler(this.kML面分解成多条线ToolStripMenuItem_Click);
            // 
            // kML线输出缓冲线ToolStripMenuItem
            // 
            this.kML线输出缓冲线ToolStripMenuItem.Name = "kML线输出缓冲线ToolStripMenuItem";
            this.kML线输出缓冲线ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.kML线输出缓冲线ToolStripMenuItem.Text = "KML线输出缓冲线";
            this.kML线输出缓冲线ToolStripMenuItem.Click += new System.EventHandler(this.kML线输出缓冲线ToolStripMenuItem_Click);
            // 
            // kML转ACCESSToolStripMenuItem
            // 
            this.kML转ACCESSToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kML点导入ACCESSToolStripMenuItem,
            this.kML线导入ACCESSToolStripMenuItem,
            this.kML面导入ACCESSToolStripMenuItem});
            this.kML转ACCESSToolStripMenuItem.Name = "kML转ACCESSToolStripMenuItem";
            this.kML转ACCESSToolStripMenuItem.Size = new System.Drawing.Size(103, 21);
            this.kML转ACCESSToolStripMenuItem.Text = "KML转ACCESS";
            // 
            // kML点导入ACCESSToolStripMenuItem
            // 
            this.kML点导入ACCESSToolStripMenuItem.Name = "kML点导入ACCESSToolStripMenuItem";
            this.kML点导入ACCESSToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.kML点导入ACCESSToolStripMenuItem.Text = "KML点导入ACCESS";
            this.kML点导入ACCESSToolStripMenuItem.Click += new System.EventHandler(this.kML点导入ACCESSToolStripMenuItem_Click);
            // 
            // kML线导入ACCESSToolStripMenuItem
            // 
            this.kML线导入ACCESSToolStripMenuItem.Name = "kML线导入ACCESSToolStripMenuItem";
            this.kML线导入ACCESSToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.kML线导入ACCESSToolStripMenuItem.Text = "KML线导入ACCESS";
            this.kML线导入ACCESSToolStripMenuItem.Click += new System.EventHandler(this.kML线导入ACCESSToolStripMenuItem_Click);
            // 
            // kML面导入ACCESSToolStripMenuItem
            // 
            this.kML面导入ACCESSToolStripMenuItem.Name = "kML面导入ACCESSToolStripMenuItem";
            this.kML面导入ACCESSToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.kML面导入ACCESSToolStripMenuItem.Text = "KML面导入ACCESS";
            this.kML面导入ACCESSToolStripMenuItem.Click += new System.EventHandler(this.kML面导入ACCESSToolStripMenuItem_Click);
            // 
            // kML转3DToolStripMenuItem
            // 
            this.kML转3DToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kML点转3DToolStripMenuItem});
            this.kML转3DToolStripMenuItem.Name = "kML转3DToolStripMenuItem";
            this.kML转3DToolStripMenuItem.Size = new System.Drawing.Size(74, 21);
            this.kML转3DToolStripMenuItem.Text = "KML转3D";
            // 
            // kML点转3DToolStripMenuItem
            // 
            this.kML点转3DToolStripMenuItem.Name = "kML点转3DToolStripMenuItem";
            this.kML点转3DToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.kML点转3DToolStripMenuItem.Text = "KML点转3D";
            this.kML点转3DToolStripMenuItem.Click += new System.EventHandler(this.kML点转3DToolStripMenuItem_Click);
            // 
            // kML转MIFToolStripMenuItem
            // 
            this.kML转MIFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kML点转MIFToolStripMenuItem,
            this.kML线转MIFToolStripMenuItem,
            this.kML面转MIFToolStripMenuItem});
            this.kML转MIFToolStripMenuItem.Name = "kML转MIFToolStripMenuItem";
            this.kML转MIFToolStripMenuItem.Size = new System.Drawing.Size(80, 21);
            this.kML转MIFToolStripMenuItem.Text = "KML转MIF";
            // 
            // kML点转MIFToolStripMenuItem
            // 
            this.kML点转MIFToolStripMenuItem.Name = "kML点转MIFToolStripMenuItem";
            this.kML点转MIFToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.kML点转MIFToolStripMenuItem.Text = "KML点转MIF";
            this.kML点转MIFToolStripMenuItem.Click += new System.EventHandler(this.kML点转MIFToolStripMenuItem_Click);
            // 
            // kML线转MIFToolStripMenuItem
            // 
            this.kML线转MIFToolStripMenuItem.Name = "kML线转MIFToolStripMenuItem";
            this.kML线转MIFToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.kML线转MIFToolStripMenuItem.Text = "KML线转MIF";
            this.kML线转MIFToolStripMenuItem.Click += new System.EventHandler(this.kML线转MIFToolStripMenuItem_Click);
            // 
            // kML面转MIFToolStripMenuItem
            // 
            this.kML面转MIFToolStripMenuItem.Name = "kML面转MIFToolStripMenuItem";
            this.kML面转MIFToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.kML面转MIFToolStripMenuItem.Text = "KML面转MIF";
            this.kML面转MIFToolStripMenuItem.Click += new System.EventHandler(this.kML面转MIFToolStripMenuItem_Click);
            // 
            // 批量处理ToolStripMenuItem
            // 
            this.批量处理ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kmlkmz批量转accessToolStripMenuItem,
            this.kmlkmz批量转excelToolStripMenuItem});
            this.批量处理ToolStripMenuItem.Name = "批量处理ToolStripMenuItem";
            this.批量处理ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.批量处理ToolStripMenuItem.Text = "批量处理";
            this.批量处理ToolStripMenuItem.Click += new System.EventHandler(this.批量处理ToolStripMenuItem_Click);
            // 
            // kmlkmz批量转accessToolStripMenuItem
            // 
            this.kmlkmz批量转accessToolStripMenuItem.Name = "kmlkmz批量转accessToolStripMenuItem";
            this.kmlkmz批量转accessToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.kmlkmz批量转accessToolStripMenuItem.Text = "kml\\kmz批量转access";
            this.kmlkmz批量转accessToolStripMenuItem.Click += new System.EventHandler(this.kmlkmz批量转accessToolStripMenuItem_Click);
            // 
            // kmlkmz批量转excelToolStripMenuItem
            // 
            this.kmlkmz批量转excelToolStripMenuItem.Name = "kmlkmz批量转excelToolStripMenuItem";
            this.kmlkmz批量转excelToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.kmlkmz批量转excelToolStripMenuItem.Text = "kml\\kmz批量转excel";
            this.kmlkmz批量转excelToolStripMenuItem.Click += new System.EventHandler(this.kmlkmz批量转excelToolStripMenuItem_Click);
            // 
            // 关于我们ToolStripMenuItem1
            // 
            this.关于我们ToolStripMenuItem1.Name = "关于我们ToolStripMenuItem1";
            this.关于我们ToolStripMenuItem1.Size = new System.Drawing.Size(68, 21);
            this.关于我们ToolStripMenuItem1.Text = "关于我们";
            this.关于我们ToolStripMenuItem1.Click += new System.EventHandler(this.关于我们ToolStripMenuItem1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 29;
            this.label1.Text = "此文件包含点数：";
            // 
            // numberofpointtextBox3
            // 
            this.numberofpointtextBox3.Location = new System.Drawing.Point(132, 39);
            this.numberofpointtextBox3.Name = "numberofpointtextBox3";
            this.numberofpointtextBox3.Size = new System.Drawing.Size(51, 21);
            this.numberofpointtextBox3.TabIndex = 30;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(209, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 31;
            this.label2.Text = "此文件包含线数：";
            // 
            // numberoflinetextBox4
            // 
            this.numberoflinetextBox4.Location = new System.Drawing.Point(316, 39);
            this.numberoflinetextBox4.Name = "numberoflinetextBox4";
            this.numberoflinetextBox4.Size = new System.Drawing.Size(51, 21);
            this.numberoflinetextBox4.TabIndex = 32;
            // 
            // numberoflinearringtextBox5
            // 
            this.numberoflinearringtextBox5.Location = new System.Drawing.Point(492, 39);
            this.numberoflinearringtextBox5.Name = "numberoflinearringtextBox5";
            this.numberoflinearringtextBox5.Size = new System.Drawing.Size(51, 21);
            this.numberoflinearringtextBox5.TabIndex = 34;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(385, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 33;
            this.label3.Text = "此文件包含面数：";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(410, 612);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(190, 24);
            this.label4.TabIndex = 35;
            this.label4.Text = "当前access数据库路径：";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(316, 602);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(343, 144);
            this.treeView1.TabIndex = 36;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(576, 28);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(84, 16);
            this.checkBox1.TabIndex = 37;
            this.checkBox1.Text = "度分秒格式";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(894, 573);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 38;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(683, 610);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox3.Size = new System.Drawing.Size(304, 144);
            this.textBox3.TabIndex = 39;
            // 
            // dataGridView2
            // 
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(211, 588);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowTemplate.Height = 23;
            this.dataGridView2.Size = new System.Drawing.Size(240, 138);
            this.dataGridView2.TabIndex = 40;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 66);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(662, 354);
            this.tabControl1.TabIndex = 41;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dataGridView3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(654, 328);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "点数据";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dataGridView3
            // 
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Location = new System.Drawing.Point(6, 6);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.RowTemplate.Height = 23;
            this.dataGridView3.Size = new System.Drawing.Size(647, 316);
            this.dataGridView3.TabIndex = 0;
            this.dataGridView3.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView3_CellContentClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridView4);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(654, 328);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "线数据";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridView4
            // 
            this.dataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView4.Location = new System.Drawing.Point(3, 9);
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.RowTemplate.Height = 23;
            this.dataGridView4.Size = new System.Drawing.Size(647, 313);
            this.dataGridView4.TabIndex = 1;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dataGridView5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(654, 328);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "多边形数据";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dataGridView5
            // 
            this.dataGridView5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView5.Location = new System.Drawing.Point(3, 6);
            this.dataGridView5.Name = "dataGridView5";
            this.dataGridView5.RowTemplate.Height = 23;
            this.dataGridView5.Size = new System.Drawing.Size(647, 313);
            this.dataGridView5.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(83, 457);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 42;
            this.button2.Text = "导出点";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(179, 457);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 43;
            this.button3.Text = "导出线";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(591, 457);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 44;
            this.button4.Text = "导出多边形";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Location = new System.Drawing.Point(576, 51);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(90, 16);
            this.checkBox2.TabIndex = 45;
            this.checkBox2.Text = "cj20转wgs84";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(277, 457);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 46;
            this.button5.Text = "导出线表";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click_1);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(501, 457);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(75, 23);
            this.button6.TabIndex = 46;
            this.button6.Text = "合成线段表";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click_1);
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(119, 430);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(551, 21);
            this.textBox4.TabIndex = 47;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 433);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 48;
            this.label5.Text = "当前打开的文件";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(378, 457);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(117, 23);
            this.button7.TabIndex = 49;
            this.button7.Text = "合成线段表去重复";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click_1);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(83, 486);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(75, 23);
            this.button8.TabIndex = 50;
            this.button8.Text = "导出sqlite";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click_1);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(378, 486);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(117, 23);
            this.button9.TabIndex = 51;
            this.button9.Text = "导出Rmap数据库";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click_1);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(179, 486);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(95, 23);
            this.button10.TabIndex = 52;
            this.button10.Text = "导出点去重复";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click_1);
            // 
            // EXCEL和KML相互转换
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(730, 535);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numberoflinearringtextBox5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numberoflinetextBox4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numberofpointtextBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button25);
            this.Controls.Add(this.button24);
            this.Controls.Add(this.button23);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button20);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "EXCEL和KML相互转换";
            this.Text = "kml、excel相互转换，完全可逆QQ：123456789";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开kmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出点文件格式的excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出线文件格式的excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出面文件格式的excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 数据处理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点连成线ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点连成多段线ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点连成面ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML线拆成点ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML面拆成点ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML线分解成多条线ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML面分解成多条线ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML转ACCESSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点导入ACCESSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML线导入ACCESSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML面导入ACCESSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML转MIFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点转MIFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML线转MIFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML面转MIFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML转3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kML点转3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量处理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kmlkmz批量转accessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 批量分割kmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新版kml转excelToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox numberofpointtextBox3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox numberoflinetextBox4;
        private System.Windows.Forms.TextBox numberoflinearringtextBox5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem excel转kmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 本软件导出的excel逆向转换kmlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excel转kml专家适合任何模板ToolStripMenuItem;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem 关于我们ToolStripMenuItem1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ToolStripMenuItem kML线输出缓冲线ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem kmlkmz批量转excelToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.ToolStripMenuItem 超级kml转excelToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dataGridView3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dataGridView4;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView dataGridView5;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
    }
}
