namespace ZendeRio
{
    partial class Prijenosnica
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Prijenosnica));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.rbPoSifri = new System.Windows.Forms.RadioButton();
            this.rbPoNazivu = new System.Windows.Forms.RadioButton();
            this.rbPoDobav = new System.Windows.Forms.RadioButton();
            this.rbPoProiz = new System.Windows.Forms.RadioButton();
            this.tbBC = new System.Windows.Forms.TextBox();
            this.nudKolicina = new System.Windows.Forms.NumericUpDown();
            this.tbSifra = new System.Windows.Forms.TextBox();
            this.gbEdit = new System.Windows.Forms.GroupBox();
            this.btnOtkazi = new System.Windows.Forms.Button();
            this.btnSpremi = new System.Windows.Forms.Button();
            this.tbArtikal = new System.Windows.Forms.TextBox();
            this.gbUnos = new System.Windows.Forms.GroupBox();
            this.btnIzmijeni = new System.Windows.Forms.Button();
            this.dgPrijenosnica = new System.Windows.Forms.DataGridView();
            this.rbGrupa = new System.Windows.Forms.RadioButton();
            this.gbArtikal = new System.Windows.Forms.GroupBox();
            this.tbBCA = new System.Windows.Forms.TextBox();
            this.rbIzdato = new System.Windows.Forms.RadioButton();
            this.t1 = new System.Windows.Forms.Timer(this.components);
            this.l1 = new System.Windows.Forms.Label();
            this.bgwZavrsi = new System.ComponentModel.BackgroundWorker();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.btnZavrsi = new System.Windows.Forms.Button();
            this.gbKontrole = new System.Windows.Forms.GroupBox();
            this.btnTastatura = new System.Windows.Forms.Button();
            this.ssInfo = new System.Windows.Forms.StatusStrip();
            this.lblDocInfo = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.nudKolicina)).BeginInit();
            this.gbEdit.SuspendLayout();
            this.gbUnos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrijenosnica)).BeginInit();
            this.gbArtikal.SuspendLayout();
            this.gbKontrole.SuspendLayout();
            this.ssInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbPoSifri
            // 
            this.rbPoSifri.AutoSize = true;
            this.rbPoSifri.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbPoSifri.Location = new System.Drawing.Point(9, 19);
            this.rbPoSifri.Name = "rbPoSifri";
            this.rbPoSifri.Size = new System.Drawing.Size(69, 28);
            this.rbPoSifri.TabIndex = 93;
            this.rbPoSifri.Text = "Šifra";
            this.rbPoSifri.UseVisualStyleBackColor = true;
            this.rbPoSifri.CheckedChanged += new System.EventHandler(this.rbPoSifri_CheckedChanged);
            this.rbPoSifri.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbPoSifri_MouseDown);
            // 
            // rbPoNazivu
            // 
            this.rbPoNazivu.AutoSize = true;
            this.rbPoNazivu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbPoNazivu.Location = new System.Drawing.Point(84, 19);
            this.rbPoNazivu.Name = "rbPoNazivu";
            this.rbPoNazivu.Size = new System.Drawing.Size(79, 28);
            this.rbPoNazivu.TabIndex = 92;
            this.rbPoNazivu.Text = "Naziv";
            this.rbPoNazivu.UseVisualStyleBackColor = true;
            this.rbPoNazivu.CheckedChanged += new System.EventHandler(this.rbPoNazivu_CheckedChanged);
            this.rbPoNazivu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbPoNazivu_MouseDown);
            // 
            // rbPoDobav
            // 
            this.rbPoDobav.AutoSize = true;
            this.rbPoDobav.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbPoDobav.Location = new System.Drawing.Point(256, 19);
            this.rbPoDobav.Name = "rbPoDobav";
            this.rbPoDobav.Size = new System.Drawing.Size(93, 28);
            this.rbPoDobav.TabIndex = 91;
            this.rbPoDobav.Text = "Dobav.";
            this.rbPoDobav.UseVisualStyleBackColor = true;
            this.rbPoDobav.CheckedChanged += new System.EventHandler(this.rbPoDobav_CheckedChanged);
            this.rbPoDobav.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbPoDobav_MouseDown);
            // 
            // rbPoProiz
            // 
            this.rbPoProiz.AutoSize = true;
            this.rbPoProiz.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbPoProiz.Location = new System.Drawing.Point(169, 19);
            this.rbPoProiz.Name = "rbPoProiz";
            this.rbPoProiz.Size = new System.Drawing.Size(81, 28);
            this.rbPoProiz.TabIndex = 90;
            this.rbPoProiz.Text = "Proiz.";
            this.rbPoProiz.UseVisualStyleBackColor = true;
            this.rbPoProiz.CheckedChanged += new System.EventHandler(this.rbPoProiz_CheckedChanged);
            this.rbPoProiz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbPoProiz_MouseDown);
            // 
            // tbBC
            // 
            this.tbBC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBC.Font = new System.Drawing.Font("Microsoft Sans Serif", 40F, System.Drawing.FontStyle.Bold);
            this.tbBC.Location = new System.Drawing.Point(6, 14);
            this.tbBC.Name = "tbBC";
            this.tbBC.Size = new System.Drawing.Size(396, 68);
            this.tbBC.TabIndex = 0;
            this.tbBC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBC_KeyDown);
            // 
            // nudKolicina
            // 
            this.nudKolicina.Font = new System.Drawing.Font("Microsoft Sans Serif", 40F, System.Drawing.FontStyle.Bold);
            this.nudKolicina.Location = new System.Drawing.Point(6, 13);
            this.nudKolicina.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudKolicina.Name = "nudKolicina";
            this.nudKolicina.Size = new System.Drawing.Size(249, 68);
            this.nudKolicina.TabIndex = 3;
            this.nudKolicina.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudKolicina.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudKolicina_KeyDown);
            this.nudKolicina.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudKolicina_KeyPress);
            this.nudKolicina.Leave += new System.EventHandler(this.nudKolicina_Leave);
            // 
            // tbSifra
            // 
            this.tbSifra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSifra.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.tbSifra.Location = new System.Drawing.Point(5, 12);
            this.tbSifra.Multiline = true;
            this.tbSifra.Name = "tbSifra";
            this.tbSifra.ReadOnly = true;
            this.tbSifra.Size = new System.Drawing.Size(611, 33);
            this.tbSifra.TabIndex = 96;
            // 
            // gbEdit
            // 
            this.gbEdit.Controls.Add(this.btnOtkazi);
            this.gbEdit.Controls.Add(this.btnSpremi);
            this.gbEdit.Controls.Add(this.nudKolicina);
            this.gbEdit.Enabled = false;
            this.gbEdit.Location = new System.Drawing.Point(500, 3);
            this.gbEdit.Name = "gbEdit";
            this.gbEdit.Size = new System.Drawing.Size(409, 92);
            this.gbEdit.TabIndex = 100;
            this.gbEdit.TabStop = false;
            // 
            // btnOtkazi
            // 
            this.btnOtkazi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOtkazi.ForeColor = System.Drawing.Color.Red;
            this.btnOtkazi.Image = ((System.Drawing.Image)(resources.GetObject("btnOtkazi.Image")));
            this.btnOtkazi.Location = new System.Drawing.Point(335, 14);
            this.btnOtkazi.Name = "btnOtkazi";
            this.btnOtkazi.Size = new System.Drawing.Size(68, 68);
            this.btnOtkazi.TabIndex = 5;
            this.btnOtkazi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOtkazi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOtkazi.UseVisualStyleBackColor = true;
            this.btnOtkazi.Click += new System.EventHandler(this.btnOtkazi_Click);
            this.btnOtkazi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnOtkazi_KeyDown);
            // 
            // btnSpremi
            // 
            this.btnSpremi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSpremi.ForeColor = System.Drawing.Color.Green;
            this.btnSpremi.Image = ((System.Drawing.Image)(resources.GetObject("btnSpremi.Image")));
            this.btnSpremi.Location = new System.Drawing.Point(261, 13);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new System.Drawing.Size(68, 68);
            this.btnSpremi.TabIndex = 4;
            this.btnSpremi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSpremi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSpremi.UseVisualStyleBackColor = true;
            this.btnSpremi.Click += new System.EventHandler(this.btnSpremi_Click);
            this.btnSpremi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnSpremi_KeyDown);
            // 
            // tbArtikal
            // 
            this.tbArtikal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArtikal.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold);
            this.tbArtikal.Location = new System.Drawing.Point(5, 51);
            this.tbArtikal.Multiline = true;
            this.tbArtikal.Name = "tbArtikal";
            this.tbArtikal.ReadOnly = true;
            this.tbArtikal.Size = new System.Drawing.Size(611, 143);
            this.tbArtikal.TabIndex = 87;
            this.tbArtikal.SizeChanged += new System.EventHandler(this.tbArtikal_SizeChanged);
            this.tbArtikal.TextChanged += new System.EventHandler(this.tbArtikal_TextChanged);
            // 
            // gbUnos
            // 
            this.gbUnos.Controls.Add(this.btnIzmijeni);
            this.gbUnos.Controls.Add(this.tbBC);
            this.gbUnos.Location = new System.Drawing.Point(12, 3);
            this.gbUnos.Name = "gbUnos";
            this.gbUnos.Size = new System.Drawing.Size(482, 92);
            this.gbUnos.TabIndex = 99;
            this.gbUnos.TabStop = false;
            // 
            // btnIzmijeni
            // 
            this.btnIzmijeni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzmijeni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnIzmijeni.ForeColor = System.Drawing.Color.Blue;
            this.btnIzmijeni.Image = ((System.Drawing.Image)(resources.GetObject("btnIzmijeni.Image")));
            this.btnIzmijeni.Location = new System.Drawing.Point(408, 13);
            this.btnIzmijeni.Name = "btnIzmijeni";
            this.btnIzmijeni.Size = new System.Drawing.Size(68, 68);
            this.btnIzmijeni.TabIndex = 1;
            this.btnIzmijeni.TabStop = false;
            this.btnIzmijeni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnIzmijeni.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnIzmijeni.UseVisualStyleBackColor = true;
            this.btnIzmijeni.Click += new System.EventHandler(this.btnIzmijeni_Click);
            // 
            // dgPrijenosnica
            // 
            this.dgPrijenosnica.AllowUserToAddRows = false;
            this.dgPrijenosnica.AllowUserToDeleteRows = false;
            this.dgPrijenosnica.AllowUserToResizeColumns = false;
            this.dgPrijenosnica.AllowUserToResizeRows = false;
            this.dgPrijenosnica.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPrijenosnica.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgPrijenosnica.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgPrijenosnica.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgPrijenosnica.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Mono does not autosize a bound grid's rows and headers, and draws no text that does not fit.
            this.dgPrijenosnica.ColumnHeadersHeight = 40;
            this.dgPrijenosnica.RowTemplate.Height = 40;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgPrijenosnica.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgPrijenosnica.Location = new System.Drawing.Point(12, 352);
            this.dgPrijenosnica.MultiSelect = false;
            this.dgPrijenosnica.Name = "dgPrijenosnica";
            this.dgPrijenosnica.ReadOnly = true;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgPrijenosnica.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgPrijenosnica.RowHeadersVisible = false;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgPrijenosnica.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgPrijenosnica.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPrijenosnica.Size = new System.Drawing.Size(1040, 280);
            this.dgPrijenosnica.TabIndex = 101;
            this.dgPrijenosnica.TabStop = false;
            this.dgPrijenosnica.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgPrijenosnica_CellMouseClick);
            this.dgPrijenosnica.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgPrijenosnica_CellMouseDoubleClick);
            this.dgPrijenosnica.SelectionChanged += new System.EventHandler(this.dgPrijenosnica_SelectionChanged);
            this.dgPrijenosnica.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgPrijenosnica_MouseDown);
            // 
            // rbGrupa
            // 
            this.rbGrupa.AutoSize = true;
            this.rbGrupa.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbGrupa.Location = new System.Drawing.Point(355, 19);
            this.rbGrupa.Name = "rbGrupa";
            this.rbGrupa.Size = new System.Drawing.Size(85, 28);
            this.rbGrupa.TabIndex = 103;
            this.rbGrupa.Text = "Grupa";
            this.rbGrupa.UseVisualStyleBackColor = true;
            this.rbGrupa.CheckedChanged += new System.EventHandler(this.rbGrupa_CheckedChanged);
            this.rbGrupa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbGrupa_MouseDown);
            // 
            // gbArtikal
            // 
            this.gbArtikal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbArtikal.Controls.Add(this.tbBCA);
            this.gbArtikal.Controls.Add(this.tbArtikal);
            this.gbArtikal.Controls.Add(this.tbSifra);
            this.gbArtikal.Enabled = false;
            this.gbArtikal.Location = new System.Drawing.Point(12, 95);
            this.gbArtikal.Name = "gbArtikal";
            this.gbArtikal.Size = new System.Drawing.Size(897, 200);
            this.gbArtikal.TabIndex = 101;
            this.gbArtikal.TabStop = false;
            // 
            // tbBCA
            // 
            this.tbBCA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.tbBCA.Location = new System.Drawing.Point(622, 12);
            this.tbBCA.Multiline = true;
            this.tbBCA.Name = "tbBCA";
            this.tbBCA.ReadOnly = true;
            this.tbBCA.Size = new System.Drawing.Size(269, 182);
            this.tbBCA.TabIndex = 97;
            this.tbBCA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // rbIzdato
            // 
            this.rbIzdato.AutoSize = true;
            this.rbIzdato.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbIzdato.Location = new System.Drawing.Point(446, 19);
            this.rbIzdato.Name = "rbIzdato";
            this.rbIzdato.Size = new System.Drawing.Size(83, 28);
            this.rbIzdato.TabIndex = 104;
            this.rbIzdato.Text = "Izdato";
            this.rbIzdato.UseVisualStyleBackColor = true;
            this.rbIzdato.CheckedChanged += new System.EventHandler(this.rbIzdato_CheckedChanged);
            this.rbIzdato.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbIzdato_MouseDown);
            // 
            // t1
            // 
            this.t1.Interval = 1000;
            this.t1.Tick += new System.EventHandler(this.t1_Tick);
            // 
            // l1
            // 
            this.l1.AutoSize = true;
            this.l1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.l1.Location = new System.Drawing.Point(534, 19);
            this.l1.Name = "l1";
            this.l1.Size = new System.Drawing.Size(24, 24);
            this.l1.TabIndex = 105;
            this.l1.Text = "▲";
            this.l1.TextChanged += new System.EventHandler(this.l1_TextChanged);
            // 
            // bgwZavrsi
            // 
            this.bgwZavrsi.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwZavrsi_DoWork);
            this.bgwZavrsi.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwZavrsi_RunWorkerCompleted);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzlaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnIzlaz.ForeColor = System.Drawing.Color.Green;
            this.btnIzlaz.Image = global::ZendeRio.Properties.Resources.Exit64;
            this.btnIzlaz.Location = new System.Drawing.Point(915, 7);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(137, 88);
            this.btnIzlaz.TabIndex = 106;
            this.btnIzlaz.TabStop = false;
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new System.EventHandler(this.btnIzlaz_Click);
            // 
            // btnZavrsi
            // 
            this.btnZavrsi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZavrsi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnZavrsi.ForeColor = System.Drawing.Color.Green;
            this.btnZavrsi.Image = global::ZendeRio.Properties.Resources.Complete64;
            this.btnZavrsi.Location = new System.Drawing.Point(915, 101);
            this.btnZavrsi.Name = "btnZavrsi";
            this.btnZavrsi.Size = new System.Drawing.Size(137, 100);
            this.btnZavrsi.TabIndex = 91;
            this.btnZavrsi.TabStop = false;
            this.btnZavrsi.UseVisualStyleBackColor = true;
            this.btnZavrsi.Click += new System.EventHandler(this.btnZavrsi_Click);
            this.btnZavrsi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZavrsi_MouseDown);
            this.btnZavrsi.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZavrsi_MouseUp);
            // 
            // gbKontrole
            // 
            this.gbKontrole.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKontrole.Controls.Add(this.rbPoSifri);
            this.gbKontrole.Controls.Add(this.rbPoProiz);
            this.gbKontrole.Controls.Add(this.rbPoDobav);
            this.gbKontrole.Controls.Add(this.l1);
            this.gbKontrole.Controls.Add(this.rbGrupa);
            this.gbKontrole.Controls.Add(this.rbIzdato);
            this.gbKontrole.Controls.Add(this.rbPoNazivu);
            this.gbKontrole.Location = new System.Drawing.Point(12, 295);
            this.gbKontrole.Name = "gbKontrole";
            this.gbKontrole.Size = new System.Drawing.Size(1040, 51);
            this.gbKontrole.TabIndex = 107;
            this.gbKontrole.TabStop = false;
            // 
            // btnTastatura
            // 
            this.btnTastatura.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTastatura.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnTastatura.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnTastatura.Image = ((System.Drawing.Image)(resources.GetObject("btnTastatura.Image")));
            this.btnTastatura.Location = new System.Drawing.Point(915, 207);
            this.btnTastatura.Name = "btnTastatura";
            this.btnTastatura.Size = new System.Drawing.Size(137, 88);
            this.btnTastatura.TabIndex = 108;
            this.btnTastatura.TabStop = false;
            this.btnTastatura.UseVisualStyleBackColor = true;
            this.btnTastatura.Click += new System.EventHandler(this.btnTastatura_Click);
            // 
            // ssInfo
            // 
            this.ssInfo.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ssInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblDocInfo});
            this.ssInfo.Location = new System.Drawing.Point(0, 635);
            this.ssInfo.Name = "ssInfo";
            this.ssInfo.Size = new System.Drawing.Size(1064, 26);
            this.ssInfo.TabIndex = 109;
            // 
            // lblDocInfo
            // 
            this.lblDocInfo.Name = "lblDocInfo";
            this.lblDocInfo.Size = new System.Drawing.Size(16, 21);
            this.lblDocInfo.Text = "-";
            // 
            // Prijenosnica
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1064, 661);
            this.Controls.Add(this.ssInfo);
            this.Controls.Add(this.btnTastatura);
            this.Controls.Add(this.gbKontrole);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnZavrsi);
            this.Controls.Add(this.gbEdit);
            this.Controls.Add(this.gbArtikal);
            this.Controls.Add(this.gbUnos);
            this.Controls.Add(this.dgPrijenosnica);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(720, 580);
            this.Name = "Prijenosnica";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Prijenosnica";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Prijenosnica_Activated);
            this.Deactivate += new System.EventHandler(this.Prijenosnica_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Prijenosnica_FormClosed);
            this.Load += new System.EventHandler(this.Prijenosnica_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudKolicina)).EndInit();
            this.gbEdit.ResumeLayout(false);
            this.gbUnos.ResumeLayout(false);
            this.gbUnos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPrijenosnica)).EndInit();
            this.gbArtikal.ResumeLayout(false);
            this.gbArtikal.PerformLayout();
            this.gbKontrole.ResumeLayout(false);
            this.gbKontrole.PerformLayout();
            this.ssInfo.ResumeLayout(false);
            this.ssInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnZavrsi;
        private System.Windows.Forms.RadioButton rbPoSifri;
        private System.Windows.Forms.RadioButton rbPoNazivu;
        private System.Windows.Forms.RadioButton rbPoDobav;
        private System.Windows.Forms.Button btnIzmijeni;
        private System.Windows.Forms.RadioButton rbPoProiz;
        private System.Windows.Forms.TextBox tbBC;
        private System.Windows.Forms.Button btnOtkazi;
        private System.Windows.Forms.Button btnSpremi;
        private System.Windows.Forms.NumericUpDown nudKolicina;
        private System.Windows.Forms.TextBox tbSifra;
        private System.Windows.Forms.GroupBox gbEdit;
        private System.Windows.Forms.TextBox tbArtikal;
        private System.Windows.Forms.GroupBox gbUnos;
        private System.Windows.Forms.DataGridView dgPrijenosnica;
        private System.Windows.Forms.RadioButton rbGrupa;
        private System.Windows.Forms.GroupBox gbArtikal;
        private System.Windows.Forms.TextBox tbBCA;
        private System.Windows.Forms.RadioButton rbIzdato;
        private System.Windows.Forms.Timer t1;
        private System.Windows.Forms.Label l1;
        private System.ComponentModel.BackgroundWorker bgwZavrsi;
        private System.Windows.Forms.Button btnIzlaz;
        private System.Windows.Forms.GroupBox gbKontrole;
        private System.Windows.Forms.Button btnTastatura;
        private System.Windows.Forms.StatusStrip ssInfo;
        private System.Windows.Forms.ToolStripStatusLabel lblDocInfo;
    }
}
