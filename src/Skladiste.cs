/*
 * Keeps the shared reference to the document list and defines that list form. Picking a kind in
 * cbOpcija or a number in nudSkladiste reloads the current year's headers for that warehouse from
 * the local server. The headers are then cut into page tables bound to a BindingNavigator. The
 * navigator moves over a list of DataTables, one per page, and each position change rebinds the
 * grid to that page. Opening a row passes its six columns, the chosen kind and the warehouse to
 * the tablet or normal picking screen, then hides this form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ZendeRio.Properties;

namespace ZendeRio
{
    /// <summary>
    /// The one document list of the program, shared by the picking screens, which bring it back
    /// when they close.
    /// </summary>
    public static class Forme
    {
        /// <summary>
        /// Replaced by Prijava on every successful login.
        /// </summary>
        public static Skladiste skladiste;
    }

    /// <summary>
    /// Document list of one warehouse. The headers are loaded into dtInit and shown in pages of
    /// Prijava.BrojRedova rows, as TPrijenosnica shows its lines.
    /// </summary>
    public class Skladiste : System.Windows.Forms.Form
    {
        private GroupBox gbIzbor;
        private Label lblOpcija;
        private ComboBox cbOpcija;
        private Label lblSkladiste;
        private NumericUpDown nudSkladiste;
        private Button btnOtvori;
        private Button btnIzlaz;
        private DataGridView dgSpisak;
        private Panel panAlati;
        private BindingNavigator bnSpisak;
        private ToolStripButton btnPocetak;
        private ToolStripButton btnPrethodni;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton btnNaredni;
        private ToolStripButton btnKraj;

        /// <summary>
        /// One connection serves every PopuniInit call, opened and closed around each query. Its
        /// string is read once, when the form is built.
        /// </summary>
        SqlConnection konl = new SqlConnection(Prijava.konlText);

        string Operater;
        /// <summary>
        /// Opcija is the combo index plus one; SSkl is the warehouse last loaded. PopuniInit sets
        /// both, and Otvori passes them on.
        /// </summary>
        int Opcija;
        int SSkl;

        /// <summary>
        /// dtInit holds every loaded header, tabele holds one table per page, and bs is bound to
        /// tabele, so bs.Position is the page index.
        /// </summary>
        DataTable dtInit = new DataTable();
        BindingSource bs = new BindingSource();
        BindingList<DataTable> tabele = new BindingList<DataTable>();

        private System.ComponentModel.IContainer components = null;

        public Skladiste(string Operater)
        {
            InitializeComponent();
            this.Operater = Operater;
            Text = "Skladište - " + Operater;
            FormBorderStyle = FormBorderStyle.None;
        }

        private void Skladiste_Load(object sender, EventArgs e)
        {
            // Selecting the first kind loads the list.
            cbOpcija.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the current year's headers of warehouse SSkl from the local server, by number.
        /// The picking screens pass opc 0.
        /// </summary>
        public void PopuniInit(int opc, int Opcija, int SSkl)
        {
            this.Opcija = Opcija;
            this.SSkl = SSkl;

            // Rows are limited to BrojPoduzeca 1, the current year and OdSkl equal to SSkl;
            // ordering by Broj fixes the order the pages follow.
            SqlCommand cmd = new SqlCommand("SELECT Broj, BrojInt, OdSkl, ZaSkl, Datum, Zavrsena FROM BOSkladiste " +
                "WHERE BrojPoduzeca = 1 AND GodinaKnj = @GK AND OdSkl = @SSkl ORDER BY Broj", konl);
            // The year comes from the local clock, so after the turn of a year the list shows the
            // new year's documents.
            cmd.Parameters.AddWithValue("@GK", DateTime.Now.Year);
            cmd.Parameters.AddWithValue("@SSkl", SSkl);

            // Fill would append to existing rows, so the table is cleared first. Because this
            // happens before the try, a failed query leaves it empty, and PopuniDT then unbinds
            // the grid.
            dtInit.Clear();
            try
            {
                konl.Open();
                new SqlDataAdapter(cmd).Fill(dtInit);
            }
            catch (Exception ex)
            {
                MSG.ShowDialog("Greška Query: " + ex.Message, Resources.nobc, Color.Red, Resources.Error64, "Greška!");
            }
            finally
            {
                // Close also runs after a failed Open; closing a connection that is not open does
                // not throw.
                konl.Close();
            }
        }

        /// <summary>
        /// Splits dtInit into pages of Prijava.BrojRedova rows, as TPrijenosnica.PopuniDT does.
        /// </summary>
        public void PopuniDT()
        {
            int i = 0;
            DataTable dtTemp = null;

            // The handler is detached first, so clearing and rebuilding tabele cannot fire it
            // against an empty or half-built list.
            bs.PositionChanged -= bs_PositionChanged;
            tabele.Clear();

            if (dtInit.Rows.Count > 0)
            {
                foreach (DataRow row in dtInit.Rows)
                {
                    if (i == 0)
                    {
                        // Clone copies only the schema, so each page has dtInit's columns and no
                        // rows.
                        dtTemp = dtInit.Clone();
                        tabele.Add(dtTemp);
                    }
                    dtTemp.Rows.Add(row.ItemArray);
                    i += 1;
                    // With BrojRedova 10 and 23 rows, i wraps to 0 after every tenth row, giving
                    // pages of 10, 10 and 3. A BrojRedova of 1 or less puts each row on its own
                    // page.
                    if (i > Prijava.BrojRedova - 1)
                    {
                        i = 0;
                    }
                }
                // Binding the navigator to bs makes its arrows move between pages, and the count
                // item shows the number of pages.
                bnSpisak.BindingSource = bs;
                bs.DataSource = tabele;
                bs.PositionChanged += bs_PositionChanged;
                // The handler is attached after the data source is set, so it is called once by
                // hand to show the first page.
                bs_PositionChanged(bs, EventArgs.Empty);
            }
            else
            {
                // With no rows the grid is unbound, and the handler stays detached.
                dgSpisak.DataSource = null;
            }
        }

        void bs_PositionChanged(object sender, EventArgs e)
        {
            // At 10 rows per page, position 2 shows rows 21 to 30.
            dgSpisak.DataSource = tabele[bs.Position];
            // Column 4 is Datum in the SELECT order. Binding a new table regenerates the columns,
            // so the day-and-month format is set again on every page change.
            dgSpisak.Columns[4].DefaultCellStyle.Format = "dd.MM.";
        }

        private void Izbor_Changed(object sender, EventArgs e)
        {
            // Both cbOpcija and nudSkladiste raise this, so either change reloads and re-pages.
            PopuniInit(0, cbOpcija.SelectedIndex + 1, (int)nudSkladiste.Value);
            PopuniDT();
        }

        /// <summary>
        /// Opens the selected document on the picking screen of this mode; its FormClosed brings
        /// the list back.
        /// </summary>
        private void Otvori()
        {
            // There is no current row while the grid is unbound or empty.
            if (dgSpisak.CurrentRow == null) { return; }

            DataGridViewCellCollection c = dgSpisak.CurrentRow.Cells;
            // Cell indexes follow the SELECT order: Broj, BrojInt, OdSkl, ZaSkl, Datum, Zavrsena.
            int Broj = Convert.ToInt32(c[0].Value);
            int BrojInt = Convert.ToInt32(c[1].Value);
            int OdSkl = Convert.ToInt32(c[2].Value);
            int ZaSkl = Convert.ToInt32(c[3].Value);
            // Datum is passed on as text in the pattern yyyy-MM-ddTHH:mm:ss.fff.
            string DTD = Convert.ToDateTime(c[4].Value).ToString("yyyy-MM-ddTHH:mm:ss.fff");
            int Zavrsena = Convert.ToInt32(c[5].Value);

            Form prijenosnica;
            // Both screens take the same arguments, and SSkl goes in twice, once as text.
            if (Prijava.TabMode)
            {
                prijenosnica = new TPrijenosnica(Operater, Broj, BrojInt, OdSkl, ZaSkl, cbOpcija.Text, SSkl.ToString(), Zavrsena, Opcija, SSkl, DTD);
            }
            else
            {
                prijenosnica = new Prijenosnica(Operater, Broj, BrojInt, OdSkl, ZaSkl, cbOpcija.Text, SSkl.ToString(), Zavrsena, Opcija, SSkl, DTD);
            }
            prijenosnica.Show();
            Hide();
        }

        private void btnOtvori_Click(object sender, EventArgs e)
        {
            Otvori();
        }

        private void dgSpisak_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            Otvori();
        }

        private void dgSpisak_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Handled stops the grid's own Enter handling, which would move to the next row
                // before Otvori reads CurrentRow.
                e.Handled = true;
                Otvori();
            }
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            // Closing raises the FormClosed handler attached in Prijava, which shows the login
            // screen again.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The navigator has its add and delete items removed and a read-only position box, so it
        /// only pages. nudSkladiste accepts 1 to 9999, and both selectors share Izbor_Changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbIzbor = new GroupBox();
            this.lblOpcija = new Label();
            this.cbOpcija = new ComboBox();
            this.lblSkladiste = new Label();
            this.nudSkladiste = new NumericUpDown();
            this.btnOtvori = new Button();
            this.btnIzlaz = new Button();
            this.dgSpisak = new DataGridView();
            this.panAlati = new Panel();
            this.bnSpisak = new BindingNavigator(this.components);
            this.btnPocetak = new ToolStripButton();
            this.btnPrethodni = new ToolStripButton();
            this.bindingNavigatorPositionItem = new ToolStripTextBox();
            this.bindingNavigatorCountItem = new ToolStripLabel();
            this.btnNaredni = new ToolStripButton();
            this.btnKraj = new ToolStripButton();
            this.gbIzbor.SuspendLayout();
            ((ISupportInitialize)(this.dgSpisak)).BeginInit();
            ((ISupportInitialize)(this.bnSpisak)).BeginInit();
            this.bnSpisak.SuspendLayout();
            this.panAlati.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIzbor
            // 
            this.gbIzbor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbIzbor.Controls.Add(this.lblOpcija);
            this.gbIzbor.Controls.Add(this.cbOpcija);
            this.gbIzbor.Controls.Add(this.lblSkladiste);
            this.gbIzbor.Controls.Add(this.nudSkladiste);
            this.gbIzbor.Location = new Point(12, 10);
            this.gbIzbor.Name = "gbIzbor";
            this.gbIzbor.Size = new Size(494, 160);
            this.gbIzbor.TabIndex = 0;
            this.gbIzbor.TabStop = false;
            // 
            // lblOpcija
            // 
            this.lblOpcija.AutoSize = true;
            this.lblOpcija.Font = new Font("Microsoft Sans Serif", 30F);
            this.lblOpcija.Location = new Point(6, 19);
            this.lblOpcija.Name = "lblOpcija";
            this.lblOpcija.Text = "Vrsta:";
            // 
            // cbOpcija
            // 
            this.cbOpcija.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbOpcija.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOpcija.Font = new Font("Microsoft Sans Serif", 30F);
            this.cbOpcija.Items.AddRange(new object[] { "MOTPREM", "ROTPREM", "MPRIMOP", "MOtpremDiskont" });
            this.cbOpcija.Location = new Point(190, 16);
            this.cbOpcija.Name = "cbOpcija";
            this.cbOpcija.Size = new Size(298, 54);
            this.cbOpcija.TabIndex = 1;
            this.cbOpcija.SelectedIndexChanged += new EventHandler(this.Izbor_Changed);
            // 
            // lblSkladiste
            // 
            this.lblSkladiste.AutoSize = true;
            this.lblSkladiste.Font = new Font("Microsoft Sans Serif", 30F);
            this.lblSkladiste.Location = new Point(6, 89);
            this.lblSkladiste.Name = "lblSkladiste";
            this.lblSkladiste.Text = "Skladište:";
            // 
            // nudSkladiste
            // 
            this.nudSkladiste.Font = new Font("Microsoft Sans Serif", 30F);
            this.nudSkladiste.Location = new Point(190, 86);
            this.nudSkladiste.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudSkladiste.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSkladiste.Name = "nudSkladiste";
            this.nudSkladiste.Width = 298;
            this.nudSkladiste.TabIndex = 2;
            this.nudSkladiste.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudSkladiste.ValueChanged += new EventHandler(this.Izbor_Changed);
            // 
            // btnOtvori
            // 
            this.btnOtvori.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOtvori.Image = Resources.Accept64;
            this.btnOtvori.Location = new Point(512, 16);
            this.btnOtvori.Name = "btnOtvori";
            this.btnOtvori.Size = new Size(80, 86);
            this.btnOtvori.TabIndex = 3;
            this.btnOtvori.TabStop = false;
            this.btnOtvori.UseVisualStyleBackColor = true;
            this.btnOtvori.Click += new EventHandler(this.btnOtvori_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnIzlaz.Image = Resources.Exit64;
            this.btnIzlaz.Location = new Point(612, 16);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new Size(80, 86);
            this.btnIzlaz.TabIndex = 4;
            this.btnIzlaz.TabStop = false;
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new EventHandler(this.btnIzlaz_Click);
            // 
            // dgSpisak
            // 
            this.dgSpisak.AllowUserToAddRows = false;
            this.dgSpisak.AllowUserToDeleteRows = false;
            this.dgSpisak.AllowUserToResizeRows = false;
            this.dgSpisak.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgSpisak.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgSpisak.ColumnHeadersDefaultCellStyle.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.dgSpisak.ColumnHeadersHeight = 35;
            this.dgSpisak.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 25F, FontStyle.Bold);
            this.dgSpisak.RowTemplate.Height = 45;
            this.dgSpisak.Location = new Point(12, 176);
            this.dgSpisak.MultiSelect = false;
            this.dgSpisak.Name = "dgSpisak";
            this.dgSpisak.ReadOnly = true;
            this.dgSpisak.RowHeadersVisible = false;
            this.dgSpisak.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgSpisak.Size = new Size(680, 466);
            this.dgSpisak.TabIndex = 5;
            this.dgSpisak.CellDoubleClick += new DataGridViewCellEventHandler(this.dgSpisak_CellDoubleClick);
            this.dgSpisak.KeyDown += new KeyEventHandler(this.dgSpisak_KeyDown);
            // 
            // bnSpisak
            // 
            this.bnSpisak.AddNewItem = null;
            this.bnSpisak.AutoSize = false;
            this.bnSpisak.CountItem = this.bindingNavigatorCountItem;
            this.bnSpisak.CountItemFormat = "od {0}";
            this.bnSpisak.DeleteItem = null;
            this.bnSpisak.Dock = DockStyle.Bottom;
            this.bnSpisak.Font = new Font("Segoe UI", 30F, FontStyle.Bold);
            this.bnSpisak.Items.AddRange(new ToolStripItem[] {
            this.btnPocetak,
            this.btnPrethodni,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.btnNaredni,
            this.btnKraj});
            this.bnSpisak.MoveFirstItem = this.btnPocetak;
            this.bnSpisak.MoveLastItem = this.btnKraj;
            this.bnSpisak.MoveNextItem = this.btnNaredni;
            this.bnSpisak.MovePreviousItem = this.btnPrethodni;
            this.bnSpisak.Name = "bnSpisak";
            this.bnSpisak.PositionItem = this.bindingNavigatorPositionItem;
            this.bnSpisak.Size = new Size(704, 87);
            // 
            // btnPocetak
            // 
            this.btnPocetak.AutoSize = false;
            this.btnPocetak.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPocetak.Image = Resources.Actions_arrow_left_end_icon;
            this.btnPocetak.ImageScaling = ToolStripItemImageScaling.None;
            this.btnPocetak.Name = "btnPocetak";
            this.btnPocetak.Size = new Size(64, 64);
            // 
            // btnPrethodni
            // 
            this.btnPrethodni.AutoSize = false;
            this.btnPrethodni.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPrethodni.Image = Resources.Actions_arrow_left_icon;
            this.btnPrethodni.ImageScaling = ToolStripItemImageScaling.None;
            this.btnPrethodni.Name = "btnPrethodni";
            this.btnPrethodni.Size = new Size(64, 64);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Font = new Font("Segoe UI", 20F, FontStyle.Bold);
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.ReadOnly = true;
            this.bindingNavigatorPositionItem.Size = new Size(70, 43);
            this.bindingNavigatorPositionItem.TextBoxTextAlign = HorizontalAlignment.Right;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Font = new Font("Segoe UI", 20F, FontStyle.Bold);
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Text = "od {0}";
            // 
            // btnNaredni
            // 
            this.btnNaredni.AutoSize = false;
            this.btnNaredni.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnNaredni.Image = Resources.Actions_arrow_right_icon;
            this.btnNaredni.ImageScaling = ToolStripItemImageScaling.None;
            this.btnNaredni.Name = "btnNaredni";
            this.btnNaredni.Size = new Size(64, 64);
            // 
            // btnKraj
            // 
            this.btnKraj.AutoSize = false;
            this.btnKraj.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnKraj.Image = Resources.Actions_arrow_right_end_icon;
            this.btnKraj.ImageScaling = ToolStripItemImageScaling.None;
            this.btnKraj.Name = "btnKraj";
            this.btnKraj.Size = new Size(64, 64);
            // 
            // panAlati
            // 
            this.panAlati.Controls.Add(this.bnSpisak);
            this.panAlati.Dock = DockStyle.Bottom;
            this.panAlati.Name = "panAlati";
            this.panAlati.Size = new Size(704, 87);
            // 
            // Skladiste
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(704, 761);
            this.Controls.Add(this.dgSpisak);
            this.Controls.Add(this.panAlati);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnOtvori);
            this.Controls.Add(this.gbIzbor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(720, 700);
            this.Name = "Skladiste";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Skladiste_Load);
            this.gbIzbor.ResumeLayout(false);
            this.gbIzbor.PerformLayout();
            ((ISupportInitialize)(this.dgSpisak)).EndInit();
            ((ISupportInitialize)(this.bnSpisak)).EndInit();
            this.bnSpisak.ResumeLayout(false);
            this.bnSpisak.PerformLayout();
            this.panAlati.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
