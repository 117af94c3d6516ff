namespace ZendeRio
{
    partial class TPrijenosnica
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TPrijenosnica));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.t1 = new System.Windows.Forms.Timer(this.components);
            this.tbBCA = new System.Windows.Forms.TextBox();
            this.tbArtikal = new System.Windows.Forms.TextBox();
            this.bgwZavrsi = new System.ComponentModel.BackgroundWorker();
            this.tbSifra = new System.Windows.Forms.TextBox();
            this.tbBC = new System.Windows.Forms.TextBox();
            this.gbEdit = new System.Windows.Forms.GroupBox();
            this.btnOtkazi = new System.Windows.Forms.Button();
            this.btnSpremi = new System.Windows.Forms.Button();
            this.nudKolicina = new System.Windows.Forms.NumericUpDown();
            this.gbArtikal = new System.Windows.Forms.GroupBox();
            this.gbUnos = new System.Windows.Forms.GroupBox();
            this.btnIzmijeni = new System.Windows.Forms.Button();
            this.dgSpisak = new System.Windows.Forms.DataGridView();
            this.bnSpisak = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.btnPocetak = new System.Windows.Forms.ToolStripButton();
            this.btnPrethodni = new System.Windows.Forms.ToolStripButton();
            this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.tsSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnNaredni = new System.Windows.Forms.ToolStripButton();
            this.btnKraj = new System.Windows.Forms.ToolStripButton();
            this.tsSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.sbtnSlaganje = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiDobavljac = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiProizvodjac = new System.Windows.Forms.ToolStripMenuItem();
            this.btnIzlaz = new System.Windows.Forms.Button();
            this.btnZavrsi = new System.Windows.Forms.Button();
            this.btnTastatura = new System.Windows.Forms.Button();
            this.ssInfo = new System.Windows.Forms.StatusStrip();
            this.lblDocInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.panAlati = new System.Windows.Forms.Panel();
            this.gbEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudKolicina)).BeginInit();
            this.gbArtikal.SuspendLayout();
            this.gbUnos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSpisak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnSpisak)).BeginInit();
            this.bnSpisak.SuspendLayout();
            this.ssInfo.SuspendLayout();
            this.panAlati.SuspendLayout();
            this.SuspendLayout();
            // 
            // t1
            // 
            this.t1.Interval = 1000;
            this.t1.Tick += new System.EventHandler(this.t1_Tick);
            // 
            // tbBCA
            // 
            this.tbBCA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.tbBCA.Location = new System.Drawing.Point(376, 16);
            this.tbBCA.Multiline = true;
            this.tbBCA.Name = "tbBCA";
            this.tbBCA.ReadOnly = true;
            this.tbBCA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBCA.Size = new System.Drawing.Size(298, 178);
            this.tbBCA.TabIndex = 97;
            this.tbBCA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbArtikal
            // 
            this.tbArtikal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArtikal.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold);
            this.tbArtikal.Location = new System.Drawing.Point(9, 16);
            this.tbArtikal.Multiline = true;
            this.tbArtikal.Name = "tbArtikal";
            this.tbArtikal.ReadOnly = true;
            this.tbArtikal.Size = new System.Drawing.Size(361, 178);
            this.tbArtikal.TabIndex = 87;
            this.tbArtikal.SizeChanged += new System.EventHandler(this.tbArtikal_SizeChanged);
            this.tbArtikal.TextChanged += new System.EventHandler(this.tbArtikal_TextChanged);
            // 
            // bgwZavrsi
            // 
            this.bgwZavrsi.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwZavrsi_DoWork);
            this.bgwZavrsi.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwZavrsi_RunWorkerCompleted);
            // 
            // tbSifra
            // 
            this.tbSifra.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.tbSifra.Location = new System.Drawing.Point(543, 16);
            this.tbSifra.Multiline = true;
            this.tbSifra.Name = "tbSifra";
            this.tbSifra.ReadOnly = true;
            this.tbSifra.Size = new System.Drawing.Size(11, 10);
            this.tbSifra.TabIndex = 96;
            this.tbSifra.Visible = false;
            // 
            // tbBC
            // 
            this.tbBC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBC.Font = new System.Drawing.Font("Microsoft Sans Serif", 40F, System.Drawing.FontStyle.Bold);
            this.tbBC.Location = new System.Drawing.Point(6, 14);
            this.tbBC.Name = "tbBC";
            this.tbBC.Size = new System.Drawing.Size(360, 68);
            this.tbBC.TabIndex = 0;
            this.tbBC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbBC_KeyDown);
            // 
            // gbEdit
            // 
            this.gbEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEdit.Controls.Add(this.btnOtkazi);
            this.gbEdit.Controls.Add(this.btnSpremi);
            this.gbEdit.Controls.Add(this.nudKolicina);
            this.gbEdit.Enabled = false;
            this.gbEdit.Location = new System.Drawing.Point(12, 102);
            this.gbEdit.Name = "gbEdit";
            this.gbEdit.Size = new System.Drawing.Size(537, 104);
            this.gbEdit.TabIndex = 111;
            this.gbEdit.TabStop = false;
            // 
            // btnOtkazi
            // 
            this.btnOtkazi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOtkazi.ForeColor = System.Drawing.Color.Red;
            this.btnOtkazi.Image = ((System.Drawing.Image)(resources.GetObject("btnOtkazi.Image")));
            this.btnOtkazi.Location = new System.Drawing.Point(447, 13);
            this.btnOtkazi.Name = "btnOtkazi";
            this.btnOtkazi.Size = new System.Drawing.Size(84, 83);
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
            this.btnSpremi.Location = new System.Drawing.Point(357, 13);
            this.btnSpremi.Name = "btnSpremi";
            this.btnSpremi.Size = new System.Drawing.Size(84, 83);
            this.btnSpremi.TabIndex = 4;
            this.btnSpremi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSpremi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSpremi.UseVisualStyleBackColor = true;
            this.btnSpremi.Click += new System.EventHandler(this.btnSpremi_Click);
            this.btnSpremi.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnSpremi_KeyDown);
            // 
            // nudKolicina
            // 
            this.nudKolicina.Font = new System.Drawing.Font("Microsoft Sans Serif", 50F, System.Drawing.FontStyle.Bold);
            this.nudKolicina.Location = new System.Drawing.Point(6, 13);
            this.nudKolicina.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudKolicina.Name = "nudKolicina";
            this.nudKolicina.Size = new System.Drawing.Size(307, 83);
            this.nudKolicina.TabIndex = 3;
            this.nudKolicina.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudKolicina.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudKolicina_KeyDown);
            this.nudKolicina.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudKolicina_KeyPress);
            this.nudKolicina.Leave += new System.EventHandler(this.nudKolicina_Leave);
            // 
            // gbArtikal
            // 
            this.gbArtikal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbArtikal.Controls.Add(this.tbBCA);
            this.gbArtikal.Controls.Add(this.tbArtikal);
            this.gbArtikal.Controls.Add(this.tbSifra);
            this.gbArtikal.Location = new System.Drawing.Point(12, 206);
            this.gbArtikal.Name = "gbArtikal";
            this.gbArtikal.Size = new System.Drawing.Size(680, 200);
            this.gbArtikal.TabIndex = 113;
            this.gbArtikal.TabStop = false;
            // 
            // gbUnos
            // 
            this.gbUnos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbUnos.Controls.Add(this.btnIzmijeni);
            this.gbUnos.Controls.Add(this.tbBC);
            this.gbUnos.Location = new System.Drawing.Point(12, 10);
            this.gbUnos.Name = "gbUnos";
            this.gbUnos.Size = new System.Drawing.Size(476, 92);
            this.gbUnos.TabIndex = 110;
            this.gbUnos.TabStop = false;
            // 
            // btnIzmijeni
            // 
            this.btnIzmijeni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzmijeni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnIzmijeni.ForeColor = System.Drawing.Color.Blue;
            this.btnIzmijeni.Image = ((System.Drawing.Image)(resources.GetObject("btnIzmijeni.Image")));
            this.btnIzmijeni.Location = new System.Drawing.Point(376, 14);
            this.btnIzmijeni.Name = "btnIzmijeni";
            this.btnIzmijeni.Size = new System.Drawing.Size(91, 68);
            this.btnIzmijeni.TabIndex = 1;
            this.btnIzmijeni.TabStop = false;
            this.btnIzmijeni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnIzmijeni.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnIzmijeni.UseVisualStyleBackColor = true;
            this.btnIzmijeni.Click += new System.EventHandler(this.btnIzmijeni_Click);
            this.btnIzmijeni.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnIzmijeni_KeyDown);
            // 
            // dgSpisak
            // 
            this.dgSpisak.AllowUserToAddRows = false;
            this.dgSpisak.AllowUserToDeleteRows = false;
            this.dgSpisak.AllowUserToResizeColumns = false;
            this.dgSpisak.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dgSpisak.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgSpisak.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSpisak.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dgSpisak.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgSpisak.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgSpisak.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // Mono does not autosize a bound grid's rows and headers, and draws no text that does not fit.
            this.dgSpisak.ColumnHeadersHeight = 35;
            this.dgSpisak.RowTemplate.Height = 45;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 25F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgSpisak.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgSpisak.Location = new System.Drawing.Point(12, 412);
            this.dgSpisak.MultiSelect = false;
            this.dgSpisak.Name = "dgSpisak";
            this.dgSpisak.ReadOnly = true;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgSpisak.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgSpisak.RowHeadersVisible = false;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgSpisak.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgSpisak.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgSpisak.Size = new System.Drawing.Size(680, 230);
            this.dgSpisak.TabIndex = 118;
            this.dgSpisak.TabStop = false;
            this.dgSpisak.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgSpisak_ColumnHeaderMouseClick);
            this.dgSpisak.SelectionChanged += new System.EventHandler(this.dgSpisak_SelectionChanged);
            this.dgSpisak.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgSpisak_MouseDown);
            // 
            // bnSpisak
            // 
            this.bnSpisak.AddNewItem = null;
            this.bnSpisak.AutoSize = false;
            this.bnSpisak.CountItem = this.bindingNavigatorCountItem;
            this.bnSpisak.CountItemFormat = "od {0}";
            this.bnSpisak.DeleteItem = null;
            this.bnSpisak.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bnSpisak.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold);
            this.bnSpisak.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPocetak,
            this.btnPrethodni,
            this.tsSep2,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.tsSep3,
            this.btnNaredni,
            this.btnKraj,
            this.tsSep4,
            this.sbtnSlaganje});
            this.bnSpisak.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.bnSpisak.Location = new System.Drawing.Point(0, 0);
            this.bnSpisak.MoveFirstItem = this.btnPocetak;
            this.bnSpisak.MoveLastItem = this.btnKraj;
            this.bnSpisak.MoveNextItem = this.btnNaredni;
            this.bnSpisak.MovePreviousItem = this.btnPrethodni;
            this.bnSpisak.Name = "bnSpisak";
            this.bnSpisak.PositionItem = this.bindingNavigatorPositionItem;
            this.bnSpisak.Size = new System.Drawing.Size(704, 87);
            this.bnSpisak.TabIndex = 119;
            this.bnSpisak.Text = "bnSpisak";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold);
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(94, 84);
            this.bindingNavigatorCountItem.Text = "od {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Ukupan broj stranica";
            // 
            // btnPocetak
            // 
            this.btnPocetak.AutoSize = false;
            this.btnPocetak.AutoToolTip = false;
            this.btnPocetak.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPocetak.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPocetak.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold);
            this.btnPocetak.Image = global::ZendeRio.Properties.Resources.Actions_arrow_left_end_icon;
            this.btnPocetak.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPocetak.Name = "btnPocetak";
            this.btnPocetak.RightToLeftAutoMirrorImage = true;
            this.btnPocetak.Size = new System.Drawing.Size(64, 64);
            this.btnPocetak.Text = "Move first";
            // 
            // btnPrethodni
            // 
            this.btnPrethodni.AutoSize = false;
            this.btnPrethodni.AutoToolTip = false;
            this.btnPrethodni.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPrethodni.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrethodni.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold);
            this.btnPrethodni.Image = global::ZendeRio.Properties.Resources.Actions_arrow_left_icon;
            this.btnPrethodni.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrethodni.Name = "btnPrethodni";
            this.btnPrethodni.RightToLeftAutoMirrorImage = true;
            this.btnPrethodni.Size = new System.Drawing.Size(64, 64);
            this.btnPrethodni.Text = "Move previous";
            // 
            // tsSep2
            // 
            this.tsSep2.Name = "tsSep2";
            this.tsSep2.Size = new System.Drawing.Size(6, 87);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold);
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.ReadOnly = true;
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(70, 43);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.bindingNavigatorPositionItem.ToolTipText = "Trenutna stranica";
            // 
            // tsSep3
            // 
            this.tsSep3.Name = "tsSep3";
            this.tsSep3.Size = new System.Drawing.Size(6, 87);
            // 
            // btnNaredni
            // 
            this.btnNaredni.AutoSize = false;
            this.btnNaredni.AutoToolTip = false;
            this.btnNaredni.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNaredni.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNaredni.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold);
            this.btnNaredni.Image = global::ZendeRio.Properties.Resources.Actions_arrow_right_icon;
            this.btnNaredni.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnNaredni.Name = "btnNaredni";
            this.btnNaredni.RightToLeftAutoMirrorImage = true;
            this.btnNaredni.Size = new System.Drawing.Size(64, 64);
            this.btnNaredni.Text = "Move next";
            // 
            // btnKraj
            // 
            this.btnKraj.AutoSize = false;
            this.btnKraj.AutoToolTip = false;
            this.btnKraj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnKraj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnKraj.Font = new System.Drawing.Font("Segoe UI", 30F, System.Drawing.FontStyle.Bold);
            this.btnKraj.Image = global::ZendeRio.Properties.Resources.Actions_arrow_right_end_icon;
            this.btnKraj.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnKraj.Name = "btnKraj";
            this.btnKraj.RightToLeftAutoMirrorImage = true;
            this.btnKraj.Size = new System.Drawing.Size(64, 64);
            this.btnKraj.Text = "Move last";
            // 
            // tsSep4
            // 
            this.tsSep4.Margin = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.tsSep4.Name = "tsSep4";
            this.tsSep4.Size = new System.Drawing.Size(6, 87);
            // 
            // sbtnSlaganje
            // 
            this.sbtnSlaganje.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnSlaganje.DropDownButtonWidth = 10;
            this.sbtnSlaganje.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDobavljac,
            this.tsmiProizvodjac});
            this.sbtnSlaganje.Image = global::ZendeRio.Properties.Resources.SortUp;
            this.sbtnSlaganje.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sbtnSlaganje.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnSlaganje.Name = "sbtnSlaganje";
            this.sbtnSlaganje.Size = new System.Drawing.Size(79, 84);
            this.sbtnSlaganje.Text = "Redoslijed";
            this.sbtnSlaganje.ToolTipText = "Posloži";
            this.sbtnSlaganje.ButtonClick += new System.EventHandler(this.sbtnSlaganje_ButtonClick);
            // 
            // tsmiDobavljac
            // 
            this.tsmiDobavljac.Name = "tsmiDobavljac";
            this.tsmiDobavljac.Size = new System.Drawing.Size(313, 58);
            this.tsmiDobavljac.Text = "Dobavljač";
            this.tsmiDobavljac.Click += new System.EventHandler(this.tsmiDobavljac_Click);
            // 
            // tsmiProizvodjac
            // 
            this.tsmiProizvodjac.Name = "tsmiProizvodjac";
            this.tsmiProizvodjac.Size = new System.Drawing.Size(313, 58);
            this.tsmiProizvodjac.Text = "Proizvođač";
            this.tsmiProizvodjac.Click += new System.EventHandler(this.tsmiProizvodjac_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIzlaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnIzlaz.ForeColor = System.Drawing.Color.Green;
            this.btnIzlaz.Image = global::ZendeRio.Properties.Resources.Exit64;
            this.btnIzlaz.Location = new System.Drawing.Point(612, 14);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new System.Drawing.Size(80, 86);
            this.btnIzlaz.TabIndex = 114;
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
            this.btnZavrsi.Location = new System.Drawing.Point(512, 14);
            this.btnZavrsi.Name = "btnZavrsi";
            this.btnZavrsi.Size = new System.Drawing.Size(80, 86);
            this.btnZavrsi.TabIndex = 109;
            this.btnZavrsi.TabStop = false;
            this.btnZavrsi.UseVisualStyleBackColor = true;
            this.btnZavrsi.Click += new System.EventHandler(this.btnZavrsi_Click);
            this.btnZavrsi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZavrsi_MouseDown);
            this.btnZavrsi.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZavrsi_MouseUp);
            // 
            // btnTastatura
            // 
            this.btnTastatura.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTastatura.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.btnTastatura.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnTastatura.Image = ((System.Drawing.Image)(resources.GetObject("btnTastatura.Image")));
            this.btnTastatura.Location = new System.Drawing.Point(555, 115);
            this.btnTastatura.Name = "btnTastatura";
            this.btnTastatura.Size = new System.Drawing.Size(137, 83);
            this.btnTastatura.TabIndex = 116;
            this.btnTastatura.TabStop = false;
            this.btnTastatura.UseVisualStyleBackColor = true;
            this.btnTastatura.Click += new System.EventHandler(this.btnTastatura_Click);
            // 
            // ssInfo
            // 
            this.ssInfo.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ssInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblDocInfo});
            this.ssInfo.Location = new System.Drawing.Point(0, 731);
            this.ssInfo.Name = "ssInfo";
            this.ssInfo.Size = new System.Drawing.Size(704, 30);
            this.ssInfo.TabIndex = 120;
            // 
            // lblDocInfo
            // 
            this.lblDocInfo.Name = "lblDocInfo";
            this.lblDocInfo.Size = new System.Drawing.Size(20, 25);
            this.lblDocInfo.Text = "-";
            // 
            // panAlati
            // 
            this.panAlati.Controls.Add(this.bnSpisak);
            this.panAlati.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panAlati.Location = new System.Drawing.Point(0, 644);
            this.panAlati.Name = "panAlati";
            this.panAlati.Size = new System.Drawing.Size(704, 87);
            this.panAlati.TabIndex = 121;
            // 
            // TPrijenosnica
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 761);
            this.Controls.Add(this.panAlati);
            this.Controls.Add(this.ssInfo);
            this.Controls.Add(this.dgSpisak);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnZavrsi);
            this.Controls.Add(this.gbEdit);
            this.Controls.Add(this.gbArtikal);
            this.Controls.Add(this.gbUnos);
            this.Controls.Add(this.btnTastatura);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(720, 700);
            this.Name = "TPrijenosnica";
            this.Text = "Prijenosnica";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.TPrijenosnica_Activated);
            this.Deactivate += new System.EventHandler(this.TPrijenosnica_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TPrijenosnica_FormClosed);
            this.Load += new System.EventHandler(this.TPrijenosnica_Load);
            this.gbEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudKolicina)).EndInit();
            this.gbArtikal.ResumeLayout(false);
            this.gbArtikal.PerformLayout();
            this.gbUnos.ResumeLayout(false);
            this.gbUnos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSpisak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bnSpisak)).EndInit();
            this.bnSpisak.ResumeLayout(false);
            this.bnSpisak.PerformLayout();
            this.ssInfo.ResumeLayout(false);
            this.ssInfo.PerformLayout();
            this.panAlati.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer t1;
        private System.Windows.Forms.TextBox tbBCA;
        private System.Windows.Forms.Button btnIzmijeni;
        private System.Windows.Forms.TextBox tbArtikal;
        private System.Windows.Forms.Button btnOtkazi;
        private System.Windows.Forms.Button btnSpremi;
        private System.ComponentModel.BackgroundWorker bgwZavrsi;
        private System.Windows.Forms.TextBox tbSifra;
        private System.Windows.Forms.TextBox tbBC;
        private System.Windows.Forms.Button btnIzlaz;
        private System.Windows.Forms.Button btnZavrsi;
        private System.Windows.Forms.GroupBox gbEdit;
        private System.Windows.Forms.NumericUpDown nudKolicina;
        private System.Windows.Forms.GroupBox gbArtikal;
        private System.Windows.Forms.GroupBox gbUnos;
        private System.Windows.Forms.Button btnTastatura;
        private System.Windows.Forms.DataGridView dgSpisak;
        private System.Windows.Forms.BindingNavigator bnSpisak;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton btnPocetak;
        private System.Windows.Forms.ToolStripButton btnPrethodni;
        private System.Windows.Forms.ToolStripSeparator tsSep2;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator tsSep3;
        private System.Windows.Forms.ToolStripButton btnNaredni;
        private System.Windows.Forms.ToolStripButton btnKraj;
        private System.Windows.Forms.ToolStripSeparator tsSep4;
        private System.Windows.Forms.ToolStripSplitButton sbtnSlaganje;
        private System.Windows.Forms.ToolStripMenuItem tsmiDobavljac;
        private System.Windows.Forms.ToolStripMenuItem tsmiProizvodjac;
        private System.Windows.Forms.StatusStrip ssInfo;
        private System.Windows.Forms.ToolStripStatusLabel lblDocInfo;
        private System.Windows.Forms.Panel panAlati;
    }
}
