/*
 * Runs a full-screen screen for issuing the goods on one warehouse document. The lines of
 * BOSkladisteS are read from the local server into dtInit, split into pages of Prijava.BrojRedova
 * rows in tabele, and shown one page at a time in dgSpisak through bs and bnSpisak. A scan in tbBC
 * or a quantity saved from gbEdit is checked against Količina and Izdato, then written by DODAJ
 * and copied into dtInit and the page tables. Zavrsi starts the finish: bgwZavrsi checks the
 * remote header and calls Prebaci to copy the issued lines, and RunWorkerCompleted marks both
 * headers. The string field Greska ("ne" or "da") carries success or failure from one step to the
 * next.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SortOrder = System.Windows.Forms.SortOrder;

namespace ZendeRio
{
    public partial class TPrijenosnica : Form
    {
        //DB Konekcija
        SqlConnection konl = new SqlConnection(Prijava.konlText);
        /// <summary>
        /// Connection to the remote server, used only while finishing: by bgwZavrsi_DoWork for the
        /// header counts, by Prebaci for the delete and bulk write, and by RunWorkerCompleted for
        /// the header update. Each of these opens it and closes it again itself.
        /// </summary>
        SqlConnection konr = new SqlConnection(Prijava.konrText);
        SqlConnection kond = new SqlConnection(Prijava.kondText);

        //String
        string Operater = "";
        string Radnja;
        string Skladiste;
        /// <summary>
        /// Shared result flag. Every entry point (tbBC_KeyDown, btnSpremi_Click, Zavrsi, Prebaci)
        /// first sets it to "ne", and any failing step sets it to "da". Later steps in the same
        /// chain run only while it is still "ne", so the order of assignments matters when a step
        /// is added.
        /// </summary>
        string Greska;
        /// <summary>
        /// Set by Zavrsi to "nema" when everything was issued and to "ima" when the document is
        /// finished with pieces missing. Only the completion message in RunWorkerCompleted reads
        /// it.
        /// </summary>
        string Razlike;
        string DTD;


        //Int
        int Broj;
        /// <summary>
        /// Internal document number. It is matched against BrojInt in the local lines and header,
        /// and used as BrojOtprem or BrojPrimop on the remote side.
        /// </summary>
        int BI;
        int OdSkl;
        int ZaSkl;
        /// <summary>
        /// When 1, the constructor disables the entry groups and the keyboard button. The failure
        /// paths in RunWorkerCompleted re-enable those groups only when it is 0, so an already
        /// finished document stays read-only.
        /// </summary>
        int Zavrsena;
        /// <summary>
        /// Milliseconds that btnZavrsi has been held down. btnZavrsi_MouseDown resets it to 0 and
        /// t1_Tick adds 1000 on each tick.
        /// </summary>
        int Vrijeme;
        /// <summary>
        /// Ordering used by PopuniInit: 0 orders by Proizvođač and 1 by Dobavljač. The two menu
        /// items set it before reloading, and Load reads its starting value.
        /// </summary>
        public int OSelect = 0;
        /// <summary>
        /// Picks the remote table family (1 to 4) in bgwZavrsi_DoWork, Prebaci and
        /// RunWorkerCompleted. It is also handed back to Forme.skladiste.PopuniInit when the form
        /// closes.
        /// </summary>
        int Opcija;
        int SSkl;

        //DataTable
        DataTable dtInit = new DataTable();

        // BindingSource za Bind sa BindingNavigatorom
        BindingSource bs = new BindingSource();

        /// <summary>
        /// One DataTable per page, each with the schema of dtInit and at most Prijava.BrojRedova
        /// rows. bs uses this list as its data source, so bs.Position is a page index and the
        /// navigator moves between whole pages, not rows.
        /// </summary>
        BindingList<DataTable> tabele = new BindingList<DataTable>();

        /// <summary>
        /// Stores the document keys and builds the status text. For example Broj 15, BI 7, OdSkl 2,
        /// ZaSkl 5 and operator op give "Dok.: 15/7 od: 2 za: 5 - op". The data itself is loaded
        /// later, in TPrijenosnica_Load.
        /// </summary>
        public TPrijenosnica(string Operater, int Broj, int BI, int OdSkl, int ZaSkl, string Radnja, string Skladiste, int Zavrsena, int Opcija, int SSkl, string DTD)
        {
            // Must run first, because every line below reads or changes controls that it creates.
            InitializeComponent();
            this.Operater = Operater;
            this.Broj = Broj;
            this.BI = BI;
            this.OdSkl = OdSkl;
            this.ZaSkl = ZaSkl;
            this.Radnja = Radnja;
            this.Skladiste = Skladiste;
            this.Zavrsena = Zavrsena;
            this.Opcija = Opcija;
            this.SSkl = SSkl;
            this.DTD = DTD;
            lblDocInfo.Text = "Dok.: " + Broj + @"/" + BI + " od: " + OdSkl + " za: " + ZaSkl + " - " + Operater;
            // A finished document opens read-only. The grid, navigator, btnZavrsi and btnIzlaz
            // stay enabled, so the list can still be browsed and the finish can still be started.
            if (Zavrsena == 1)
            {
                gbUnos.Enabled = false;
                gbEdit.Enabled = false;
                gbArtikal.Enabled = false;
                btnTastatura.Enabled = false;
            }

            // Forsiranje širine numeric up down buttona
            FieldInfo fi = typeof(NumericUpDown).GetField("defaultButtonsWidth", BindingFlags.Instance | BindingFlags.NonPublic);
            // Sets a non-public NumericUpDown field through reflection so that the spin buttons
            // are 80 pixels wide. If the runtime has no field with that name, GetField returns
            // null, the ?. skips the call, and the default width stays.
            fi?.SetValue(nudKolicina, 80);

            // Fullscreen
            FormBorderStyle = FormBorderStyle.None;

        }

        /// <summary>
        /// Reloads dtInit from the local BOSkladisteS for this document and the current year. opc 0
        /// orders by Proizvođač and opc 1 by Dobavljač, and any other value leaves the command text
        /// empty so Fill fails into the query error box. The selected column order (SifraMat,
        /// BarCode, NazivMat, Količina, Izdato) is the one the grid code relies on as cell indexes
        /// 0 to 4.
        /// </summary>
        public void PopuniInit(int opc)
        {
            string selectSql = "";
            if (opc == 0)
            {
                selectSql = @"declare @BP int set @BP = 1
declare @OdSkl int set @OdSkl = " + OdSkl + @"
declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
declare @GK int set @GK = " + DateTime.Now.Year + @"declare @Broj int set @Broj = " + Broj + @"
declare @BI int set @BI = " + BI + @"
select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladisteS where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl Order by Proizvođač ASC, LEFT(Grupa, 1), NazivMat";
            }
            else if (opc == 1)
            {
                selectSql = @"declare @BP int set @BP = 1
declare @OdSkl int set @OdSkl = " + OdSkl + @"
declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
declare @GK int set @GK = " + DateTime.Now.Year + @"declare @Broj int set @Broj = " + Broj + @"
declare @BI int set @BI = " + BI + @"
select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladisteS where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl Order by Dobavljač, LEFT(Grupa, 1), NazivMat";
            }

            // konl is a shared field, so only the command is disposed here. The connection is
            // opened and closed explicitly below.
            using (SqlCommand cmd = new SqlCommand(selectSql, konl))
            {
                try
                {
                    // Open is skipped when the connection is already open, so the shared
                    // connection can be reused.
                    if (konl.State != System.Data.ConnectionState.Open)
                    {
                        konl.Open();
                    }
                }
                catch (Exception)
                {
                    // Execution goes on after this message. SqlDataAdapter.Fill opens a closed
                    // connection itself and closes it again afterwards, so the query is still
                    // attempted.
                    MessageBox.Show("Greška u povezivanju na lokalni server!",
                        @"Greška!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        // Clear removes the rows but keeps the columns. Without it Fill would add
                        // the new rows after the old ones, and the sum checks in DODAJ and Zavrsi
                        // would count lines twice.
                        dtInit.Clear();
                        sda.Fill(dtInit);
                        sda.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Greška Query: " + ex.Message,
                    @"Greška!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Only the connection state is handled here. A failed query above has already
                // shown its own message.
                try
                {
                    if (konl.State == System.Data.ConnectionState.Open)
                    {
                        konl.Close();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Greška u raskidu veze sa lokalnim serverom!",
                        @"Greška!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the pages from dtInit and binds the first one. For example, with
        /// Prijava.BrojRedova = 5 and 12 rows, i runs 0..4, then wraps to 0 at rows 5 and 10, so
        /// tabele gets pages of 5, 5 and 2 rows. Any change to dtInit, whether a reload or a sort,
        /// has to go through this method before the grid shows it.
        /// </summary>
        public void PopuniDT()
        {
            // Neophodno zbog binding-a

            int i = 0;
            DataTable dtTemp = null;

            // Reset serial
            bs.PositionChanged -= bs_PositionChanged;

            // The PositionChanged handler is detached first. Otherwise emptying the bound list
            // could move bs while tabele has no page, and the handler would index a page that no
            // longer exists.
            tabele.Clear();

            // With no rows, the else branch clears the list and unbinds the grid, so the previous
            // document's lines are not left on screen.
            if (dtInit != null && dtInit.Rows.Count > 0)
            {
                foreach (DataRow row in dtInit.Rows)
                {
                    if (i == 0)
                    {
                        // Clone copies only the schema. A new page starts whenever the counter has
                        // wrapped back to 0.
                        dtTemp = dtInit.Clone();
                        tabele.Add(dtTemp);
                    }
                    // A DataRow can belong to only one table, so the values are copied through
                    // ItemArray. The page rows are therefore separate objects from the dtInit
                    // rows, and DODAJ has to update both.
                    dtTemp.Rows.Add(row.ItemArray);
                    i += 1;
                    if (i > Prijava.BrojRedova - 1)
                    {
                        i = 0;
                    }
                }
                // Binding the navigator to bs lets its arrows change bs.Position, and its count
                // label shows the number of pages through the "od {0}" format.
                bnSpisak.BindingSource = bs;
                bs.DataSource = tabele;

                // Reset serial
                bs.PositionChanged += bs_PositionChanged;

                // The handler was not attached while DataSource was set, so it is called once by
                // hand to bind and format the current page.
                bs_PositionChanged(bs, EventArgs.Empty);

                // turn DoubleBuffering on
                typeof(DataGridView).InvokeMember(
                  "DoubleBuffered",
                  BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty,
                  null,
                  dgSpisak,
                  new object[] { true });

                // Programatski Sort
                foreach (DataGridViewColumn column in dgSpisak.Columns)
                {
                    // Clicking a header then does not sort the bound page on its own.
                    // dgSpisak_ColumnHeaderMouseClick sorts all of dtInit instead and rebuilds the
                    // pages.
                    column.SortMode = DataGridViewColumnSortMode.Programmatic;
                }

                // Coloring of row levels
                if (dgSpisak.Rows.Count > 0 && dgSpisak.Rows != null)
                {
                    foreach (DataGridViewRow row in dgSpisak.Rows)
                    {
                        // Row colour from Izdato (cell 4) against Količina (cell 3): nothing
                        // issued is red, part issued is purple, and the rest is dark green. For
                        // example Količina 6 with Izdato 4 gives purple, and with Izdato 6 gives
                        // dark green.
                        if (Convert.ToInt32(row.Cells[4].Value) == 0)
                        {
                            row.DefaultCellStyle.ForeColor = Color.Red;
                        }
                        else
                        {
                            if (Convert.ToInt32(row.Cells[4].Value) < Convert.ToInt32(row.Cells[3].Value))
                            {
                                row.DefaultCellStyle.ForeColor = Color.Purple;
                            }
                            else
                            {
                                row.DefaultCellStyle.ForeColor = Color.DarkGreen;
                            }
                        }
                    }
                }
            }
            else
            {
                // Both the page list and the grid binding are cleared, so the navigator shows no
                // pages.
                tabele.Clear();
                dgSpisak.DataSource = null;
            }
        }

        // Algoritam za reSort init tabele
        private void ReSortInit(string kol, string dir)
        {
            // The sort string is the column name followed by " ASC" or " DESC", for example
            // "NazivMat DESC". ToTable returns a new table in that order, and that table replaces
            // dtInit. The sort therefore covers the whole document and not just one page, and the
            // pages are rebuilt from it.
            dtInit.DefaultView.Sort = kol + dir;
            dtInit = dtInit.DefaultView.ToTable();
            PopuniDT();
        }

        // Releasamo Datagrid sort izborom kolone
        void Sort(string column, SortOrder sortOrder)
        {
            // Any order other than Ascending, including None, sorts descending.
            if (sortOrder == SortOrder.Ascending)
            {
                ReSortInit(column, @" ASC");
            }
            else
            {
                ReSortInit(column, @" DESC");
            }
        }

        void bs_PositionChanged(object sender, EventArgs e)
        {
            // Each page is its own DataTable, so the grid is rebound on every page change. The
            // sort mode and row colours are set on the grid's columns and rows, so they are set
            // again after each rebind. Mono also makes new columns on each rebind, so the column
            // layout is set here too.
            dgSpisak.DataSource = tabele[bs.Position];

            // Dizajn
            dgSpisak.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Widths and alignment are set by index, so they assume the five columns that
            // PopuniInit selects, in that order. Column 2 fills the remaining width.
            dgSpisak.Columns[0].Width = 40;

            dgSpisak.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgSpisak.Columns[1].Width = 90;

            dgSpisak.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgSpisak.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgSpisak.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgSpisak.Columns[3].Width = 100;

            dgSpisak.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgSpisak.Columns[4].Width = 100;

            // Repeated on every rebind, because a rebind can give the grid new columns, which
            // would have the default sort mode again.
            foreach (DataGridViewColumn column in dgSpisak.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            // Coloring of row levels
            if (dgSpisak.Rows.Count > 0 && dgSpisak.Rows != null)
            {
                // Same colour rule as in PopuniDT. It has to be applied again because rebinding
                // creates new grid rows with no stored style.
                foreach (DataGridViewRow row in dgSpisak.Rows)
                {
                    if (Convert.ToInt32(row.Cells[4].Value) == 0)
                    {
                        row.DefaultCellStyle.ForeColor = Color.Red;
                    }
                    else
                    {
                        if (Convert.ToInt32(row.Cells[4].Value) < Convert.ToInt32(row.Cells[3].Value))
                        {
                            row.DefaultCellStyle.ForeColor = Color.Purple;
                        }
                        else
                        {
                            row.DefaultCellStyle.ForeColor = Color.DarkGreen;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first load uses the current OSelect, which starts at 0 and so orders by Proizvođač.
        /// </summary>
        private void TPrijenosnica_Load(object sender, EventArgs e)
        {
            PopuniInit(OSelect);
            PopuniDT();
        }

        /// <summary>
        /// Runs on every close, after a successful finish as well as after btnIzlaz. It shows
        /// Forme.skladiste again and reloads its list with PopuniInit(0, Opcija, SSkl) and then
        /// PopuniDT, so the list reflects any header changes.
        /// </summary>
        private void TPrijenosnica_FormClosed(object sender, FormClosedEventArgs e)
        {
            Forme.skladiste.Show();
            Forme.skladiste.PopuniInit(0, Opcija, SSkl);
            Forme.skladiste.PopuniDT();
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A click on the main part of the split button opens the same drop-down as its arrow.
        /// Focus then goes back to tbBC so that the next scan lands in the code box.
        /// </summary>
        private void sbtnSlaganje_ButtonClick(object sender, EventArgs e)
        {
            sbtnSlaganje.ShowDropDown();
            tbBC.Focus();
        }

        /// <summary>
        /// Undoes the red warning colours set by TPrijenosnica_Deactivate.
        /// </summary>
        private void TPrijenosnica_Activated(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.SystemColors.Control;
            bnSpisak.BackColor = System.Drawing.SystemColors.Control;
        }

        /// <summary>
        /// Turns the form red and plays a beep on a new thread when the form loses focus, so a
        /// scanner is not left typing into another window unnoticed. The try only covers creating
        /// and starting the thread. Anything Svirac.startaj throws happens on that thread, outside
        /// this catch.
        /// </summary>
        private void TPrijenosnica_Deactivate(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Red;
            bnSpisak.BackColor = System.Drawing.Color.Red;
            try
            {
                Thread startThread = new Thread(
                    () => Svirac.startaj(Properties.Resources.beep));
                startThread.Start();
            }
            catch
            {
                MSG.ShowDialog("Greška, ne mogu naći audio datoteku za focus!",
                    Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Reloads from the database with OSelect 0 (ordered by Proizvođač). Any column sort made
        /// from the headers is replaced.
        /// </summary>
        private void tsmiProizvodjac_Click(object sender, EventArgs e)
        {
            OSelect = 0;
            PopuniInit(OSelect);
            PopuniDT();
        }

        /// <summary>
        /// Reloads from the database with OSelect 1 (ordered by Dobavljač).
        /// </summary>
        private void tsmiDobavljac_Click(object sender, EventArgs e)
        {
            OSelect = 1;
            PopuniInit(OSelect);
            PopuniDT();
        }

        /// <summary>
        /// Toggles the direction from the header's current glyph: None or Ascending gives
        /// Descending, and Descending gives Ascending, so the first click on a column sorts it
        /// descending. The column's Name is used as the DataTable column name, which holds for
        /// columns the grid generated from the binding. The glyph is set after Sort, on the column
        /// that is current after the rebind.
        /// </summary>
        private void dgSpisak_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Implementacija Sorta po kolonama u DataGridView
            DataGridView dataGridView = (DataGridView)sender;

            SortOrder sortOrder = SortOrder.None;
            if (dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.None ||
                dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
            {
                sortOrder = SortOrder.Descending;
            }
            else
            {
                sortOrder = SortOrder.Ascending;
            }

            Sort(dataGridView.Columns[e.ColumnIndex].Name, sortOrder);
            dataGridView.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;
        }

        /// <summary>
        /// Copies the selected row into the info boxes and the quantity box. nudKolicina.Maximum
        /// becomes Količina and its Value becomes Izdato, clamped to that maximum. For example
        /// Količina 3 with Izdato 5 shows 3. The whole grid is then recoloured and focus goes back
        /// to tbBC.
        /// </summary>
        private void dgSpisak_SelectionChanged(object sender, EventArgs e)
        {
            // Mono raises it also while the grid is rebound, with no current row.
            if (dgSpisak.SelectedRows.Count == 1 && dgSpisak.Rows != null && dgSpisak.CurrentRow != null)
            {
                // The hidden tbSifra holds the SifraMat of the selected row. btnSpremi_Click looks
                // the line up by this value, not by the scanned code.
                tbSifra.Text = dgSpisak.CurrentRow.Cells[0].Value.ToString();
                tbBCA.Text = dgSpisak.CurrentRow.Cells[1].Value.ToString();
                tbArtikal.Text = dgSpisak.CurrentRow.Cells[2].Value.ToString();
                // Maximum is set before Value, so the Value assigned next is always checked
                // against this row's Količina and not the previous row's.
                nudKolicina.Maximum = int.Parse(dgSpisak.CurrentRow.Cells[3].Value.ToString());
                if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                }
            }
            // Coloring of row levels
            if (dgSpisak.Rows.Count > 0 && dgSpisak.Rows != null)
            {
                foreach (DataGridViewRow row in dgSpisak.Rows)
                {
                    if (Convert.ToInt32(row.Cells[4].Value) == 0)
                    {
                        row.DefaultCellStyle.ForeColor = Color.Red;
                    }
                    else
                    {
                        if (Convert.ToInt32(row.Cells[4].Value) < Convert.ToInt32(row.Cells[3].Value))
                        {
                            row.DefaultCellStyle.ForeColor = Color.Purple;
                        }
                        else
                        {
                            row.DefaultCellStyle.ForeColor = Color.DarkGreen;
                        }
                    }
                }
            }
            // The grid never keeps focus, so scanner input always goes to tbBC.
            tbBC.Focus();
        }

        /// <summary>
        /// Enters edit mode for the one selected row. The quantity group is enabled, and the grid,
        /// navigator, scan group and btnZavrsi are locked so the selection cannot change while a
        /// quantity is typed. The text is selected so that typing replaces the current value.
        /// </summary>
        private void btnIzmijeni_Click(object sender, EventArgs e)
        {
            if (dgSpisak.SelectedRows.Count == 1 && dgSpisak.Rows != null)
            {
                gbEdit.Enabled = true;
                bnSpisak.Enabled = false;
                dgSpisak.Enabled = false;
                gbUnos.Enabled = false;
                btnZavrsi.Enabled = false;

                nudKolicina.Focus();
                nudKolicina.Select(0, nudKolicina.Text.Length);
            }
            else
            {
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Leaves edit mode without saving. nudKolicina is reset from the current row's Izdato,
        /// clamped to Maximum, and every control locked by btnIzmijeni_Click is enabled again.
        /// </summary>
        private void btnOtkazi_Click(object sender, EventArgs e)
        {
            dgSpisak.Update();
            dgSpisak.Refresh();
            gbUnos.Enabled = true;
            btnZavrsi.Enabled = true;
            gbEdit.Enabled = false;
            dgSpisak.Enabled = true;
            // Same clamp as in dgSpisak_SelectionChanged, so the box shows the stored Izdato and
            // not the discarded input.
            if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
            {
                nudKolicina.Value = nudKolicina.Maximum;
            }
            else
            {
                nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
            }
            bnSpisak.Enabled = true;
            tbBC.Focus();
        }

        /// <summary>
        /// When the box is left with its text cleared, the text is put back from the current row's
        /// Izdato, so no blank value stays on screen.
        /// </summary>
        private void nudKolicina_Leave(object sender, EventArgs e)
        {
            if (nudKolicina.Text.Trim() == "")
            {
                nudKolicina.Text = int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()).ToString();
            }
        }

        /// <summary>
        /// Enter, or Tab without modifiers, moves focus to btnSpremi, so a second Enter presses it.
        /// Escape cancels the edit and restores the stored Izdato.
        /// </summary>
        private void nudKolicina_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyData == Keys.Tab)
            {
                btnSpremi.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                }
                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Only digits and control characters such as Backspace reach the box. A minus sign or a
        /// decimal separator can therefore not be typed.
        /// </summary>
        private void nudKolicina_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// btnIzmijeni has TabStop off, so this Escape handler only runs when the button got focus
        /// from a click.
        /// </summary>
        private void btnIzmijeni_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                }
                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Writes one issued quantity to the local line and mirrors it in memory. Sif is SifraMat,
        /// kol and izd are Količina and Izdato as just read from the database, and dod is the
        /// amount. opc "dodaj" adds dod to Izdato, and opc "izmijeni" sets Izdato to dod. For
        /// example a scan with Količina 5 and Izdato 2 calls it with dod 1 and gives Izdato 3. The
        /// completion check at the end runs even when Greska was already "da" on entry.
        /// </summary>
        private void DODAJ(string Sif, int kol, int izd, int dod, string opc)
        {
            if (Greska == "ne")
            {
                string sqlCmd = "";
                // The update also stamps VI with the current local time and Operater with this
                // form's operator. It matches the line on BrojInt, Broj, the current year, both
                // warehouses and SifraMat.
                if (opc == "dodaj")
                {
                    sqlCmd = 
                        @"declare @BP int set @BP = 1
                          declare @OdSkl int set @OdSkl = " + OdSkl + @"
                          declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
                          declare @GK int set @GK = " + DateTime.Now.Year + @"
                          declare @Broj int set @Broj = " + Broj + @"
                          declare @BI int set @BI = " + BI + @"
                          declare @KOL int set @KOL = " + dod + @"
                          declare @SM nvarchar(MAX) set @SM = @Sifra
                          declare @VI datetime set @VI = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + @"'
                          update BOSkladisteS set Izdato = Izdato + @KOL, VI = @VI, Operater = @Operater where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = " + DateTime.Now.Year + " and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM";
                }
                else if (opc == "izmijeni")
                {
                    // Same statement as the "dodaj" branch except that Izdato is overwritten, not
                    // increased. Any opc other than these two leaves sqlCmd empty, and
                    // ExecuteNonQuery then fails into the SQL error message.
                    sqlCmd = 
                        @"declare @BP int set @BP = 1
                          declare @OdSkl int set @OdSkl = " + OdSkl + @"
                          declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
                          declare @GK int set @GK = " + DateTime.Now.Year + @"
                          declare @Broj int set @Broj = " + Broj + @"
                          declare @BI int set @BI = " + BI + @"
                          declare @KOL int set @KOL = " + dod + @"
                          declare @SM nvarchar(MAX) set @SM = @Sifra
                          declare @VI datetime set @VI = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + @"'
                          update BOSkladisteS set Izdato = @KOL, VI = @VI, Operater = @Operater where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = " + DateTime.Now.Year + " and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM";
                }
                SqlCommand cmd = new SqlCommand(sqlCmd, konl);
                // The code and operator go in as parameters. Null values are sent as empty
                // strings.
                cmd.Parameters.AddWithValue("@Sifra", Sif ?? "");
                cmd.Parameters.AddWithValue("@Operater", Operater ?? "");
                try
                {
                    if (konl.State != System.Data.ConnectionState.Open)
                    {
                        konl.Open();
                    }
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri povezivanju na lokalnu bazu!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Greska = "da";
                    tbBC.Clear();
                    tbBC.Focus();
                }

                // The statement only runs if the connection opened.
                if (Greska == "ne")
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        MSG.ShowDialog("Greška pri izvršavanju SQL komande!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                        Greska = "da";
                    }

                    if (Greska == "ne")
                    {
                        try
                        {
                            // dtInit rows are matched on SifraMat and on Količina compared as text
                            // with kol. A line with the same code but a different Količina is not
                            // changed. dtInit holds the totals that the completion check below
                            // sums.
                            foreach (DataRow row in dtInit.Rows)
                            {
                                if (row["SifraMat"].ToString() == Sif && row["Količina"].ToString() == kol.ToString() && opc == "dodaj")
                                {
                                    row["Izdato"] = izd + dod;
                                }
                                else if (row["SifraMat"].ToString() == Sif && row["Količina"].ToString() == kol.ToString() && opc == "izmijeni")
                                {
                                    row["Izdato"] = dod;
                                }
                            }

                            // The page tables hold copies, so they are updated separately,
                            // matching on column 0 only. Columns 3 and 4 are Količina and Izdato.
                            // The grid shows one of these tables, so the change appears without a
                            // rebind.
                            foreach (DataTable dt in tabele)
                            {
                                foreach (DataRow red in dt.Rows)
                                {
                                    if (red[0].ToString() == Sif && opc == "dodaj")
                                    {
                                        red[3] = kol;
                                        red[4] = izd + dod;
                                    }
                                    else if (red[0].ToString() == Sif && opc == "izmijeni")
                                    {
                                        red[3] = kol;
                                        red[4] = dod;
                                    }
                                }
                            }

                            // Recolours the rows on the current page after the new Izdato values.
                            foreach (DataGridViewRow row in dgSpisak.Rows)
                            {
                                if (Convert.ToInt32(row.Cells[4].Value) == 0)
                                {
                                    row.DefaultCellStyle.ForeColor = Color.Red;
                                }
                                else
                                {
                                    if (Convert.ToInt32(row.Cells[4].Value) < Convert.ToInt32(row.Cells[3].Value))
                                    {
                                        row.DefaultCellStyle.ForeColor = Color.Purple;
                                    }
                                    else
                                    {
                                        row.DefaultCellStyle.ForeColor = Color.DarkGreen;
                                    }
                                }
                            }
                        }
                        catch
                        {
                            MSG.ShowDialog("Greška pri ažuriranju DataTable!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                            Greska = "da";
                        }
                        // Moves to the page holding Sif, selects the row and refills the info
                        // boxes. This runs once the update succeeded, even if the in-memory copy
                        // failed.
                        IdiNaRed(Sif);
                    }
                }
                try
                {
                    if (konl.State == System.Data.ConnectionState.Open)
                    {
                        konl.Close();
                    }
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri prekidu veze s lokalnim serverom!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Greska = "da";
                    tbBC.Clear();
                    tbBC.Focus();
                }
            }
            // Provjera da li je sve izdato
            int Ukupno = 0;
            int Ukupno2 = 0;
            if (dtInit != null && dtInit.Rows.Count > 0)
            {
                // Totals over the whole document, not just the current page. For example Količina
                // summing to 10 and Izdato to 10 gives Razlika 0, so the finish prompt is offered.
                // An empty dtInit leaves both totals at 0, so the prompt is offered too.
                Ukupno = Convert.ToInt32(dtInit.Compute(@"SUM(Količina)", string.Empty));
                Ukupno2 = Convert.ToInt32(dtInit.Compute(@"SUM(Izdato)", string.Empty));
            }
            int Razlika = Ukupno - Ukupno2;
            if (Razlika == 0)
            {
                int Rez;
                try
                {
                    // Deactivate is detached so that the prompt taking focus does not turn the
                    // form red and beep. Every branch below attaches it again.
                    Deactivate -= TPrijenosnica_Deactivate;
                    Thread startThread = new Thread(
                    () => Svirac.startaj(Properties.Resources.tada));
                    startThread.Start();
                }
                catch
                {
                    MSG.ShowDialog("Greška, ne mogu naći audio datoteku za završetak!",
                    Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Deactivate += TPrijenosnica_Deactivate;
                    tbBC.Clear();
                    tbBC.Focus();
                }
                // Only a result of 1 goes on to Zavrsi. The document label is OdSkl-BI/year-ZaSkl,
                // for example 2-7/<year>-5.
                Rez = Prompt.ShowDialog(
                    "Svi artikli sa dokumenta su izdati!" + Environment.NewLine +
                    "Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + @"/" + DateTime.Now.Year + "-" + ZaSkl + "?",
                    "Da, želim.", "Ne, ne želim.");
                if (Rez == 1)
                {
                    Deactivate += TPrijenosnica_Deactivate;
                    // Zavrsi pings the remote server and shows its own confirmation before the
                    // background finish starts.
                    Zavrsi();
                }
                else
                {
                    Deactivate += TPrijenosnica_Deactivate;
                    tbBC.Focus();
                }
            }
            // Every path ends with an empty scan box holding the focus, ready for the next code.
            tbBC.Clear();
            tbBC.Focus();
        }

        /// <summary>
        /// Saves an edited quantity for the selected row as an absolute Izdato. The line is read
        /// again by tbSifra, and the value must not exceed the Količina now stored in the database.
        /// For example Količina 8 with the box at 6 sets Izdato to 6, while Količina 5 with the box
        /// at 6 is refused and the box is reset.
        /// </summary>
        private void btnSpremi_Click(object sender, EventArgs e)
        {
            // Reset for this save. DODAJ and the checks below only go on while it stays "ne".
            Greska = "ne";
            string Sifra = "";
            int SqlKol = 0;
            int SqlIzd = 0;

            SqlCommand cmdPretraga = new SqlCommand(
                @"declare @BP int set @BP = 1
                  declare @OdSkl int set @OdSkl = " + OdSkl + @"
                  declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
                  declare @GK int set @GK = " + DateTime.Now.Year + @"
                  declare @Broj int set @Broj = " + Broj + @"
                  declare @BI int set @BI = " + BI + @"
                  declare @SM nvarchar(MAX) set @SM = @Sifra
                  SELECT TOP(1) SifraMat, Količina, Izdato FROM BOSkladisteS where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = @GK and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM", konl);
            // Trimmed, like the scan code in tbBC_KeyDown, so stray spaces do not prevent a match.
            cmdPretraga.Parameters.AddWithValue("@Sifra", tbSifra.Text.Trim());

            try
            {
                if (konl.State != System.Data.ConnectionState.Open)
                {
                    konl.Open();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška pri povezivanju na lokalnu bazu!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                Greska = "da";
                dgSpisak.Update();
                dgSpisak.Refresh();
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                bnSpisak.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }

            // The reader runs only when Open succeeded above. Otherwise the else branch shows the
            // "not on document" warning, as well as the connection error.
            using (SqlDataReader reader = Greska == "ne" ? cmdPretraga.ExecuteReader() : null)
            {
                // No row back means this code is not a line of this document, and the warning is
                // shown.
                if (Greska == "ne" && reader.Read())
                {
                    Sifra = reader["SifraMat"].ToString();
                    SqlKol = Convert.ToInt32(reader["Količina"]);
                    SqlIzd = Convert.ToInt32(reader["Izdato"]);
                }
                else
                {
                    MSG.ShowDialog("Greška, ili artikal ne postoji na računu pa ga vratite," + Environment.NewLine + "ili artikal/BarCode nije ulistan u bazu pa molim javite komercijalisti!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                }
            }

            try
            {
                if (konl.State == System.Data.ConnectionState.Open)
                {
                    konl.Close();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška pri prekidu veze s lokalnim serverom!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                Greska = "da";
                dgSpisak.Update();
                dgSpisak.Refresh();
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                bnSpisak.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }

            // Sifra stays empty when the lookup found no line or failed, and then nothing is
            // written.
            if (Sifra != "" && Greska == "ne")
            {
                // NumericUpDown has no decimal places here, so the Value text parses as an int.
                // The first test uses the stored Količina and the second the grid's maximum, so
                // either can refuse the value.
                if (SqlKol - int.Parse(nudKolicina.Value.ToString()) >= 0 && int.Parse(nudKolicina.Value.ToString()) <= int.Parse(nudKolicina.Maximum.ToString()))
                {
                    DODAJ(Sifra, SqlKol, SqlIzd, int.Parse(nudKolicina.Value.ToString()), "izmijeni");
                }
                else
                {
                    MSG.ShowDialog("Pokušavate izdati više artikala nego je na računu!" + Environment.NewLine + "Vratite višak na policu!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    // After a refusal the box shows the stored Izdato again, clamped to Maximum.
                    if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                    {
                        nudKolicina.Value = nudKolicina.Maximum;
                    }
                    else
                    {
                        nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                    }
                }
            }
            // A save that issued the last piece may have started finishing through DODAJ. The
            // controls then stay disabled until RunWorkerCompleted restores them.
            if (bgwZavrsi.IsBusy)
            {
                return;
            }
            // Every other path, accepted or not, ends by leaving edit mode and returning focus to
            // the scan box.
            dgSpisak.Update();
            dgSpisak.Refresh();
            gbUnos.Enabled = true;
            btnZavrsi.Enabled = true;
            gbEdit.Enabled = false;
            dgSpisak.Enabled = true;
            bnSpisak.Enabled = true;
            tbBC.Clear();
            tbBC.Focus();
        }

        /// <summary>
        /// Opens the on-screen keyboard, then puts focus where typing is expected: the quantity box
        /// in edit mode, otherwise the scan box.
        /// </summary>
        private void btnTastatura_Click(object sender, EventArgs e)
        {
            OnScreenKeyboard.Show();
            if (!gbEdit.Enabled)
            {
                tbBC.Focus();
            }
            else
            {
                nudKolicina.Focus();
            }
        }

        /// <summary>
        /// Finds the page and row of a SifraMat by scanning every page. The loops do not stop at a
        /// match, so when a code appears on several lines the last one found is used. rowIndex is
        /// the position in the page table, which equals the grid row index because the grid shows
        /// that table unsorted.
        /// </summary>
        private void IdiNaRed(string sif)
        {
            int tablePosition = 0;
            int rowIndex = -1;
            foreach (DataTable dt in tabele)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr[0].ToString() == sif)
                    {
                        rowIndex = dt.Rows.IndexOf(dr);
                        tablePosition = tabele.IndexOf(dt);
                    }
                }
            }
            // Setting bs.Position raises PositionChanged and rebinds the grid to that page. If the
            // page is already current, no event is raised and the grid stays bound as it is.
            if (rowIndex != -1)
            {
                // Pozicioniraj se na tabelu
                bs.Position = tablePosition;

                // Selektuj artikal
                // Mono keeps the earlier selection despite MultiSelect = false.
                dgSpisak.ClearSelection();
                // Selecting the row also raises SelectionChanged, which fills the same boxes. The
                // explicit copies below do not depend on that.
                dgSpisak.Rows[rowIndex].Selected = true;

                // Hvatanje scrolla na dole
                dgSpisak.FirstDisplayedScrollingRowIndex = dgSpisak.SelectedRows[0].Index;

                // Popunjavanje txt polja info
                tbSifra.Text = dgSpisak.Rows[rowIndex].Cells[0].Value.ToString();
                tbBCA.Text = dgSpisak.Rows[rowIndex].Cells[1].Value.ToString();
                tbArtikal.Text = dgSpisak.Rows[rowIndex].Cells[2].Value.ToString();
                // As in dgSpisak_SelectionChanged, Maximum is set from Količina before Value is
                // clamped to it.
                nudKolicina.Maximum = int.Parse(dgSpisak.Rows[rowIndex].Cells[3].Value.ToString());
                if (int.Parse(dgSpisak.Rows[rowIndex].Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.Rows[rowIndex].Cells[4].Value.ToString());
                }
            }
            else
            {
                // Shown when the code is on no page, for example after the lines were reloaded
                // without it.
                MessageBox.Show("Traženi podatak: " + sif + " ne postoji!");
            }
        }

        /// <summary>
        /// Enter with a non-blank code issues one piece. The line is found by exact SifraMat or by
        /// a BarCode that contains the code. TOP(1) has no ORDER BY, so when several lines match,
        /// which one comes back is up to the server. The piece is only accepted while at least one
        /// remains. For example Količina 3 with Izdato 2 accepts it, and Izdato 3 stops and jumps
        /// to the row.
        /// </summary>
        private void tbBC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && tbBC.Text.Trim() != "")
            {
                Greska = "ne";
                string Sifra = "";
                int SqlKol = 0;
                int SqlIzd = 0;
                SqlCommand cmdPretraga = new SqlCommand(
                    @"declare @BP int set @BP = 1
                      declare @OdSkl int set @OdSkl = " + OdSkl + @"
                      declare @ZaSkl int set @ZaSkl = " + ZaSkl + @"
                      declare @GK int set @GK = " + DateTime.Now.Year + @"
                      declare @Broj int set @Broj = " + Broj + @"
                      declare @BI int set @BI = " + BI + @"
                      declare @SM nvarchar(MAX) set @SM = @Kod
                      declare @BC nvarchar(MAX) set @BC = @Kod
                      SELECT TOP(1) SifraMat, Količina, Izdato FROM BOSkladisteS where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = @GK and OdSkl = @OdSkl and ZaSkl = @ZaSkl and (SifraMat = @SM or BarCode like '%' + @BC + '%')", konl);
                // The code is bound as a parameter, but inside LIKE the characters % and _ still
                // act as wildcards.
                cmdPretraga.Parameters.AddWithValue("@Kod", tbBC.Text.Trim());

                try
                {
                    if (konl.State != System.Data.ConnectionState.Open)
                    {
                        konl.Open();
                    }
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri povezivanju na lokalnu bazu!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Greska = "da";
                }

                // The reader is created only when Open succeeded. Otherwise it is null, and the
                // else branch shows the not-found message along with the connection error.
                using (SqlDataReader reader = Greska == "ne" ? cmdPretraga.ExecuteReader() : null)
                {
                    if (Greska == "ne" && reader.Read())
                    {
                        Sifra = reader["SifraMat"].ToString();
                        SqlKol = Convert.ToInt32(reader["Količina"]);
                        SqlIzd = Convert.ToInt32(reader["Izdato"]);
                    }
                    else
                    {
                        MSG.ShowDialog("Greška, ili artikal ne postoji na računu pa ga vratite, ili artikal/BarCode nije ulistan u bazu pa molim javite komercijalisti!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        tbBC.Clear();
                        tbBC.Focus();
                    }
                }

                try
                {
                    if (konl.State == System.Data.ConnectionState.Open)
                    {
                        konl.Close();
                    }
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri prekidu veze s lokalnim serverom!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Greska = "da";
                    tbBC.Clear();
                    tbBC.Focus();
                }

                if (Sifra != "" && Greska == "ne")
                {
                    // For integers both tests say the same: at least one piece remains, so Izdato
                    // + 1 never exceeds Količina.
                    if (SqlKol - SqlIzd > 0 && SqlKol - (SqlIzd + 1) >= 0)
                    {
                        DODAJ(Sifra, SqlKol, SqlIzd, 1, "dodaj");
                    }
                    else
                    {
                        MSG.ShowDialog("Pokušavate izdati više artikala nego je na računu!" + Environment.NewLine + "Vratite višak na policu!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        // Shows the line that is already complete, so the operator can see its
                        // Količina and Izdato.
                        IdiNaRed(Sifra);
                        tbBC.Clear();
                        tbBC.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// The grid has TabStop off and gives focus straight back, so scanner input never goes into
        /// it.
        /// </summary>
        private void dgSpisak_MouseDown(object sender, MouseEventArgs e)
        {
            tbBC.Focus();
        }

        /// <summary>
        /// t1 ticks every 1000 ms, set in the designer, while btnZavrsi is held. For example, on
        /// the fourth tick Vrijeme reaches 4000, the timer stops and Zavrsi runs. Releasing the
        /// button earlier stops the timer in btnZavrsi_MouseUp.
        /// </summary>
        private void t1_Tick(object sender, EventArgs e)
        {
            Vrijeme = Vrijeme + 1000;
            if (Vrijeme == 4000)
            {
                t1.Stop();
                Zavrsi();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It checks the remote document header before copying lines.
        /// Opcija 1–4 picks the header table, and any other value leaves both SQL strings empty.
        /// The header must exist exactly once (BrojZaglavlja == 1), and that same header must be
        /// unposted, Knjižen = 0 (BrojNeknjizenih == 1), before Prebaci is called.
        /// </summary>
        private void bgwZavrsi_DoWork(object sender, DoWorkEventArgs e)
        {
            int BrojZaglavlja = 0;
            int BrojNeknjizenih = 0;

            string SqlStr = "";
            string SqlStr2 = "";
            // Opcija 1 and 4 check MOTPREM and MOtpremDiskont, Opcija 2 checks ROTPREM and also
            // matches DatumOtprem = @DT, and Opcija 3 checks MPRIMOP with SifSklad1 and SifSklad2.
            // In each pair the second query adds Knjižen = 0.
            switch (Opcija)
            {
                case 1:
                    SqlStr = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM MOTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    SqlStr2 = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM MOTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
                case 2:
                    SqlStr = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM ROTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND DatumOtprem = @DT AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    SqlStr2 = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM ROTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND DatumOtprem = @DT AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
                case 3:
                    SqlStr = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojPrimop) FROM MPRIMOP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI";
                    SqlStr2 = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojPrimop) FROM MPRIMOP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI AND Knjižen = 0";
                    break;
                case 4:
                    SqlStr = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM MOtpremDiskont WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    SqlStr2 = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                      "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                      "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                      "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                      "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                      "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                      "SELECT COUNT(BrojOtprem) FROM MOtpremDiskont WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
            }

            // Both commands run on konr. Empty text, from an Opcija outside 1 to 4, makes
            // ExecuteScalar throw into the header check error.
            SqlCommand cmdMOP = new SqlCommand(SqlStr, konr);
            SqlCommand cmdMPR = new SqlCommand(SqlStr2, konr);
            // @DTD is sent as a string for SQL Server to convert to datetime. The queries for
            // Opcija 1, 3 and 4 declare @DT but do not filter on it.
            cmdMOP.Parameters.AddWithValue("@DTD", DTD ?? "");
            cmdMPR.Parameters.AddWithValue("@DTD", DTD ?? "");

            // Otvaranje konekcija
            try
            {
                konr.Open();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u povezivanju na udaljeni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            try
            {
                // BrojNeknjizenih is read only when exactly one header exists. Otherwise it stays 0
                // and the branches below report why.
                BrojZaglavlja = (int)cmdMOP.ExecuteScalar();
                // COUNT returns int, so the unboxing cast matches. Two headers or none leave
                // BrojNeknjizenih at 0.
                if (BrojZaglavlja == 1)
                {
                    BrojNeknjizenih = (int)cmdMPR.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u provjeri zaglavlja dokumenta na udaljenom serveru!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!" + Environment.NewLine + ex, Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            try
            {
                konr.Close();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u prekidu veze s udaljenim serverom!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            if (Greska == "ne")
            {
                if (BrojZaglavlja == 1)
                {
                    if (BrojNeknjizenih == 1)
                    {
                        // Copies the issued lines for the local keys: company 1, BI, the current
                        // year, OdSkl, ZaSkl and Broj. Prebaci sets Greska again, and
                        // RunWorkerCompleted reads the result.
                        Prebaci(1, BI, DateTime.Now.Year, OdSkl, ZaSkl, Broj);
                    }
                    else
                    {
                        // One header exists but it is not Knjižen = 0. The finish stops here,
                        // before any lines are copied.
                        Greska = "da";
                        MSG.ShowDialog("Dokument na udaljenom serveru je knjižen!" + Environment.NewLine + "Javite računovodstvu da rasknjiži isti pa probajte opet!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    }
                }
                else
                {
                    // No header, or more than one, matched. The finish stops before any lines are
                    // copied.
                    Greska = "da";
                    MSG.ShowDialog("Dokument ne postoji na udaljenom serveru!" + Environment.NewLine + "Provjerite pa pokušajte ponovo!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread once the worker ends. On success it marks the remote header
        /// 'Završen' in a column that depends on Opcija (Napomena, Narudžba, Opis or Napomena),
        /// then sets IzdajeSe 0, Zavrsena 1 and Operater on the local BOSkladiste header. The local
        /// header is only changed after the remote update succeeded. On success the form closes,
        /// and on any failure the controls disabled by Zavrsi are enabled again.
        /// </summary>
        private void bgwZavrsi_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception that ended DoWork (e.Error) fails the finish as Greska "da" does.
            if (Greska == "ne" && e.Error == null)
            {
                string SqlStr = "";
                // The local header update also matches Datum = @DT, so the DTD passed to the
                // constructor has to equal the stored Datum for a row to change.
                string SqlStrReal = @"DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                  "DECLARE @OdSkl int SET @OdSkl = " + OdSkl + Environment.NewLine +
                  "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                  "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                  "DECLARE @Broj int SET @Broj = " + Broj + Environment.NewLine +
                  "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                  "DECLARE @OP nvarchar(MAX) SET @OP = @Operater" + Environment.NewLine +
                  "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                  "UPDATE BOSkladiste SET IzdajeSe = 0, Zavrsena = 1, Operater = @OP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND Broj = @Broj AND BrojInt = @BI AND OdSkl = @OdSkl AND ZaSkl = @ZaSkl AND Datum = @DT";
                // An Opcija outside 1 to 4 leaves SqlStr empty. ExecuteNonQuery then throws, and
                // the finish counts as failed.
                switch (Opcija)
                {
                    case 1:
                        SqlStr = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                          "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                          "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                          "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                          "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                          "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                          "UPDATE MOTPREM SET Napomena = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                        break;
                    case 2:
                        SqlStr = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                          "DECLARE @OdSkl int SET @OdSkl = " + SSkl + @"" + Environment.NewLine +
                          "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                          "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                          "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                          "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                          "UPDATE ROTPREM SET Narudžba = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND DatumOtprem = @DT AND BrojOtprem = @BI";
                        break;
                    case 3:
                        SqlStr = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                          "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                          "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                          "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                          "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                          "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                          "UPDATE MPRIMOP SET Opis = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI";
                        break;
                    case 4:
                        SqlStr = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                          "DECLARE @OdSkl int SET @OdSkl = " + SSkl + Environment.NewLine +
                          "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl + Environment.NewLine +
                          "DECLARE @GK int SET @GK = " + DateTime.Now.Year + Environment.NewLine +
                          "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                          "DECLARE @BI int SET @BI = " + BI + Environment.NewLine +
                          "UPDATE MOtpremDiskont SET Napomena = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                        break;
                }
                SqlCommand cmdMOP = new SqlCommand(SqlStr, konr);
                cmdMOP.Parameters.AddWithValue("@DTD", DTD ?? "");
                try
                {
                    konr.Open();
                }
                catch (Exception)
                {
                    Greska = "da";
                    MSG.ShowDialog("Desila se greška u povezivanju na udaljeni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                }
                try
                {
                    cmdMOP.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    Greska = "da";
                    MSG.ShowDialog("Desila se greška prilikom izmjene zaglavlja na udaljenom serveru!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                }
                try
                {
                    konr.Close();
                }
                catch (Exception)
                {
                    Greska = "da";
                    MSG.ShowDialog("Desila se greška pri raskidu veze s udaljenim serverom!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                }
                // The local header is only touched after the remote connection was opened, updated
                // and closed without error.
                if (Greska == "ne")
                {
                    SqlCommand cmdRMOP = new SqlCommand(SqlStrReal, konl);
                    cmdRMOP.Parameters.AddWithValue("@Operater", Operater ?? "");
                    cmdRMOP.Parameters.AddWithValue("@DTD", DTD ?? "");
                    try
                    {
                        konl.Open();
                    }
                    catch (Exception)
                    {
                        Greska = "da";
                        MSG.ShowDialog("Desila se greška u povezivanju na lokalni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    }
                    try
                    {
                        cmdRMOP.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        Greska = "da";
                        MSG.ShowDialog("Desila se greška prilikom izmjene zaglavlja na lokalnom serveru!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    }
                    try
                    {
                        konl.Close();
                    }
                    catch (Exception)
                    {
                        Greska = "da";
                        MSG.ShowDialog("Desila se greška pri raskidu veze s lokalnim serverom!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    }

                    if (Greska == "ne")
                    {
                        // Razlike tells whether the document was finished complete or with pieces
                        // missing. Close then runs TPrijenosnica_FormClosed, which reloads
                        // Forme.skladiste.
                        MSG.ShowDialog("Gotovo izdavanje robe." + Environment.NewLine + "Razlika " + Razlike + ".", Properties.Resources.tada, Color.Blue, Properties.Resources.Information64, "Informacija");
                        Close();
                    }
                    else
                    {
                        // Only an unfinished document gets its entry groups back. bnSpisak,
                        // btnZavrsi and btnIzlaz are always enabled again, since Zavrsi disabled
                        // every top-level control.
                        if (Zavrsena == 0)
                        {
                            gbUnos.Enabled = true;
                            gbEdit.Enabled = false;
                            dgSpisak.Enabled = true;
                            tbBC.Focus();
                        }
                        bnSpisak.Enabled = true;
                        btnZavrsi.Enabled = true;
                        btnIzlaz.Enabled = true;
                        MSG.ShowDialog("Desila se greška, račun nije potvrđen!" + Environment.NewLine + "Pokušajte ponovo!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                    }
                }
                else
                {
                    if (Zavrsena == 0)
                    {
                        gbUnos.Enabled = true;
                        gbEdit.Enabled = false;
                        dgSpisak.Enabled = true;
                        tbBC.Focus();
                    }
                    bnSpisak.Enabled = true;
                    btnZavrsi.Enabled = true;
                    btnIzlaz.Enabled = true;
                    MSG.ShowDialog("Desila se greška, račun nije potvrđen!" + Environment.NewLine + "Pokušajte ponovo!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                }   
            }
            else
            {
                // DoWork already showed the reason for its failure, so no extra warning is added
                // here. An exception that ended DoWork (e.Error) also ends here, without a message
                // of its own.
                if (Zavrsena == 0)
                {
                    gbUnos.Enabled = true;
                    gbEdit.Enabled = false;
                    dgSpisak.Enabled = true;
                    tbBC.Focus();
                }
                bnSpisak.Enabled = true;
                btnZavrsi.Enabled = true;
                btnIzlaz.Enabled = true;
            }
        }

        /// <summary>
        /// Starts the finish after a ping to Prijava.RServer. It compares the document totals:
        /// nothing issued is refused, Razlika 0 asks for a plain confirmation, a negative Razlika
        /// is refused, and a positive one asks with the missing count. For example Količina totals
        /// 20 and Izdato 17 give Razlika 3. A confirmation disables the top-level controls and
        /// starts bgwZavrsi.
        /// </summary>
        private void Zavrsi()
        {
            PingReply odgovor = null;
            Ping ping = new Ping();
            // A name that cannot be resolved throws instead of giving a failed status.
            try { odgovor = ping.Send(Prijava.RServer); } catch (Exception) { }
            // A ping that failed, timed out or threw leaves odgovor null or not Success, and the
            // else branch refuses the finish.
            if (odgovor != null && odgovor.Status == IPStatus.Success)
            {
                Greska = "ne";
                int Ukupno = 0;
                int Ukupno2 = 0;
                if (dtInit != null && dtInit.Rows.Count > 0)
                {
                    Ukupno = Convert.ToInt32(dtInit.Compute(@"SUM(Količina)", string.Empty));
                    Ukupno2 = Convert.ToInt32(dtInit.Compute(@"SUM(Izdato)", string.Empty));
                }
                int Razlika = Ukupno - Ukupno2;
                // Checked before Razlika, so a document with nothing issued is refused even though
                // its Razlika equals the whole Količina.
                if (Ukupno2 == 0)
                {
                    MSG.ShowDialog("Niste izdali niti jedan artikal!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    tbBC.Focus();
                }
                else
                {
                    if (Razlika == 0)
                    {
                        int Potvrda = Prompt.ShowDialog(
                            "Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + @"/" + DateTime.Now.Year + "-" + ZaSkl + "?",
                            "Da, želim.", "Ne, ne želim.");
                        if (Potvrda == 1)
                        {
                            Razlike = "nema";
                            // Controls lists only the form's direct children (the groups, buttons,
                            // grid, status strip and panAlati). Disabling them blocks new scans
                            // and a second finish while the worker runs.
                            foreach (Control cont in Controls)
                            {
                                cont.Enabled = false;
                            }
                            // A static Control property: it turns off, for every control in the
                            // process, the check that throws when a control is used from a thread
                            // other than its own. It stays off after this form closes.
                            CheckForIllegalCrossThreadCalls = false;
                            // RunWorkerAsync throws if the worker is already running. The controls
                            // disabled above keep btnZavrsi from starting it again in the
                            // meantime.
                            bgwZavrsi.RunWorkerAsync();
                        }
                        else
                        {
                            tbBC.Focus();
                        }
                    }
                    else if (Razlika < 0)
                    {
                        MSG.ShowDialog("Desilo se nemoguće, izdato je više robe nego je traženo!" + Environment.NewLine + "Ispravite i pokušajte opet!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        tbBC.Focus();
                    }
                    else if (Razlika > 0)
                    {
                        // Razlika is the number of pieces on the document that were not issued. It
                        // is shown in the prompt, and a confirmation marks Razlike "ima".
                        int PotvrdaR = Prompt.ShowDialog(
                            "Dokument koji pokušavate zaključiti nije u potpunosti završen!" + Environment.NewLine +
                            "Isti se razlikuje u: " + Razlika + " komada." + Environment.NewLine +
                            "Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + @"/" + DateTime.Now.Year + "-" + ZaSkl + "?",
                            "Da, želim.", "Ne, ne želim.");
                        if (PotvrdaR == 1)
                        {
                            Razlike = "ima";
                            foreach (Control cont in Controls)
                            {
                                cont.Enabled = false;
                            }
                            CheckForIllegalCrossThreadCalls = false;
                            bgwZavrsi.RunWorkerAsync();
                        }
                        else
                        {
                            tbBC.Focus();
                        }
                    }
                }
            }
            else
            {
                // No reply from the main server, so nothing is started and Greska shows the
                // failure.
                Greska = "da";
                MSG.ShowDialog("Niste povezani sa glavnim serverom!" + Environment.NewLine + "Povežite se pa pokušajte opet!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                tbBC.Focus();
            }
        }

        
        /// <summary>
        /// A plain click does not finish. The finish needs a right-button click or a hold of about
        /// four seconds, both handled in the mouse events.
        /// </summary>
        private void btnZavrsi_Click(object sender, EventArgs e)
        {
            tbBC.Focus();
        }

        /// <summary>
        /// Any mouse button restarts the hold count from 0.
        /// </summary>
        private void btnZavrsi_MouseDown(object sender, MouseEventArgs e)
        {
            Vrijeme = 0;
            t1.Start();
        }

        /// <summary>
        /// Releasing the right button finishes at once. Releasing the left button before the fourth
        /// tick only returns focus to tbBC, because the timer is stopped first.
        /// </summary>
        private void btnZavrsi_MouseUp(object sender, MouseEventArgs e)
        {
            t1.Stop();
            if (e.Button == MouseButtons.Right)
            {
                Zavrsi();
            }
            else
            {
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Copies the issued local lines, those with Izdato &gt; 0, into the remote line table for
        /// Opcija. Izdato is sent as Količina, so only what was actually issued reaches the server.
        /// The remote lines for the document are deleted first, then the new ones are bulk-written,
        /// both in one transaction.
        /// </summary>
        private void Prebaci(int BPr, int BInt, int GKnj, int BSkl, int ZSkl, int BRdok)
        {
            // Reset here, so the result in Greska reflects only this copy.
            Greska = "ne";
            string SelectM = "";
            string DeleteM = "";
            string TablePrebaci = "";
            // Each Opcija selects matching columns from BOSkladisteS and renames them with AS to
            // the remote column names, for example BrojInt AS BrojOtprem and Izdato AS Količina.
            // The bulk-copy mapping below uses those names on both sides. Opcija 2 also filters
            // both the select and the delete on DatumOtprem = @DT.
            switch (Opcija)
            {
                case 1:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj AS T_BROJ, TBrojUsl AS T_Usluge, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, IspisOpisaArtikla, StopaPU, NabCijena, MT, Oznaka1, Rok_Ozn2, Rabat2, Duzina, Precnik, OpisStavke" + Environment.NewLine +
                                            "FROM            BOSkladisteS " + Environment.NewLine +
                                            @"WHERE(BrojPoduzeca = @BP) AND(BrojInt = @BI) AND(Broj = @Broj) AND(GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND(ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                            "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"DELETE FROM MOTPREMS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
                    // Destination of the bulk write. DeleteM empties the same table for this
                    // document first.
                    TablePrebaci = "dbo.MOTPREMS";
                    break;
                case 2:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj, TBrojUsl, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, RB AS RedniBroj, DatumOtprem, Porez, PorezNaPotr, IzMM, NabCijena, RUC, Napomena, Rabat2" + Environment.NewLine +
                                            "FROM BOSkladisteS" + Environment.NewLine +
                                            @"WHERE(BrojPoduzeca = @BP) AND(BrojInt = @BI) AND(Broj = @Broj) AND(GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND(ZaSkl = @ZaSkl) AND(Izdato > 0) AND(DatumOtprem = @DT)" + Environment.NewLine +
                            "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"DELETE FROM ROTPREMS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND DatumOtprem = @DT";
                    TablePrebaci = "dbo.ROTPREMS";
                    break;
                case 3:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"SELECT        BrojPoduzeca, BrojInt AS BrojPrimop, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Proknjizen, Storniran, Operater, NabCijena, Oznaka1, Rok_Ozn2" + Environment.NewLine +
                                            "FROM            BOSkladisteS " + Environment.NewLine +
                                            @"WHERE(BrojPoduzeca = @BP) AND (BrojInt = @BI) AND(Broj = @Broj) AND (GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND (ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                            "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"DELETE FROM MPRIMOPS WHERE BrojPoduzeca = @BP AND BrojPrimop = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
                    TablePrebaci = "dbo.MPRIMOPS";
                    break;
                case 4:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj AS T_BROJ, TBrojUsl AS T_Usluge, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, IspisOpisaArtikla, StopaPU, NabCijena, Oznaka1, Rok_Ozn2" + Environment.NewLine +
                                            "FROM            BOSkladisteS " + Environment.NewLine +
                                            @"WHERE(BrojPoduzeca = @BP) AND (BrojInt = @BI) AND(Broj = @Broj) AND (GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND (ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                            "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                            "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                            "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                            "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                            "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                            "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                            @"DELETE FROM MOtpremDiskontS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
                    TablePrebaci = "dbo.MOtpremDiskontS";
                    break;
            }

            // The select reads from the local server, and the delete runs on the remote one.
            SqlCommand cmdLocal = new SqlCommand(SelectM, konl);
            SqlCommand cmdRemote = new SqlCommand(DeleteM, konr);
            cmdLocal.Parameters.AddWithValue("@DTD", DTD ?? "");
            cmdRemote.Parameters.AddWithValue("@DTD", DTD ?? "");

            try
            {
                // If this Open fails, ExecuteReader below throws. The exception leaves Prebaci and
                // DoWork, and RunWorkerCompleted sees it as e.Error.
                konl.Open();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u povezivanju na lokalni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            // The reader stays open through the bulk write, so the local rows are streamed to the
            // remote table rather than loaded first.
            using (SqlDataReader readerUPO = cmdLocal.ExecuteReader())
            {
                try
                {
                    // A failed Open leaves tran null and Greska "da", so the write and Commit
                    // below are skipped.
                    konr.Open();
                }
                catch (Exception)
                {
                    Greska = "da";
                    MSG.ShowDialog("Desila se greška u povezivanju na udaljeni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                }

                // The delete and the write are committed together. Closing konr below rolls back
                // a transaction that was not committed.
                SqlTransaction tran = konr.State == ConnectionState.Open ? konr.BeginTransaction() : null;
                // SqlCommand requires the transaction of its connection to be assigned before it
                // runs while that transaction is open.
                cmdRemote.Transaction = tran;
                // Copy data
                using (SqlBulkCopy sbc = new SqlBulkCopy(konr, SqlBulkCopyOptions.Default, tran))
                {
                    sbc.DestinationTableName = TablePrebaci;

                    // Mapiranje celija
                    for (int i = 0; i < readerUPO.FieldCount; i++)
                    {
                        // Each reader column is mapped to the destination column with the same
                        // name. SqlBulkCopy matches mapping names case-sensitively, so the aliases
                        // in SelectM must match the remote table's column names exactly.
                        sbc.ColumnMappings.Add(readerUPO.GetName(i), readerUPO.GetName(i));
                    }

                    try
                    {
                        try
                        {
                            // Brišemo redove u MOTPREMS ili ROTPREMS ili MPRIMOPS na udaljenom serveru
                            cmdRemote.ExecuteNonQuery();

                            // The write is skipped if either Open above failed. Without it the
                            // delete is not committed.
                            if (Greska == "ne")
                            {
                                try
                                {
                                    // Šaljemo sve sa data readera u odgovarajuću tabelu na udaljenom serveru
                                    sbc.WriteToServer(readerUPO);
                                    // The commit only follows a successful delete and a successful
                                    // write. After any failure the transaction stays open and is
                                    // rolled back when konr closes.
                                    tran.Commit();
                                }
                                catch (Exception ex)
                                {
                                    Greska = "da";
                                    MSG.ShowDialog("Desila se greška prilikom upisivanja novih podataka!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!" + Environment.NewLine + ex, Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Greska = "da";
                            MSG.ShowDialog("Desila se greška prilikom brisanja starih podataka!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                        }
                    }
                    finally
                    {
                        // Close when done.
                        readerUPO.Close();
                    }
                }
            }

            // Closing the connection here also ends a transaction that was not committed.
            try
            {
                konr.Close();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u raskidu veze s udaljenim serverom!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            try
            {
                konl.Close();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u raskidu veze s lokalnim serverom!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }
        }

        /// <summary>
        /// Picks the largest font size that still fits the control's text. Sizes go up from 1 to
        /// 100. The wrapped text is measured at the control's width with unlimited height, and the
        /// first size whose height exceeds the control's height stops the loop, keeping the size
        /// before it. For example, with a box height of 178, a size of 31 measuring 190 and a size
        /// of 30 measuring 170 give 30. Text that fits at 100 gets 100.
        /// </summary>
        void ReSizeText(Control tx)
        {
            // If there is some text, grow the font size until the text no longer fits.
            if (tx.Text.Length > 0)
            {
                // At most 100 points.
                int max_size = 100;

                using (tx.CreateGraphics())
                {
                    // Make larger fonts until the text no longer fits
                    // or we reach the largest size.
                    for (int font_size = 1; font_size <= max_size; font_size++)
                    {
                        // See how much space the text would need,
                        // specifying a maximum width.
                        using (Font test_font = new Font(
                            tx.Font.FontFamily, font_size))
                        {
                            // TextBoxControl with WordBreak measures the way a multiline text box
                            // wraps, so the height is compared for the same line breaks.
                            SizeF size = TextRenderer.MeasureText(
                                tx.Text, test_font, new Size(tx.Width, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                            try
                            {
                                // See if we've run out of room.
                                if (size.Height > tx.Height)
                                {
                                    // Too big. Use the previous font size.
                                    max_size = font_size - 1;
                                    break;
                                }
                            }
                            catch (System.ComponentModel.Win32Exception)
                            {
                                max_size = 20;
                            }
                        }
                    }
                }
                Font stari = tx.Font;
                // The new font takes only the family and the size, so its style is regular
                // whatever style the old font had.
                tx.Font = new Font(tx.Font.FontFamily, max_size);
                // A font equal to the old one is not taken, and the old one stays in use.
                if (tx.Font != stari)
                {
                    stari.Dispose();
                }
            }
        }

        /// <summary>
        /// Resizes the font whenever the text changes. dgSpisak_SelectionChanged and IdiNaRed set
        /// this text for each selected row.
        /// </summary>
        private void tbArtikal_TextChanged(object sender, EventArgs e)
        {
            if (tbArtikal.Text.Trim() != "")
            {
                ReSizeText(tbArtikal);
            }
        }

        /// <summary>
        /// Resizes again when anchoring changes the box size, so the text keeps filling the new
        /// area.
        /// </summary>
        private void tbArtikal_SizeChanged(object sender, EventArgs e)
        {
            if (tbArtikal.Text.Trim() != "")
            {
                ReSizeText(tbArtikal);
            }
        }

        /// <summary>
        /// Escape on the cancel button works like clicking it, and also clears the scan box.
        /// </summary>
        private void btnOtkazi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                }
                bnSpisak.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Escape while btnSpremi has focus cancels the edit without saving and restores the stored
        /// Izdato, the same as cancel.
        /// </summary>
        private void btnSpremi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgSpisak.Enabled = true;
                if (int.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = Decimal.Parse(dgSpisak.CurrentRow.Cells[4].Value.ToString());
                }
                bnSpisak.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }
        }
    }
}
