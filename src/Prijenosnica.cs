/*
 * Drives the issuing of one document's lines. The lines are read from the local server into dtp
 * and shown in the grid; each scan or quantity edit writes the issued count back to the local
 * line; finishing copies the issued lines to the main server. OsvjeziStavke reloads the grid in
 * the order set by the radio buttons and the l1 arrow. tbBC_KeyDown and btnSpremi_Click look a
 * line up and pass it to DODAJ, which updates the server row, the matching dtp row and the article
 * panel. Zavrsi checks the main server and the summed counts, then starts bgwZavrsi, whose DoWork
 * calls Prebaci and whose RunWorkerCompleted marks the headers finished. The string flag Greska
 * ("ne" or "da") carries failure from step to step, and the shared konl and konr connections are
 * opened only for one step and closed again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace ZendeRio
{
    public partial class Prijenosnica : Form
    {
        /// <summary>
        /// Local server connection, shared by the grid load, the scan and save lookups, DODAJ, the
        /// line source in Prebaci and the local header update. Each of these opens it if it is
        /// closed and closes it again when done.
        /// </summary>
        private SqlConnection konl = new SqlConnection(Prijava.konlText);
        /// <summary>
        /// Main server connection, used by the header checks in bgwZavrsi_DoWork, as the bulk copy
        /// destination in Prebaci and for the header mark in RunWorkerCompleted.
        /// </summary>
        private SqlConnection konr = new SqlConnection(Prijava.konrText);
        private SqlConnection kond = new SqlConnection(Prijava.kondText);

        /// <summary>
        /// Sits between dtp and the grid. OsvjeziStavke points it at dtp again and re-binds the
        /// grid after each fill.
        /// </summary>
        private readonly BindingSource bs = new BindingSource();
        /// <summary>
        /// Holds the document's lines as last loaded, with SifraMat, BarCode, NazivMat, Količina
        /// and Izdato in that order, which the grid code reads as cells 0 to 4. DODAJ edits its
        /// Izdato values in place, and Zavrsi and DODAJ sum its columns to decide whether
        /// everything has been issued.
        /// </summary>
        private readonly DataTable dtp = new DataTable();

        private string Operater;
        private int Broj;
        private int BI;
        private int OdSkl;
        private int ZaSkl;
        private string Radnja;
        private string Skladiste;
        /// <summary>
        /// Failure flag holding "ne" (no error) or "da" (error). Callers set it to "ne" before a
        /// step and each caught exception sets "da", so later steps test the flag instead of
        /// catching. It also carries the outcome from the background worker to RunWorkerCompleted.
        /// </summary>
        private string Greska;
        /// <summary>
        /// "nema" when the finish has nothing missing, "ima" when the operator confirmed finishing
        /// with pieces still outstanding. It is shown only in the final success message.
        /// </summary>
        private string Razlike;
        private int Zavrsena;
        /// <summary>
        /// Milliseconds btnZavrsi has been held. t1_Tick counts it in 1000 ms steps, and each
        /// MouseDown resets it.
        /// </summary>
        private int Vrijeme;
        /// <summary>
        /// Picks the main server tables: 1 MOTPREM and MOTPREMS, 2 ROTPREM and ROTPREMS, 3 MPRIMOP
        /// and MPRIMOPS, 4 MOtpremDiskont and MOtpremDiskontS. Values outside 1 to 4 match no case
        /// in the switches.
        /// </summary>
        private int Opcija;
        private int SSkl;
        private string DTD;

        public Prijenosnica(string Operater, int Broj, int BI, int OdSkl, int ZaSkl, string Radnja, string Skladiste, int Zavrsena, int Opcija, int SSkl, string DTD)
        {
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

            // With Broj 12, BI 340, OdSkl 2 and ZaSkl 5, the status strip reads "Dokument: 12 iz
            // dokumenta: 340 sa skladišta: 2 za komitenta: 5 - Operater: " followed by the
            // operator.
            lblDocInfo.Text = "Dokument: " + Broj + " iz dokumenta: " + BI + " sa skladišta: " + OdSkl + " za komitenta: " + ZaSkl + " - Operater: " + Operater;

            // The designer leaves every radio button unchecked, so this raises CheckedChanged and
            // the grid is already filled here. The order is Proizvođač ascending, because l1
            // starts as ▲. Load fills the grid once more.
            rbPoProiz.Checked = true;

            // A finished document opens for viewing. The loop disables the form's direct children
            // apart from the grid, btnZavrsi and btnIzlaz, and disabling a group box also disables
            // the controls inside it.
            if (Zavrsena == 1)
            {
                foreach (Control c in Controls)
                {
                    if (!(c is DataGridView || c is RadioButton || c.Name == "btnZavrsi" || c.Name == "btnIzlaz"))
                    {
                        c.Enabled = false;
                    }
                }
            }

            foreach (DataGridViewColumn column in dgPrijenosnica.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // NumericUpDown has no public setting for its spin-button width. The private field is
            // set by reflection to 40 so the arrows are easier to hit on a touch screen. Where
            // that private field does not exist (Mono), the default width stays.
            var t = typeof(NumericUpDown).GetField("defaultButtonsWidth", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            t?.SetValue(nudKolicina, 40);

            // Together with WindowState Maximized from the designer, this shows the form full
            // screen with no title bar; btnIzlaz closes it.
            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Loads the lines when the form is first shown.
        /// </summary>
        private void Prijenosnica_Load(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        /// <summary>
        /// Builds the line query for the current sort, fills dtp from the local server and re-binds
        /// the grid, then sets the column layout and the row colours. Every branch uses the same
        /// filter (company 1, current year, Broj, OdSkl, ZaSkl) and differs only in the ORDER BY. A
        /// ▲ in l1 means ascending on the first sort column; any other text means descending. Load,
        /// every radio CheckedChanged and l1.TextChanged call it.
        /// </summary>
        private void OsvjeziStavke()
        {
            // Unbinding makes the grid drop its generated columns, so the settings below apply to
            // the set generated by the new bind.
            dgPrijenosnica.DataSource = null;
            string QUERY = "";

            // One branch per sort button. The secondary keys keep equal first keys in a fixed
            // order: Proiz. sorts by Proizvođač, Grupa, NazivMat, and Šifra sorts by SifraMat,
            // Dobavljač, Grupa.
            if (rbPoProiz.Checked)
            {
                if (l1.Text == "▲")
                {
                    // The table name is split over two literals, "BOSkladiste" and "S where …",
                    // which join to BOSkladisteS.
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Proizvođač ASC, Grupa, NazivMat";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Proizvođač DESC, Grupa, NazivMat";
                }
            }
            else if(rbPoDobav.Checked)
            {
                if (l1.Text == "▲")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Dobavljač ASC, Grupa, NazivMat";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Dobavljač DESC, Grupa, NazivMat";
                }
            }
            else if(rbPoNazivu.Checked)
            {
                if (l1.Text == "▲")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by NazivMat ASC, Dobavljač, Grupa";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by NazivMat DESC, Dobavljač, Grupa";
                }
            }
            else if (rbPoSifri.Checked)
            {
                if (l1.Text == "▲")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by SifraMat ASC, Dobavljač, Grupa";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by SifraMat DESC, Dobavljač, Grupa";
                }
            }
            else if (rbGrupa.Checked)
            {
                if (l1.Text == "▲")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Grupa ASC, NazivMat";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Grupa DESC, NazivMat";
                }
            }
            else if (rbIzdato.Checked)
            {
                if (l1.Text == "▲")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Izdato ASC, NazivMat";
                }
                else
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + "" +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "select SifraMat, BarCode, NazivMat, Količina, Izdato from BOSkladiste" +
                                "S where BrojPoduzeca = @BP and GodinaKnj = @GK and Broj = @Broj and OdSkl = @OdSkl and ZaSkl = @ZaSkl " +
                                "Order by Izdato DESC, NazivMat";
                }
            }

            SqlCommand cmprikaz = new SqlCommand(QUERY, konl);

            // A failed open only shows a message. Fill below still runs and opens a closed
            // connection itself, so its error lands in the second catch.
            try
            {
                if (konl.State != ConnectionState.Open)
                {
                    konl.Open();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška u povezivanju na lokalni server!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            try
            {
                // The adapter runs QUERY on konl and copies every returned row into dtp.
                SqlDataAdapter da = new SqlDataAdapter(cmprikaz);
                // Clear empties the rows but keeps the columns from the first fill. Fill therefore
                // adds rows to a known schema and does not append to the previous rows.
                dtp.Clear();
                da.Fill(dtp);
                bs.DataSource = dtp;
                // DoubleBuffered is a protected property of DataGridView, so it is set through
                // reflection. Double buffering cuts flicker when many coloured rows repaint.
                typeof(DataGridView).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, dgPrijenosnica, new object[] { true });

                dgPrijenosnica.DataSource = bs;
                // The indexes follow the select list: 0 SifraMat at 220 and 1 BarCode at 225
                // pixels, 2 NazivMat filling the remaining width, and 3 Količina and 4 Izdato
                // right-aligned at 100 pixels each.
                dgPrijenosnica.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgPrijenosnica.Columns[0].Width = 220;
                dgPrijenosnica.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgPrijenosnica.Columns[1].Width = 225;
                dgPrijenosnica.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgPrijenosnica.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgPrijenosnica.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgPrijenosnica.Columns[3].Width = 100;
                dgPrijenosnica.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgPrijenosnica.Columns[4].Width = 100;

                // Columns generated on each bind come back sortable. Header clicks are switched
                // off again here, so the only order is the one from the query and l1.
                foreach (DataGridViewColumn column in dgPrijenosnica.Columns)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }

                if (dgPrijenosnica.Rows.Count > 0 && dgPrijenosnica.Rows != null)
                {
                    foreach (DataGridViewRow row in dgPrijenosnica.Rows)
                    {
                        // Colour rule: nothing issued is red, partly issued is purple, and issued
                        // equal to or above the requested amount is dark green. For Količina 5,
                        // Izdato 0 gives red, Izdato 3 gives purple and Izdato 5 gives dark green.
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
            catch (Exception es)
            {
                MSG.ShowDialog("Greška Query: " + es.Message, Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            // konl is closed after every load, so the next step finds it closed and opens it
            // itself.
            try
            {
                if (konl.State == ConnectionState.Open)
                {
                    konl.Close();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška u raskidu veze sa lokalnim serverom!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }

            // Keyboard input returns to tbBC, so the next scan lands there.
            tbBC.Focus();
        }

        /// <summary>
        /// Closing this form shows the form held in Forme.skladiste again. It then calls that
        /// form's PopuniInit with 0, Opcija and SSkl, and then its PopuniDT.
        /// </summary>
        private void Prijenosnica_FormClosed(object sender, FormClosedEventArgs e)
        {
            Forme.skladiste.Show();
            Forme.skladiste.PopuniInit(0, Opcija, SSkl);
            Forme.skladiste.PopuniDT();
        }

        /// <summary>
        /// Picking a sort button reloads the lines and keeps the direction in l1. Both the button
        /// that becomes checked and the one that loses the check raise CheckedChanged, so one
        /// switch can reload twice.
        /// </summary>
        private void rbPoProiz_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        private void rbPoDobav_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        private void rbPoNazivu_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        private void rbPoSifri_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        /// <summary>
        /// Fills the article panel from the selected row and sets the edit limit to the requested
        /// quantity. It also repaints row colours, because the grid is re-bound and edited
        /// elsewhere and this is where the colours are refreshed. Mono raises it also while the
        /// grid is unbound or disposed, and then the panel is left as it is.
        /// </summary>
        private void dgPrijenosnica_SelectionChanged(object sender, EventArgs e)
        {
            if (dgPrijenosnica.SelectedRows.Count == 1 && dgPrijenosnica.Rows != null && dgPrijenosnica.CurrentRow != null && !Disposing)
            {
                tbSifra.Text = dgPrijenosnica.CurrentRow.Cells[0].Value.ToString();
                tbBCA.Text = dgPrijenosnica.CurrentRow.Cells[1].Value.ToString();
                tbArtikal.Text = dgPrijenosnica.CurrentRow.Cells[2].Value.ToString();
                // The edit limit is the requested Količina, so the quantity box cannot go above
                // the amount asked for.
                nudKolicina.Maximum = int.Parse(dgPrijenosnica.CurrentRow.Cells[3].Value.ToString());

                // Value must lie between Minimum and Maximum, so an Izdato above Količina is
                // clamped. With Količina 6, Izdato 8 sets the box to 6 and Izdato 3 sets it to 3.
                if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
                }
            }

            // The colour rule from OsvjeziStavke is repeated here, so rows changed by DODAJ take
            // their new colour.
            if (dgPrijenosnica.Rows.Count > 0 && dgPrijenosnica.Rows != null)
            {
                foreach (DataGridViewRow row in dgPrijenosnica.Rows)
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

            tbBC.Focus();
        }

        /// <summary>
        /// Enters edit mode for the selected line. Only gbEdit stays usable, while the grid, the
        /// scan box and btnZavrsi are disabled. The whole text is selected, so the first digit
        /// typed replaces the shown number. Edit mode ends through btnSpremi, btnOtkazi or Escape.
        /// </summary>
        private void btnIzmijeni_Click(object sender, EventArgs e)
        {
            if (dgPrijenosnica.SelectedRows.Count == 1 && dgPrijenosnica.Rows != null)
            {
                gbEdit.Enabled = true;
                dgPrijenosnica.Enabled = false;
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
        /// Leaves edit mode without saving. The quantity box goes back to the current line's
        /// Izdato, clamped to Maximum as in dgPrijenosnica_SelectionChanged.
        /// </summary>
        private void btnOtkazi_Click(object sender, EventArgs e)
        {
            dgPrijenosnica.Update();
            dgPrijenosnica.Refresh();

            gbUnos.Enabled = true;
            btnZavrsi.Enabled = true;
            gbEdit.Enabled = false;
            dgPrijenosnica.Enabled = true;

            if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
            {
                nudKolicina.Value = nudKolicina.Maximum;
            }
            else
            {
                nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
            }

            tbBC.Focus();
        }

        /// <summary>
        /// A click in the grid selects a row but hands keyboard focus straight back to tbBC, so
        /// typed or scanned input keeps going there.
        /// </summary>
        private void dgPrijenosnica_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            tbBC.Focus();
        }

        private void dgPrijenosnica_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            tbBC.Focus();
        }

        /// <summary>
        /// Pressing btnZavrsi starts the hold timer, and resetting Vrijeme makes each press count
        /// from zero.
        /// </summary>
        private void btnZavrsi_MouseDown(object sender, MouseEventArgs e)
        {
            Vrijeme = 0;
            t1.Start();
        }

        /// <summary>
        /// Releasing stops the timer. A left release before the four-second mark only refocuses
        /// tbBC, while a right-button release finishes at once.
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
        /// t1 ticks every 1000 ms, so the fourth tick after MouseDown brings Vrijeme to 4000 and
        /// runs Zavrsi. The timer is stopped first, so it does not tick again while the dialogs are
        /// open.
        /// </summary>
        private void t1_Tick(object sender, EventArgs e)
        {
            Vrijeme += 1000;

            if (Vrijeme == 4000)
            {
                t1.Stop();
                Zavrsi();
            }
        }

        /// <summary>
        /// Checks that the document can be finished, then starts bgwZavrsi. The main server must
        /// answer a ping. The summed counts then decide: nothing issued stops, more issued than
        /// requested stops, an exact match asks to finish, and a shortfall asks to finish and
        /// states the missing count.
        /// </summary>
        private void Zavrsi()
        {
            #region Mreza?
            // The ping goes to Prijava.RServer. A thrown exception or any status other than
            // Success counts as not connected.
            Ping p = new Ping();
            // A name that cannot be resolved throws instead of giving a failed status.
            PingReply r = null;
            try { r = p.Send(Prijava.RServer); } catch (Exception) { }
            if (r != null && r.Status == IPStatus.Success)
            {
                // Resets the flag for the finishing run. bgwZavrsi_DoWork and Prebaci act only
                // while it stays "ne".
                Greska = "ne";
                int sKOL = 0;
                int sIZD = 0;

                // The sums come from dtp, the lines held in memory, not from a new query. With no
                // lines both stay 0, and the nothing-issued stop follows.
                if(dtp != null && dtp.Rows.Count > 0)
                {
                    sKOL = Convert.ToInt32(dtp.Compute("SUM(Količina)", string.Empty));
                    sIZD = Convert.ToInt32(dtp.Compute("SUM(Izdato)", string.Empty));
                }

                // Example: if Količina sums to 10 and Izdato to 7, RAZL is 3 and the prompt below
                // says the document differs by 3 pieces.
                int RAZL = sKOL - sIZD;

                if (sIZD == 0)
                {
                    MSG.ShowDialog("Niste izdali niti jedan artikal!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    tbBC.Focus();
                }
                else
                {
                    if (RAZL == 0)
                    {
                        // The document shows as OdSkl-BI/year-ZaSkl, for example 2-340/ then the
                        // current year and -5. A return value of 1 is treated as the first button,
                        // "Da, želim.".
                        int OdgPopZavrsi = Prompt.ShowDialog("Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + "/" + DateTime.Now.Year + "-" + ZaSkl + "?", "Da, želim.", "Ne, ne želim.");
                        if (OdgPopZavrsi == 1)
                        {
                            Razlike = "nema";

                            // Disabling every direct child blocks scans and edits while the worker
                            // runs. RunWorkerCompleted decides what becomes usable again.
                            foreach (Control c in Controls)
                            {
                                c.Enabled = false;
                            }

                            // The DoWork handler shows MSG dialogs from the worker thread. This
                            // static switch turns off the cross-thread check for the whole
                            // process.
                            Control.CheckForIllegalCrossThreadCalls = false;
                            // RunWorkerAsync returns at once. The finish continues in
                            // bgwZavrsi_DoWork and ends in RunWorkerCompleted on the UI thread.
                            bgwZavrsi.RunWorkerAsync();
                        }
                        else
                        {
                            tbBC.Focus();
                        }
                    }
                    else if (RAZL < 0)
                    {
                        // A negative RAZL means more was issued in total than requested, and
                        // finishing stays blocked until lines are corrected.
                        MSG.ShowDialog("Desilo se nemoguće, izdato je više robe nego je traženo!" + Environment.NewLine + "Ispravite i pokušajte opet!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        tbBC.Focus();
                    }
                    else if (RAZL > 0)
                    {
                        // A shortfall can still be finished after confirmation. Razlike becomes
                        // "ima", so the success message reports it.
                        int OdgPopZavrsi = Prompt.ShowDialog("Dokument koji pokušavate zaključiti nije u potpunosti završen!" + Environment.NewLine + "Isti se razlikuje u: " + RAZL + " komada." + Environment.NewLine + "Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + "/" + DateTime.Now.Year + "-" + ZaSkl + "?", "Da, želim.", "Ne, ne želim.");
                        if (OdgPopZavrsi == 1)
                        {
                            Razlike = "ima";

                            foreach (Control c in Controls)
                            {
                                c.Enabled = false;
                            }

                            Control.CheckForIllegalCrossThreadCalls = false;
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
                // Without a ping reply the flag becomes "da" and no worker is started.
                Greska = "da";
                MSG.ShowDialog("Niste povezani sa glavnim serverom!" + Environment.NewLine + "Povežite se pa pokušajte opet!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                tbBC.Focus();
            }
            #endregion
        }

        /// <summary>
        /// MouseDown comes before the click changes Checked, so this flips l1 only when the button
        /// was already the active sort. Clicking the active sort again reverses the direction and
        /// l1.TextChanged reloads. Clicking another sort keeps the direction and reloads through
        /// CheckedChanged. The other five MouseDown handlers follow the same rule.
        /// </summary>
        private void rbIzdato_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbIzdato.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbGrupa_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbGrupa.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbPoProiz_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbPoProiz.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbPoNazivu_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbPoNazivu.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbPoSifri_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbPoSifri.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbPoDobav_MouseDown(object sender, MouseEventArgs e)
        {
            if (rbPoDobav.Checked)
            {
                if (l1.Text == "▲")
                {
                    l1.Text = "▼";
                }
                else
                {
                    l1.Text = "▲";
                }
            }
        }

        private void rbGrupa_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        private void rbIzdato_CheckedChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }

        /// <summary>
        /// Each flip of the arrow reloads the lines in the new direction.
        /// </summary>
        private void l1_TextChanged(object sender, EventArgs e)
        {
            OsvjeziStavke();
        }
        #region DodajArtikal
        /// <summary>
        /// Writes an issued count for one line to the local server and mirrors it in dtp and the
        /// article panel. Sif is the SifraMat, kol the requested Količina, izd the Izdato read
        /// before the call and dod the amount. After the write it sums dtp, and when nothing
        /// remains it plays a sound and offers to finish through Zavrsi. Callers set Greska to "ne"
        /// before calling.
        /// </summary>
        private void DODAJ(string Sif, int kol, int izd, int dod, string opc)
        {
            if (Greska == "ne")
            {
                #region Qst
                string QUERY = "";
                // Example: with Izdato 4, a scan passes dod 1 under "dodaj" and the row becomes 5.
                // Saving 7 from the edit box passes "izmijeni", and the row becomes 7 whatever it
                // was.
                if (opc == "dodaj")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + " " +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "declare @KOL int set @KOL = " + dod + " " +
                                "declare @VI datetime set @VI = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "' " +
                                "update BOSkladiste" +
                                "S set Izdato = Izdato + @KOL, VI = @VI, Operater = @OP" +
                                " where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = " + DateTime.Now.Year + " " +
                                "and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM";
                }
                else if (opc == "izmijeni")
                {
                    QUERY = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + " " +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "declare @KOL int set @KOL = " + dod + " " +
                                "declare @VI datetime set @VI = '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "' " +
                                "update BOSkladiste" +
                                "S set Izdato = @KOL, VI = @VI, Operater = @OP" +
                                " where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = " + DateTime.Now.Year + " " +
                                "and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM";
                }
                #endregion
                // SifraMat and the operator go in as the parameters @SM and @OP. The numeric keys
                // and the time stamp VI are already in the text, with VI written as local time in
                // the form yyyy-MM-dd HH:mm:ss.fff.
                SqlCommand cmd = new SqlCommand(QUERY, konl);
                cmd.Parameters.AddWithValue("@SM", Sif ?? "");
                cmd.Parameters.AddWithValue("@OP", Operater ?? "");

                try
                {
                    if (konl.State != ConnectionState.Open)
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

                // The update runs only if the connection opened. On a failed open, the catch above
                // has already cleared tbBC.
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
                            // Changing dtp in place avoids a reload, so the grid keeps its order.
                            // A row is changed only if both SifraMat and Količina match the values
                            // the caller read. For "dodaj" it becomes izd + dod, for example 4 + 1
                            // = 5.
                            foreach (DataRow dr in dtp.Rows)
                            {
                                if (dr["SifraMat"].ToString() == Sif && dr["Količina"].ToString() == kol.ToString() && opc == "dodaj")
                                {
                                    dr["Izdato"] = izd + dod;
                                }
                                else if (dr["SifraMat"].ToString() == Sif && dr["Količina"].ToString() == kol.ToString() && opc == "izmijeni")
                                {
                                    dr["Izdato"] = dod;
                                }
                            }
                        }
                        catch
                        {
                            MSG.ShowDialog("Greška pri ažuriranju DataTable!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                            Greska = "da";
                        }

                        // The grid row with this SifraMat is selected and scrolled to the top, so
                        // the line just changed is in view. If several rows match, the first is
                        // used.
                        int RowID = -1;
                        DataGridViewRow dgr = dgPrijenosnica.Rows.Cast<DataGridViewRow>().Where(
                            r => r.Cells[0].Value.ToString().Equals(Sif)).First();
                        RowID = dgr.Index;
                        // Mono keeps the earlier selection despite MultiSelect = false.
                        dgPrijenosnica.ClearSelection();
                        dgPrijenosnica.Rows[RowID].Selected = true;
                        dgPrijenosnica.FirstDisplayedScrollingRowIndex = dgPrijenosnica.SelectedRows[0].Index;

                        // The panel and the quantity limit are refilled from that row, with the
                        // same rule and clamp as in dgPrijenosnica_SelectionChanged.
                        tbSifra.Text = dgPrijenosnica.Rows[RowID].Cells[0].Value.ToString();
                        tbBCA.Text = dgPrijenosnica.Rows[RowID].Cells[1].Value.ToString();
                        tbArtikal.Text = dgPrijenosnica.Rows[RowID].Cells[2].Value.ToString();
                        nudKolicina.Maximum = int.Parse(dgPrijenosnica.Rows[RowID].Cells[3].Value.ToString());

                        if (int.Parse(dgPrijenosnica.Rows[RowID].Cells[4].Value.ToString()) > nudKolicina.Maximum)
                        {
                            nudKolicina.Value = nudKolicina.Maximum;
                        }
                        else
                        {
                            nudKolicina.Value = decimal.Parse(dgPrijenosnica.Rows[RowID].Cells[4].Value.ToString());
                        }
                    }
                }
                try
                {
                    if (konl.State == ConnectionState.Open)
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

            // The completion check runs even when the write failed, on whatever dtp now holds.
            int KOL = 0;
            int IZD = 0;

            if (dtp != null && dtp.Rows.Count > 0)
            {
                KOL = Convert.ToInt32(dtp.Compute("SUM(Količina)", string.Empty));
                IZD = Convert.ToInt32(dtp.Compute("SUM(Izdato)", string.Empty));
            }

            int RAZL = KOL - IZD;
            // Nothing is left to issue. For example, with Količina and Izdato both totalling 10,
            // RAZL is 0 and the finish is offered.
            if (RAZL == 0)
            {
                #region Svirac
                try
                {
                    // The prompt below takes focus from the form, and unhooking Deactivate keeps
                    // that from turning the form red and beeping. The handler is hooked again
                    // after the prompt.
                    Deactivate -= Prijenosnica_Deactivate;
                    // Svirac.startaj runs on its own thread with the tada resource, so the UI
                    // thread goes straight on to the prompt.
                    var thread = new Thread(() => Svirac.startaj(Properties.Resources.tada));
                    thread.Start();
                }
                catch
                {
                    MSG.ShowDialog("Greška, ne mogu naći audio datoteku za završetak!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Deactivate += Prijenosnica_Deactivate;
                    tbBC.Clear();
                    tbBC.Focus();
                }
                #endregion

                // Confirming calls Zavrsi, which repeats the ping and sum checks before it starts
                // bgwZavrsi.
                int OdgPopZavrsi = Prompt.ShowDialog("Svi artikli sa dokumenta su izdati!" + Environment.NewLine + "Želite li završiti izdavanje dokumenta broj: " + OdSkl + "-" + BI + "/" + DateTime.Now.Year + "-" + ZaSkl + "?", "Da, želim.", "Ne, ne želim.");
                if (OdgPopZavrsi == 1)
                {
                    Deactivate += Prijenosnica_Deactivate;
                    Zavrsi();
                }
                else
                {
                    Deactivate += Prijenosnica_Deactivate;
                    tbBC.Focus();
                }
            }

            // tbBC is emptied after every call, ready for the next scan.
            tbBC.Clear();
            tbBC.Focus();
        }
        #endregion

        /// <summary>
        /// Handles a code ended by Enter. It looks the code up among this document's lines and, if
        /// that line still has pieces outstanding, calls DODAJ to add one piece. Blank input is
        /// ignored.
        /// </summary>
        private void tbBC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && tbBC.Text.Trim() != "")
            {
                Greska = "ne";
                string Sifra = "";
                int KOL = 0;
                int IZD = 0;
                // Matches either a SifraMat equal to the input or a BarCode that contains the
                // input followed by a space. TOP(1) keeps only the first match.
                string upit = "declare @BP int set @BP = 1 " +
                                "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                                "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                                "declare @GK int set @GK = " + DateTime.Now.Year + " " +
                                "declare @Broj int set @Broj = " + Broj + " " +
                                "declare @BI int set @BI = " + BI + " " +
                                "SELECT TOP(1) SifraMat, Količina, Izdato FROM BOSkladiste" +
                                "S where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = @GK " +
                                "and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM " +
                                "or BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = @GK " +
                                "and OdSkl = @OdSkl and ZaSkl = @ZaSkl and BarCode like '%' + @BC + ' %'";

                SqlCommand cmddva = new SqlCommand(upit, konl);
                // The same trimmed text is bound to both @SM and @BC.
                cmddva.Parameters.AddWithValue("@SM", tbBC.Text.Trim());
                cmddva.Parameters.AddWithValue("@BC", tbBC.Text.Trim());
                try
                {
                    if (konl.State != ConnectionState.Open)
                    {
                        konl.Open();
                    }
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri povezivanju na lokalnu bazu!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                    Greska = "da";
                }
                // The reader runs only if opening succeeded. Otherwise Greska is "da", so the else
                // branch shows the not-found message.
                using (SqlDataReader dr = Greska == "ne" ? cmddva.ExecuteReader() : null)
                {
                    // Količina and Izdato are read as int. Sifra stays "" when nothing matched,
                    // which stops the step further down.
                    if (Greska == "ne" && dr.Read())
                    {
                        Sifra = dr["SifraMat"].ToString();
                        KOL = (int)dr["Količina"];
                        IZD = (int)dr["Izdato"];
                    }
                    else
                    {
                        // Reached when no line matched or the connection did not open. The input
                        // is cleared for a new try.
                        MSG.ShowDialog("Greška, ili artikal ne postoji na računu pa ga vratite, ili artikal/BarCode nije ulistan u bazu pa molim javite komercijalisti!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        tbBC.Clear();
                        tbBC.Focus();
                    }
                }
                try
                {
                    if (konl.State == ConnectionState.Open)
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
                // Continues only when a line was found and nothing has failed.
                if (Sifra != "" && Greska == "ne")
                {
                    // Both conditions hold exactly when at least one piece is still outstanding.
                    // Količina 5 with Izdato 4 passes (5 - 5 = 0), and with Izdato 5 it fails. The
                    // counts come fresh from the server, not from dtp.
                    if ((KOL - IZD > 0) && (KOL - (IZD + 1) >= 0))
                    {
                        DODAJ(Sifra, KOL, IZD, 1, "dodaj");
                    }
                    else
                    {
                        MSG.ShowDialog("Pokušavate izdati više artikala nego je na računu!" + Environment.NewLine + "Vratite višak na policu!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                        tbBC.Clear();
                        tbBC.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Saves the number in nudKolicina as the line's new Izdato. The line is read again from
        /// the local server by the SifraMat in tbSifra and checked against Količina and Maximum,
        /// then DODAJ writes it with "izmijeni". Unless that write started a finish, edit mode is
        /// left at the end on every path.
        /// </summary>
        private void btnSpremi_Click(object sender, EventArgs e)
        {
            Greska = "ne";
            string Sifra = "";
            int KOL = 0;
            int IZD = 0;
            string upit = "declare @BP int set @BP = 1 " +
                        "declare @OdSkl int set @OdSkl = " + OdSkl + " " +
                        "declare @ZaSkl int set @ZaSkl = " + ZaSkl + " " +
                        "declare @GK int set @GK = " + DateTime.Now.Year + " " +
                        "declare @Broj int set @Broj = " + Broj + " " +
                        "declare @BI int set @BI = " + BI + " " +
                        "SELECT TOP(1) SifraMat, Količina, Izdato FROM BOSkladiste" +
                        "S where BrojPoduzeca = @BP and BrojInt = @BI and Broj = @Broj and GodinaKnj = @GK " +
                        "and OdSkl = @OdSkl and ZaSkl = @ZaSkl and SifraMat = @SM";
            SqlCommand cmddva = new SqlCommand(upit, konl);
            // Only SifraMat is matched here; barcodes are not searched.
            cmddva.Parameters.AddWithValue("@SM", tbSifra.Text.Trim());
            try
            {
                if (konl.State != ConnectionState.Open)
                {
                    konl.Open();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška pri povezivanju na lokalnu bazu!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                Greska = "da";
                dgPrijenosnica.Update();
                dgPrijenosnica.Refresh();

                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgPrijenosnica.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }
            // The reader runs only when the open succeeded, as in tbBC_KeyDown.
            using (SqlDataReader dr = Greska == "ne" ? cmddva.ExecuteReader() : null)
            {
                if (Greska == "ne" && dr.Read())
                {
                    Sifra = dr["SifraMat"].ToString();
                    KOL = (int)dr["Količina"];
                    IZD = (int)dr["Izdato"];
                }
                else
                {
                    MSG.ShowDialog("Greška, ili artikal ne postoji na računu pa ga vratite," + Environment.NewLine + "ili artikal/BarCode nije ulistan u bazu pa molim javite komercijalisti!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                }
            }
            try
            {
                if (konl.State == ConnectionState.Open)
                {
                    konl.Close();
                }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška pri prekidu veze s lokalnim serverom!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                Greska = "da";
                dgPrijenosnica.Update();
                dgPrijenosnica.Refresh();

                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgPrijenosnica.Enabled = true;
                tbBC.Clear();
                tbBC.Focus();
            }
            if (Sifra != "" && Greska == "ne")
            {
                // The value may exceed neither the server Količina nor nudKolicina.Maximum. With
                // Količina 10 and Maximum 10, entering 7 passes and DODAJ sets Izdato to 7.
                if (((KOL - int.Parse(nudKolicina.Value.ToString())) >= 0) && (int.Parse(nudKolicina.Value.ToString()) <= int.Parse(nudKolicina.Maximum.ToString())))
                {
                    DODAJ(Sifra, KOL, IZD, int.Parse(nudKolicina.Value.ToString()), "izmijeni");
                }
                else
                {
                    // After the message, the box goes back to the line's current Izdato, clamped
                    // as elsewhere.
                    MSG.ShowDialog("Pokušavate izdati više artikala nego je na računu!" + Environment.NewLine + "Vratite višak na policu!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                    {
                        nudKolicina.Value = nudKolicina.Maximum;
                    }
                    else
                    {
                        nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
                    }
                }
            }

            // A save that issued the last piece may have started finishing through DODAJ. The
            // controls then stay disabled until RunWorkerCompleted restores them.
            if (bgwZavrsi.IsBusy)
            {
                return;
            }

            // Leaves edit mode. gbUnos, btnZavrsi and the grid come back, gbEdit is disabled and
            // tbBC is cleared for the next scan.
            dgPrijenosnica.Update();
            dgPrijenosnica.Refresh();

            gbUnos.Enabled = true;
            btnZavrsi.Enabled = true;
            gbEdit.Enabled = false;
            dgPrijenosnica.Enabled = true;
            tbBC.Clear();
            tbBC.Focus();
        }

        /// <summary>
        /// Enter or Tab in the quantity box moves focus to btnSpremi instead of saving directly.
        /// </summary>
        private void nudKolicina_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyData == Keys.Tab)
            {
                btnSpremi.Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape cancels the edit as btnOtkazi does and puts the line's Izdato back into
                // the box.
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgPrijenosnica.Enabled = true;

                if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
                }

                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Escape while btnSpremi has focus cancels the edit the same way.
        /// </summary>
        private void btnSpremi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgPrijenosnica.Enabled = true;

                if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
                }

                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// Escape while btnOtkazi has focus cancels the edit the same way.
        /// </summary>
        private void btnOtkazi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                gbUnos.Enabled = true;
                btnZavrsi.Enabled = true;
                gbEdit.Enabled = false;
                dgPrijenosnica.Enabled = true;

                if (int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()) > nudKolicina.Maximum)
                {
                    nudKolicina.Value = nudKolicina.Maximum;
                }
                else
                {
                    nudKolicina.Value = decimal.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString());
                }

                tbBC.Clear();
                tbBC.Focus();
            }
        }

        /// <summary>
        /// When focus leaves an emptied quantity box, it is refilled with the current line's
        /// Izdato, so it is not left blank.
        /// </summary>
        private void nudKolicina_Leave(object sender, EventArgs e)
        {
            if (nudKolicina.Text.Trim() == "")
            {
                nudKolicina.Text = int.Parse(dgPrijenosnica.CurrentRow.Cells[4].Value.ToString()).ToString();
            }
        }

        /// <summary>
        /// A plain click does not finish. Finishing needs the four-second hold or a right-button
        /// release, handled in MouseDown and MouseUp.
        /// </summary>
        private void btnZavrsi_Click(object sender, EventArgs e)
        {
            tbBC.Focus();
        }

        /// <summary>
        /// Restores the normal background that Prijenosnica_Deactivate turned red.
        /// </summary>
        private void Prijenosnica_Activated(object sender, EventArgs e)
        {
            this.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Any loss of focus turns the form red and plays the beep resource on its own thread,
        /// showing that input no longer goes to tbBC. DODAJ unhooks this handler around its own
        /// prompt.
        /// </summary>
        private void Prijenosnica_Deactivate(object sender, EventArgs e)
        {
            this.BackColor = Color.Red;
            #region Svirac
            try
            {
                var thread = new Thread(() => Svirac.startaj(Properties.Resources.beep));
                thread.Start();
            }
            catch
            {
                MSG.ShowDialog("Greška, ne mogu naći audio datoteku za focus!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                tbBC.Clear();
                tbBC.Focus();
            }
            #endregion
        }

        /// <summary>
        /// Marks every character that is neither a control character nor a digit as handled. Only
        /// digits and keys such as Backspace reach the box.
        /// </summary>
        private void nudKolicina_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.' || e.KeyChar != ','))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A mouse press anywhere on the grid, not only on cells, also returns focus to tbBC.
        /// </summary>
        private void dgPrijenosnica_MouseDown(object sender, MouseEventArgs e)
        {
            tbBC.Focus();
        }
        #region Prebaci
        /// <summary>
        /// Copies the issued lines of this document from the local server to the main server. It
        /// first deletes the document's existing lines there, then bulk-inserts every local line
        /// with Izdato &gt; 0. Opcija picks the destination table and column set (1 MOTPREMS, 2
        /// ROTPREMS, 3 MPRIMOPS, 4 MOtpremDiskontS). Any failure sets Greska to "da", and
        /// RunWorkerCompleted relies on that flag to skip marking the document done. The delete
        /// and the insert are one transaction.
        /// </summary>
        private void Prebaci(int BPr, int BInt, int GKnj, int BSkl, int ZSkl, int BRdok)
        {
            // Resets the flag for this copy. DoWork calls Prebaci only while the flag is "ne"
            // anyway.
            Greska = "ne";
            string SelectM = "";
            string DeleteM = "";
            string TablePrebaci = "";
            // Each case builds three strings for one destination. The select reads the local
            // BOSkladisteS with column aliases equal to the destination names, the delete removes
            // the document's existing lines on the main server, and the third names the
            // destination table. Every select takes only lines with Izdato > 0, in RB order, and
            // sends Izdato as Količina, so the main server receives issued amounts, not requested
            // ones.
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
                                    "SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj AS T_BROJ, TBrojUsl AS T_Usluge, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, IspisOpisaArtikla, StopaPU, NabCijena, MT, Oznaka1, Rok_Ozn2, Rabat2, Duzina, Precnik, OpisStavke" + Environment.NewLine +
                                    "FROM            BOSkladisteS " + Environment.NewLine +
                                    "WHERE(BrojPoduzeca = @BP) AND(BrojInt = @BI) AND(Broj = @Broj) AND(GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND(ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                                    "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DELETE FROM MOTPREMS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
                    TablePrebaci = "dbo.MOTPREMS";
                    break;
                // Only this case filters on @DT, in both the select and the delete, through
                // DatumOtprem.
                case 2:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj, TBrojUsl, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, RB AS RedniBroj, DatumOtprem, Porez, PorezNaPotr, IzMM, NabCijena, RUC, Napomena, Rabat2" + Environment.NewLine +
                                    "FROM BOSkladisteS" + Environment.NewLine +
                                    "WHERE(BrojPoduzeca = @BP) AND(BrojInt = @BI) AND(Broj = @Broj) AND(GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND(ZaSkl = @ZaSkl) AND(Izdato > 0) AND(DatumOtprem = @DT)" + Environment.NewLine +
                                    "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DELETE FROM ROTPREMS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND DatumOtprem = @DT";
                    TablePrebaci = "dbo.ROTPREMS";
                    break;
                // MPRIMOPS keys its lines on BrojPrimop, so BrojInt is aliased to that. Its select
                // carries fewer columns than the other cases.
                case 3:
                    SelectM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @Broj int SET @Broj = " + BRdok + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "SELECT        BrojPoduzeca, BrojInt AS BrojPrimop, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Proknjizen, Storniran, Operater, NabCijena, Oznaka1, Rok_Ozn2" + Environment.NewLine +
                                    "FROM            BOSkladisteS " + Environment.NewLine +
                                    "WHERE(BrojPoduzeca = @BP) AND (BrojInt = @BI) AND(Broj = @Broj) AND (GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND (ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                                    "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DELETE FROM MPRIMOPS WHERE BrojPoduzeca = @BP AND BrojPrimop = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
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
                                    "SELECT        BrojPoduzeca, BrojInt AS BrojOtprem, GodinaKnj, OdSkl AS BrojSklad, SifraMat, Izdato AS Količina, JedCijena, Rabat, StopaPP, TBroj AS T_BROJ, TBrojUsl AS T_Usluge, Cijena, Proknjizen, Storniran, Operater, ObračunatiPorez, IspisOpisaArtikla, StopaPU, NabCijena, Oznaka1, Rok_Ozn2" + Environment.NewLine +
                                    "FROM            BOSkladisteS " + Environment.NewLine +
                                    "WHERE(BrojPoduzeca = @BP) AND (BrojInt = @BI) AND(Broj = @Broj) AND (GodinaKnj = @GK) AND(OdSkl = @OdSkl) AND (ZaSkl = @ZaSkl) AND(Izdato > 0)" + Environment.NewLine +
                                    "ORDER BY RB";
                    DeleteM = "DECLARE @BP int set @BP = " + BPr + " " + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + BSkl + " " + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZSkl + " " + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + GKnj + " " + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BInt + " " + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DELETE FROM MOtpremDiskontS WHERE BrojPoduzeca = @BP AND BrojOtprem = @BI AND GodinaKnj = @GK AND BrojSklad = @OdSkl";
                    TablePrebaci = "dbo.MOtpremDiskontS";
                    break;
            }

            // The select runs on the local server and the delete on the main server, and both get
            // the same @DTD.
            SqlCommand cmdc = new SqlCommand(SelectM, konl);
            SqlCommand cmddq = new SqlCommand(DeleteM, konr);
            cmdc.Parameters.AddWithValue("@DTD", DTD ?? "");
            cmddq.Parameters.AddWithValue("@DTD", DTD ?? "");

            try
            {
                konl.Open();
            }
            catch (Exception)
            {
                Greska = "da";
                MSG.ShowDialog("Desila se greška u povezivanju na lokalni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
            }
            // The reader streams the local lines straight into SqlBulkCopy, so konl stays in use
            // until the reader is closed in the finally block.
            using (SqlDataReader dr = cmdc.ExecuteReader())
            {
                try
                {
                    konr.Open();
                }
                catch (Exception)
                {
                    Greska = "da";
                    MSG.ShowDialog("Desila se greška u povezivanju na udaljeni server!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!", Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
                }

                // The delete and the insert are committed together. Closing konr below rolls back
                // a transaction that was not committed.
                SqlTransaction tran = konr.State == ConnectionState.Open ? konr.BeginTransaction() : null;
                // The delete shares the bulk copy's transaction, so the single Commit below covers
                // both.
                cmddq.Transaction = tran;
                using (SqlBulkCopy copy = new SqlBulkCopy(konr, SqlBulkCopyOptions.Default, tran))
                {
                    copy.DestinationTableName = TablePrebaci;
                    // Each source column maps to the destination column of the same name, which is
                    // why the selects alias their columns. For MOTPREMS, TBroj AS T_BROJ lands in
                    // T_BROJ.
                    for (int i = 0; i < dr.FieldCount; i++)
                    {
                        copy.ColumnMappings.Add(dr.GetName(i), dr.GetName(i));
                    }
                    try
                    {
                        try
                        {
                            // The old lines are deleted before the copy, so the destination ends
                            // up with exactly the local issued lines and no leftover older ones.
                            cmddq.ExecuteNonQuery();

                            // Lines are written only if nothing has failed so far, including
                            // opening either connection. Without the write the delete is not
                            // committed, so the remote lines stay as they were.
                            if (Greska == "ne")
                            {
                                try
                                {
                                    copy.WriteToServer(dr);
                                    tran.Commit();
                                }
                                catch (Exception ms)
                                {
                                    Greska = "da";
                                    MSG.ShowDialog("Desila se greška prilikom upisivanja novih podataka!" + Environment.NewLine + "Dokument nije zaključen, pokušajte ponovo!" + Environment.NewLine + ms, Properties.Resources.nobc, Color.Red, Properties.Resources.Error64, "Greška!");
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
                        // Closing the reader releases konl for the close below, whether the copy
                        // succeeded or not.
                        dr.Close();
                    }
                }
            }

            // A failure to close either connection also counts as a failed finish.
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
        #endregion
        /// <summary>
        /// Runs on the worker thread. It counts the document header on the main server and, where
        /// exactly one exists, counts it again limited to Knjižen = 0. Only a present, unposted
        /// header leads to Prebaci. Greska is not reset here: it arrives as "ne" from Zavrsi, and
        /// any failure sets "da" for RunWorkerCompleted.
        /// </summary>
        private void bgwZavrsi_DoWork(object sender, DoWorkEventArgs e)
        {
            int BrojZaglavlja = 0;
            int BrojNeknjizenih = 0;

            string TableProv = "";
            string TableProvera = "";
            // Per Opcija the header table is MOTPREM, ROTPREM (also matched on DatumOtprem),
            // MPRIMOP (matched on SifSklad1 and SifSklad2 instead of BrojSklad and ŠifraKom) or
            // MOtpremDiskont. The headers are matched with SSkl as @OdSkl, while the lines in
            // Prebaci use OdSkl.
            switch (Opcija)
            {
                case 1:
                    TableProv = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                "SELECT COUNT(BrojOtprem) FROM MOTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    TableProvera = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "SELECT COUNT(BrojOtprem) FROM MOTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
                case 2:
                    TableProv = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                "SELECT COUNT(BrojOtprem) FROM ROTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND DatumOtprem = @DT AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    TableProvera = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "SELECT COUNT(BrojOtprem) FROM ROTPREM WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND DatumOtprem = @DT AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
                case 3:
                    TableProv = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                "SELECT COUNT(BrojPrimop) FROM MPRIMOP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI";
                    TableProvera = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "SELECT COUNT(BrojPrimop) FROM MPRIMOP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI AND Knjižen = 0";
                    break;
                case 4:
                    TableProv = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "SELECT COUNT(BrojOtprem) FROM MOtpremDiskont WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                    TableProvera = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "SELECT COUNT(BrojOtprem) FROM MOtpremDiskont WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI AND Knjižen = 0";
                    break;
            }

            SqlCommand cmdc = new SqlCommand(TableProv, konr);
            SqlCommand cmdcc = new SqlCommand(TableProvera, konr);
            cmdc.Parameters.AddWithValue("@DTD", DTD ?? "");
            cmdcc.Parameters.AddWithValue("@DTD", DTD ?? "");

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
                // COUNT returns an int, so the scalar is cast directly. Example: one header with
                // Knjižen = 0 gives counts of 1 and 1.
                BrojZaglavlja = (int)cmdc.ExecuteScalar();
                // The posted check runs only when exactly one header matched. BrojNeknjizenih
                // stays 0 otherwise, but that branch is not reached because BrojZaglavlja decides
                // first.
                if (BrojZaglavlja == 1)
                {
                    BrojNeknjizenih = (int)cmdcc.ExecuteScalar();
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
                // BrojZaglavlja 1 with BrojNeknjizenih 1 means the document is present and
                // unposted, so the lines are copied. BrojZaglavlja 1 with BrojNeknjizenih 0 means
                // it is posted. Any other count (0 or duplicates) is treated as missing.
                if (BrojZaglavlja == 1)
                {
                    if (BrojNeknjizenih == 1)
                    {
                        // The lines are copied with company 1, BI, the current year, OdSkl, ZaSkl
                        // and Broj.
                        Prebaci(1, BI, DateTime.Now.Year, OdSkl, ZaSkl, Broj);
                    }
                    else
                    {
                        Greska = "da";
                        MSG.ShowDialog("Dokument na udaljenom serveru je knjižen!" + Environment.NewLine + "Javite računovodstvu da rasknjiži isti pa probajte opet!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                    }
                }
                else
                {
                    Greska = "da";
                    MSG.ShowDialog("Dokument ne postoji na udaljenom serveru!" + Environment.NewLine + "Provjerite pa pokušajte ponovo!", Properties.Resources.nobc, Color.DarkRed, Properties.Resources.Stop64, "Stop!");
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. On success it first marks the header finished on the
        /// main server. Only if that worked does it set IzdajeSe 0 and Zavrsena 1 on the local
        /// BOSkladiste header, then report and close. Any failure re-enables btnZavrsi and
        /// btnIzlaz, and the scan controls too when the document was not already finished.
        /// </summary>
        private void bgwZavrsi_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception that ended DoWork (e.Error) fails the finish as Greska "da" does.
            if (Greska == "ne" && e.Error == null)
            {
                string TableZaglavljeR = "";
                // The local header update matches the document on Datum = @DT as well as on its
                // numbers, and records the operator through @OP.
                string TableZaglavljeL = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                        "DECLARE @OdSkl int SET @OdSkl = " + OdSkl.ToString() + Environment.NewLine +
                                        "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                        "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                        "DECLARE @Broj int SET @Broj = " + Broj.ToString() + Environment.NewLine +
                                        "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                        "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                        "UPDATE BOSkladiste" +
                                        " SET IzdajeSe = 0, Zavrsena = 1, Operater = @OP WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND Broj = @Broj " +
                                        "AND BrojInt = @BI AND OdSkl = @OdSkl AND ZaSkl = @ZaSkl AND Datum = @DT";
                // The remote mark is the text 'Završen' in Napomena for MOTPREM and
                // MOtpremDiskont, in Narudžba for ROTPREM, and in Opis for MPRIMOP.
                switch (Opcija)
                {
                    case 1:
                        TableZaglavljeR = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "UPDATE MOTPREM SET Napomena = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                        break;
                    case 2:
                        TableZaglavljeR = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "UPDATE ROTPREM SET Narudžba = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND DatumOtprem = @DT AND BrojOtprem = @BI";
                        break;
                    case 3:
                        TableZaglavljeR = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "UPDATE MPRIMOP SET Opis = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND SifSklad1 = @OdSkl AND SifSklad2 = @ZaSkl AND BrojPrimop = @BI";
                        break;
                    case 4:
                        TableZaglavljeR = "DECLARE @BP int SET @BP = 1" + Environment.NewLine +
                                    "DECLARE @OdSkl int SET @OdSkl = " + SSkl.ToString() + Environment.NewLine +
                                    "DECLARE @ZaSkl int SET @ZaSkl = " + ZaSkl.ToString() + Environment.NewLine +
                                    "DECLARE @GK int SET @GK = " + DateTime.Now.Year.ToString() + Environment.NewLine +
                                    "DECLARE @DT datetime SET @DT = @DTD" + Environment.NewLine +
                                    "DECLARE @BI int SET @BI = " + BI.ToString() + Environment.NewLine +
                                    "UPDATE MOtpremDiskont SET Napomena = 'Završen' WHERE BrojPoduzeca = @BP AND GodinaKnj = @GK AND BrojSklad = @OdSkl AND ŠifraKom = @ZaSkl AND BrojOtprem = @BI";
                        break;
                }

                // Every case declares @DT from @DTD, but only the ROTPREM update uses it in its
                // WHERE.
                SqlCommand cmdupZaglavljeR = new SqlCommand(TableZaglavljeR, konr);
                cmdupZaglavljeR.Parameters.AddWithValue("@DTD", DTD ?? "");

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
                    cmdupZaglavljeR.ExecuteNonQuery();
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

                // The local header changes only after the remote mark succeeded. A remote failure
                // leaves the document open locally, and btnZavrsi comes back for another try.
                if (Greska == "ne")
                {
                    SqlCommand cmdupZaglavljeL = new SqlCommand(TableZaglavljeL, konl);
                    cmdupZaglavljeL.Parameters.AddWithValue("@DTD", DTD ?? "");
                    cmdupZaglavljeL.Parameters.AddWithValue("@OP", Operater ?? "");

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
                        cmdupZaglavljeL.ExecuteNonQuery();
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
                        // Full success: the message reports Razlike, and Close leads to
                        // Prijenosnica_FormClosed.
                        MSG.ShowDialog("Gotovo izdavanje robe." + Environment.NewLine + "Razlika " + Razlike + ".", Properties.Resources.tada, Color.Blue, Properties.Resources.Information64, "Informacija");
                        Close();
                    }
                    else
                    {
                        // A document opened as finished (Zavrsena 1) keeps its input controls off;
                        // otherwise scanning can resume.
                        if (Zavrsena == 0)
                        {
                            gbUnos.Enabled = true;
                            gbEdit.Enabled = false;
                            dgPrijenosnica.Enabled = true;

                            tbBC.Focus();
                        }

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
                        dgPrijenosnica.Enabled = true;

                        tbBC.Focus();
                    }

                    btnZavrsi.Enabled = true;
                    btnIzlaz.Enabled = true;

                    MSG.ShowDialog("Desila se greška, račun nije potvrđen!" + Environment.NewLine + "Pokušajte ponovo!", Properties.Resources.nobc, Color.Orange, Properties.Resources.Warning64, "Upozorenje!");
                }
            }
            else
            {
                // Failures inside DoWork showed their own message there, so this branch only
                // restores the controls.
                if (Zavrsena == 0)
                {
                    gbUnos.Enabled = true;
                    gbEdit.Enabled = false;
                    dgPrijenosnica.Enabled = true;

                    tbBC.Focus();
                }

                btnZavrsi.Enabled = true;
                btnIzlaz.Enabled = true;
            }
        }

        /// <summary>
        /// Finds the largest font size from 1 to 100 at which the control's text, word-wrapped to
        /// its width, still fits its height, and applies that size. Sizes are tried upward, and the
        /// first one that is too tall ends the search. If none is too tall, the size is 100.
        /// </summary>
        private void ReSizeText(Control tx)
        {
            if (tx.Text.Length > 0)
            {
                int maxSize = 100;

                using (tx.CreateGraphics())
                {
                    for (int i = 1; i <= maxSize; i++)
                    {
                        using (var testFont = new Font(tx.Font.FontFamily, i))
                        {
                            SizeF size = TextRenderer.MeasureText(tx.Text, testFont, new Size(tx.Width, int.MaxValue), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                            try
                            {
                                // Example: if size 31 measures taller than the box and 30 did not,
                                // maxSize becomes 30.
                                if (size.Height > tx.Height)
                                {
                                    maxSize = i - 1;
                                    break;
                                }
                            }
                            catch (Win32Exception)
                            {
                                maxSize = 20;
                            }
                        }
                    }
                }

                Font stari = tx.Font;
                tx.Font = new Font(tx.Font.FontFamily, maxSize);
                // A font equal to the old one is not taken, and the old one stays in use.
                if (tx.Font != stari)
                {
                    stari.Dispose();
                }
            }
        }

        /// <summary>
        /// Each new article name is fitted to the panel.
        /// </summary>
        private void tbArtikal_TextChanged(object sender, EventArgs e)
        {
            if (tbArtikal.Text.Trim() != "")
            {
                ReSizeText(this.tbArtikal);
            }
        }

        /// <summary>
        /// Resizing the form resizes tbArtikal through its anchors, and the text is fitted again.
        /// </summary>
        private void tbArtikal_SizeChanged(object sender, EventArgs e)
        {
            if (tbArtikal.Text.Trim() != "")
            {
                ReSizeText(this.tbArtikal);
            }
        }

        /// <summary>
        /// Closing runs Prijenosnica_FormClosed, which brings back the form in Forme.skladiste.
        /// </summary>
        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the on-screen keyboard and returns focus to the box in use: nudKolicina in edit
        /// mode, tbBC otherwise.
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
    }
}
