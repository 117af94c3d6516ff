/*
 * Parses config.ini into static connection strings and settings, fills the operator list from the
 * local server, and opens the document list when the name and password match. Load must run
 * UcitajPostavke before PopuniListuOperatera, because the list query uses konlText built there.
 * When the Skladiste window closes, its FormClosed handler clears the password and shows this form
 * again, so the login screen lives for the whole session. In tablet mode, touching the password
 * field also opens an on-screen keyboard.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using ZendeRio.Properties;

namespace ZendeRio
{
    /// <summary>
    /// Start form. It reads config.ini, which every other screen depends on through the static
    /// members below, and logs an operator in to the document list.
    /// </summary>
    public class Prijava : System.Windows.Forms.Form
    {
        private Label lblOperater;
        private ComboBox cbOperater;
        private Label lblLozinka;
        private TextBox tbLozinka;
        private Button btnPrijava;
        private Button btnOperateri;
        private Button btnIzlaz;

        /// <summary>
        /// Connection strings of the local server (konl), the main server (konr) and the main
        /// server's BAZA catalog (kond).
        /// </summary>
        public static string konlText;
        public static string konrText;
        public static string kondText;
        /// <summary>
        /// Bare SERVER value, kept without the connection-string wrapping.
        /// </summary>
        public static string RServer;
        /// <summary>
        /// True only when TAB is exactly "1"; any other value, or no TAB line, gives false.
        /// </summary>
        public static bool TabMode;
        /// <summary>
        /// Rows per page in the paged grids, taken from RED.
        /// </summary>
        public static int BrojRedova;

        /// <summary>
        /// The admin password of the Operateri screen, as StringCipher.Encrypt gives it with
        /// CryptPass. PASS in config.ini is encrypted with the same passphrase.
        /// </summary>
        public const string ADM = "ai8nIGUSwnAwE3CXZf/IKA==";
        public const string CryptPass = "ZendeRio-Prijava-2017";

        private System.ComponentModel.IContainer components = null;

        public Prijava()
        {
            InitializeComponent();
            // The form is set to Maximized in InitializeComponent, so without a border it has no
            // title bar; Escape or btnIzlaz closes it.
            this.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Without a password that decrypts, no server can be reached, so the program ends.
        /// </summary>
        private void Prijava_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception is caught, including a missing file or a non-numeric RED, and all
                // of them lead to the same PASS message and exit.
                UcitajPostavke();
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška u konfiguracijskoj datoteci config.ini!" + Environment.NewLine + "Lozinka servera (PASS) nije ispravna.", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                // Closing inside Load is not allowed everywhere, so it waits for the message loop.
                BeginInvoke(new Action(Close));
                // The return skips PopuniListuOperatera, which would otherwise try to open a
                // connection with a konlText that was never built.
                return;
            }
            PopuniListuOperatera();
        }

        /// <summary>
        /// Reads config.ini as Program writes it: one KEY/value a line, split at the first '/'.
        /// </summary>
        private void UcitajPostavke()
        {
            // Keys absent from the file keep these empty strings.
            string server = "", lokalni = "", baza = "", korisnik = "", pass = "", tab = "", red = "";
            foreach (string linija in File.ReadAllLines(Application.StartupPath + @"\config.ini"))
            {
                // Only the first '/' splits, so a line "A/b/c" gives key "A" and value "b/c".
                // Lines without '/' and unknown keys are ignored, and a repeated key keeps its
                // last value.
                int i = linija.IndexOf('/');
                if (i < 0) { continue; }
                string vrijednost = linija.Substring(i + 1).Trim();
                switch (linija.Substring(0, i).Trim())
                {
                    case "SERVER": server = vrijednost; break;
                    case "LOKALNI": lokalni = vrijednost; break;
                    case "BAZA": baza = vrijednost; break;
                    case "KORISNIK": korisnik = vrijednost; break;
                    case "PASS": pass = vrijednost; break;
                    case "TAB": tab = vrijednost; break;
                    case "RED": red = vrijednost; break;
                }
            }

            // Decrypt runs before any static is assigned, so if it throws, none of the fields
            // below are changed.
            string prijava = ";User ID=" + korisnik + ";Password=" + StringCipher.Decrypt(pass, CryptPass);
            // All three strings share the same user and password and differ only in data source
            // and catalog.
            konlText = "Data Source=" + lokalni + ";Initial Catalog=" + baza + prijava;
            konrText = "Data Source=" + server + ";Initial Catalog=" + baza + prijava;
            kondText = "Data Source=" + server + ";Initial Catalog=BAZA" + prijava;
            RServer = server;
            TabMode = tab == "1";
            BrojRedova = int.Parse(red);
        }

        /// <summary>
        /// Lists the local operators, as Operateri.PopuniListuOperatera does.
        /// </summary>
        private void PopuniListuOperatera()
        {
            SqlConnection konl = new SqlConnection(konlText);
            // Clearing before the try means a failed connection leaves an empty list, not stale
            // names.
            cbOperater.Items.Clear();
            try
            {
                konl.Open();
                SqlCommand cmd = new SqlCommand("select Ime from Operateri", konl);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Prijavi compares cbOperater.Text against Ime, so the text these items
                        // display is what must match the table.
                        cbOperater.Items.Add(new ComboboxItem<string>(reader[0].ToString()));
                    }
                    reader.Close();
                }
                konl.Close();
                // With no rows nothing is selected, and Prijavi then sends an empty name.
                if (cbOperater.Items.Count > 0) { cbOperater.SelectedIndex = 0; }
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška prilikom povezivanja na lokalni server!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
            }
            // Focus goes to the password field whether or not loading succeeded.
            tbLozinka.Focus();
        }

        /// <summary>
        /// The password is kept in the operator's Email column, where the Operateri screen writes
        /// it.
        /// </summary>
        private void Prijavi()
        {
            int ispravnih = 0;
            SqlConnection konl = new SqlConnection(konlText);
            // Name and password are sent as parameters, not pasted into the SQL text.
            SqlCommand cmd = new SqlCommand("SELECT COUNT(Ime) FROM Operateri WHERE Ime = @Ime AND Email = @Email", konl);
            cmd.Parameters.AddWithValue("@Ime", cbOperater.Text);
            cmd.Parameters.AddWithValue("@Email", tbLozinka.Text);
            try
            {
                konl.Open();
                // COUNT returns an int, so the cast holds. Any value above zero, including
                // duplicate operator rows, counts as a match.
                ispravnih = (int)cmd.ExecuteScalar();
                konl.Close();
            }
            catch (Exception)
            {
                MSG.ShowDialog("Greška prilikom povezivanja na lokalni server!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                // On a connection failure the typed password is kept, so the user can retry.
                return;
            }

            if (ispravnih == 0)
            {
                MSG.ShowDialog("Lozinka nije ispravna!", Resources.nobc,
                    Color.DarkRed, Resources.Stop64, "Stop!");
                tbLozinka.Clear();
                tbLozinka.Focus();
                return;
            }

            Forme.skladiste = new Skladiste(cbOperater.Text);
            // This handler is attached before Show so it is in place for the first close; without
            // it, this hidden form would never become visible again.
            Forme.skladiste.FormClosed += (s, a) =>
            {
                tbLozinka.Clear();
                Show();
                tbLozinka.Focus();
            };
            // The list is shown before this form hides, so a window stays visible throughout.
            Forme.skladiste.Show();
            Hide();
        }

        private void tbLozinka_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Prijavi();
            }
        }

        private void btnPrijava_Click(object sender, EventArgs e)
        {
            Prijavi();
        }

        /// <summary>
        /// Operateri can copy operators in, so the list is read again when it closes.
        /// </summary>
        private void btnOperateri_Click(object sender, EventArgs e)
        {
            new Operateri().ShowDialog();
            PopuniListuOperatera();
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Prijava_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so Escape reaches this handler even while the text box or combo
            // box has focus.
            if (e.KeyCode == Keys.Escape) { Close(); }
        }

        private void tbLozinka_Click(object sender, EventArgs e)
        {
            // In tablet mode, touching the field opens the on-screen keyboard.
            if (TabMode) { OnScreenKeyboard.Show(); }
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
        /// tbLozinka has TabIndex 0 so it gets focus first, and both side buttons have TabStop
        /// false, so Tab cycles only the password, the list and Prijava.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOperater = new Label();
            this.cbOperater = new ComboBox();
            this.lblLozinka = new Label();
            this.tbLozinka = new TextBox();
            this.btnPrijava = new Button();
            this.btnOperateri = new Button();
            this.btnIzlaz = new Button();
            this.SuspendLayout();
            // 
            // lblOperater
            // 
            this.lblOperater.AutoSize = true;
            this.lblOperater.Font = new Font("Microsoft Sans Serif", 35F);
            this.lblOperater.Location = new Point(12, 121);
            this.lblOperater.Name = "lblOperater";
            this.lblOperater.TabIndex = 5;
            this.lblOperater.Text = "User:";
            // 
            // cbOperater
            // 
            this.cbOperater.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbOperater.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOperater.Font = new Font("Microsoft Sans Serif", 35F);
            this.cbOperater.IntegralHeight = false;
            this.cbOperater.Location = new Point(211, 118);
            this.cbOperater.MaxDropDownItems = 10;
            this.cbOperater.Name = "cbOperater";
            this.cbOperater.Size = new Size(481, 62);
            this.cbOperater.TabIndex = 1;
            // 
            // lblLozinka
            // 
            this.lblLozinka.AutoSize = true;
            this.lblLozinka.Font = new Font("Microsoft Sans Serif", 35F);
            this.lblLozinka.Location = new Point(12, 189);
            this.lblLozinka.Name = "lblLozinka";
            this.lblLozinka.TabIndex = 6;
            this.lblLozinka.Text = "Pass:";
            // 
            // tbLozinka
            // 
            this.tbLozinka.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbLozinka.Font = new Font("Microsoft Sans Serif", 35F);
            this.tbLozinka.Location = new Point(211, 186);
            this.tbLozinka.Name = "tbLozinka";
            this.tbLozinka.PasswordChar = '*';
            this.tbLozinka.Size = new Size(481, 60);
            this.tbLozinka.TabIndex = 0;
            this.tbLozinka.Click += new EventHandler(this.tbLozinka_Click);
            this.tbLozinka.KeyDown += new KeyEventHandler(this.tbLozinka_KeyDown);
            // 
            // btnPrijava
            // 
            this.btnPrijava.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnPrijava.Font = new Font("Microsoft Sans Serif", 35F);
            this.btnPrijava.Image = Resources.Login64;
            this.btnPrijava.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPrijava.Location = new Point(12, 262);
            this.btnPrijava.Name = "btnPrijava";
            this.btnPrijava.Size = new Size(680, 80);
            this.btnPrijava.TabIndex = 2;
            this.btnPrijava.Text = "Prijava";
            this.btnPrijava.UseVisualStyleBackColor = true;
            this.btnPrijava.Click += new EventHandler(this.btnPrijava_Click);
            // 
            // btnOperateri
            // 
            this.btnOperateri.Image = Resources.Users96;
            this.btnOperateri.Location = new Point(12, 12);
            this.btnOperateri.Name = "btnOperateri";
            this.btnOperateri.Size = new Size(100, 100);
            this.btnOperateri.TabIndex = 3;
            this.btnOperateri.TabStop = false;
            this.btnOperateri.UseVisualStyleBackColor = true;
            this.btnOperateri.Click += new EventHandler(this.btnOperateri_Click);
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnIzlaz.Image = Resources.Exit64;
            this.btnIzlaz.Location = new Point(612, 12);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new Size(80, 80);
            this.btnIzlaz.TabIndex = 4;
            this.btnIzlaz.TabStop = false;
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new EventHandler(this.btnIzlaz_Click);
            // 
            // Prijava
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(704, 561);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.btnOperateri);
            this.Controls.Add(this.btnPrijava);
            this.Controls.Add(this.tbLozinka);
            this.Controls.Add(this.lblLozinka);
            this.Controls.Add(this.cbOperater);
            this.Controls.Add(this.lblOperater);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Prijava";
            this.Text = "Prijava";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Prijava_Load);
            this.KeyDown += new KeyEventHandler(this.Prijava_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
