/*
 * Runs a full-screen operator maintenance form that stays locked until the password typed into
 * tbPass matches a value decrypted from Prijava settings. Once the password matches, names from
 * the local Operateri table fill the combo box. The panel then either writes the second text box
 * into the chosen operator's Email column, or copies operators missing locally from the server
 * named by Prijava.RServer after a successful ping. Both actions open the shared konl connection,
 * run one command, close it and then close the form. A failed open, query or close shows its own
 * MSG.ShowDialog message and re-enables the panel. The static Prompt class builds a separate
 * two-button dialog that returns 1 or 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using ZendeRio.Properties;
using System.Net.NetworkInformation;

namespace ZendeRio
{
    public class Operateri : System.Windows.Forms.Form
    {
        private GroupBox gbKonfiguracija;
        private Button btnPrebaciOperatere;
        private ComboBox cbOperater;
        private Button btnSpremiKonfiguraciju;
        private TextBox tbSQLPass;
        private Label lblSQLPass;
        private Label label2;
        private TextBox tbPass;
        private Label lblLozinka;
        private Button btnIzlaz;

        /// <summary>
        /// Created once from Prijava.konlText and reused by every action. Each action opens and
        /// closes it, so a path that left it open would make the next Open throw.
        /// </summary>
        SqlConnection konl = new SqlConnection(Prijava.konlText);

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The group box, and with it every control inside it, stays disabled until tbPass_KeyDown
        /// accepts the password. With no border and the maximized state set in InitializeComponent,
        /// the form fills the screen.
        /// </summary>
        public Operateri()
        {
            InitializeComponent();

            gbKonfiguracija.Enabled = false;
            this.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// A wrong password closes the whole form, so each opening allows one attempt. A correct
        /// one disables tbPass, so the operator list is loaded only once per form.
        /// </summary>
        private void tbPass_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter))
            {
                if (tbPass.Text != StringCipher.Decrypt(Prijava.ADM, Prijava.CryptPass))
                {
                    MSG.ShowDialog("Lozinka nije ispravna!", Resources.nobc,
                        Color.DarkRed, Resources.Stop64, "Stop!");
                
                    Close();
                }
                else
                {
                    tbPass.Enabled = false;
                    PopuniListuOperatera();
                }
            }
            else if (e.KeyCode == Keys.Escape) { Close(); }   
        }

        /// <summary>
        /// Open, read and close each sit in their own try block, so a failure in one step still
        /// lets the next step run. Each failure shows its own message and re-enables the panel.
        /// </summary>
        private void PopuniListuOperatera()
        {
            // reading 
            try { konl.Open(); }
            catch (Exception) {
                MSG.ShowDialog("Greška prilikom povezivanja na lokalni server!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }

            try
            {
                //  reading databse
                // Simple select command        
                SqlCommand cmd = new SqlCommand("select Ime from Operateri", konl);
                // open the reader using cmd
                using (var reader = cmd.ExecuteReader())
                {
                    cbOperater.DisplayMember = "Ime";

                    // read from the database and populate it onto the list
                    while (reader.Read())
                    {
                        // Item text                   1st Column of the database
                        cbOperater.Items.Add(new ComboboxItem<string>(reader[0].ToString()));
                    }

                    // close the reader. Done.
                    reader.Close();
                    reader.Dispose();
                }

                // If the table returned no rows, index 0 does not exist and this line throws. An
                // empty table therefore ends in the loading-error message below, with the panel
                // enabled but the list empty.
                cbOperater.SelectedIndex = 0;
                gbKonfiguracija.Enabled = true;
            }
            catch (Exception) {
                MSG.ShowDialog("Greška prilikom liste učitavanja operatera!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }

            try { konl.Close(); }
            catch (Exception) {
                MSG.ShowDialog("Greška prilikom raskida veze s lokalnim serverom!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }
        }

        /// <summary>
        /// The panel is disabled while the update runs, so the buttons cannot start a second
        /// command on the shared connection.
        /// </summary>
        private void btnSpremiKonfiguraciju_Click(object sender, EventArgs e)
        {
            gbKonfiguracija.Enabled = false;
            
            // upit definicija
            SqlCommand upit = new SqlCommand("UPDATE Operateri set Email = @Email Where Ime = @Ime", konl);
            // The name and the value are passed as parameters rather than joined into the SQL
            // text. The affected-row count is not read, so the success message follows any run
            // that does not throw, including one that matches no row.
            upit.Parameters.AddWithValue("@Email", tbSQLPass.Text);
            // The combo box is a DropDownList, so Text is either one of the loaded names or empty.
            upit.Parameters.AddWithValue("@Ime", cbOperater.Text);

            // reading 
            try { konl.Open(); }
            catch (Exception) { 
                MSG.ShowDialog("Greška prilikom povezivanja na lokalni server!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }

            try
            {
                //  reading databse
                upit.ExecuteNonQuery();

                MSG.ShowDialog("Uspješno izmijenjena lozinka za operatera: " + cbOperater.Text + ", molim provjerite...", Resources.beep,
                    Color.Blue, Resources.Information64, "Informacija");

                gbKonfiguracija.Enabled = true;
            }
            catch (Exception) { 
                MSG.ShowDialog("Greška prilikom izmjene lozinke!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }

            try { konl.Close(); }
            catch (Exception) { 
                MSG.ShowDialog("Greška prilikom raskida veze s lokalnim serverom!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                gbKonfiguracija.Enabled = true;
            }

            // The form closes after the save whatever the outcome, so the operator has to reopen
            // it and enter the password again.
            this.Close();
        }

        private void btnPrebaciOperatere_Click(object sender, EventArgs e)
        {
            // check the connection to remote server
            Ping ping = new Ping();
            // The remote server is pinged first, so an unreachable server gives a message instead
            // of a failed query. A name that cannot be resolved throws instead of failing.
            PingReply pingreply = null;
            try { pingreply = ping.Send(Prijava.RServer); } catch (Exception) { }

            // pingreply stays null when Send threw. A thrown ping and a failed ping therefore both
            // take the else branch.
            if (pingreply != null && pingreply.Status == IPStatus.Success)
            {
                gbKonfiguracija.Enabled = false;

                // upit definicija
                SqlCommand upit = new SqlCommand("INSERT INTO Operateri SELECT * FROM [" + Prijava.RServer.Replace("]", "]]") + "].BAZA.dbo.Operateri WHERE Ime NOT IN (SELECT Ime FROM Operateri)", konl);

                // reading 
                try { konl.Open(); }
                catch (Exception) { 
                    MSG.ShowDialog("Greška prilikom povezivanja na lokalni server!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                    gbKonfiguracija.Enabled = true;
                }

                try
                {
                    // ExecuteNonQuery returns the number of inserted rows; in the example above,
                    // vazecih is 2.
                    int vazecih = upit.ExecuteNonQuery();
                    // Zero means every remote name already exists locally, which is reported as
                    // information rather than as an error.
                    if (vazecih != 0) {
                        MSG.ShowDialog("Uspješno prebačeno " + vazecih.ToString() + ", molim provjerite!", Resources.beep,
                            Color.Blue, Resources.Information64, "Informacija");
                    } else {
                        MSG.ShowDialog("Operateri su ažurni, nije prebačen niti jedan novi!", Resources.beep,
                            Color.Blue, Resources.Information64, "Informacija");
                    }
                    
                    gbKonfiguracija.Enabled = true;
                }
                catch (Exception) {
                    MSG.ShowDialog("Greška prilikom prebacivanja operatera!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                    gbKonfiguracija.Enabled = true;
                }

                try { konl.Close(); }
                catch (Exception) { 
                    MSG.ShowDialog("Greška prilikom raskidu veze s lokalnim serverom!", Resources.nobc,
                    Color.Red, Resources.Error64, "Greška!");
                    gbKonfiguracija.Enabled = true;
                }
            }
            else
            {
                MSG.ShowDialog("Niste povezani na udaljeni server!", Resources.nobc,
                Color.Red, Resources.Error64, "Greška!");
            }

            // Reached from both branches, so an unreachable server also closes the form.
            this.Close();
        }

        private void tbSQLPass_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter))
            {
                btnSpremiKonfiguraciju.Focus();
            }
            else if (e.KeyCode == Keys.Escape) { Close(); }
        }

        private void cbOperater_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { Close(); }
        }

        private void btnSpremiKonfiguraciju_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { Close(); }
        }

        private void btnPrebaciOperatere_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { Close(); }
        }

        private void btnIzlaz_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tbPass_Click(object sender, EventArgs e)
        {
            // In tablet mode, clicking the field brings up the on-screen keyboard, because there
            // may be no physical keyboard.
            if (Prijava.TabMode) { OnScreenKeyboard.Show(); }
        }

        private void tbSQLPass_Click(object sender, EventArgs e)
        {
            if (Prijava.TabMode) { OnScreenKeyboard.Show(); }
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
        /// tbPass, lblLozinka and btnIzlaz are placed on the form itself rather than in
        /// gbKonfiguracija. They therefore stay usable while the group box is disabled.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Operateri));
            this.gbKonfiguracija = new GroupBox();
            this.btnPrebaciOperatere = new Button();
            this.cbOperater = new ComboBox();
            this.btnSpremiKonfiguraciju = new Button();
            this.tbSQLPass = new TextBox();
            this.lblSQLPass = new Label();
            this.label2 = new Label();
            this.tbPass = new TextBox();
            this.lblLozinka = new Label();
            this.btnIzlaz = new Button();
            this.gbKonfiguracija.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbKonfiguracija
            // 
            this.gbKonfiguracija.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbKonfiguracija.Controls.Add(this.btnPrebaciOperatere);
            this.gbKonfiguracija.Controls.Add(this.cbOperater);
            this.gbKonfiguracija.Controls.Add(this.btnSpremiKonfiguraciju);
            this.gbKonfiguracija.Controls.Add(this.tbSQLPass);
            this.gbKonfiguracija.Controls.Add(this.lblSQLPass);
            this.gbKonfiguracija.Controls.Add(this.label2);
            this.gbKonfiguracija.Location = new Point(12, 98);
            this.gbKonfiguracija.Name = "gbKonfiguracija";
            this.gbKonfiguracija.Size = new Size(680, 451);
            this.gbKonfiguracija.TabIndex = 7;
            this.gbKonfiguracija.TabStop = false;
            // 
            // btnPrebaciOperatere
            // 
            this.btnPrebaciOperatere.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnPrebaciOperatere.Font = new Font("Microsoft Sans Serif", 35F);
            this.btnPrebaciOperatere.Image = Resources.User64;
            this.btnPrebaciOperatere.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnPrebaciOperatere.Location = new Point(6, 365);
            this.btnPrebaciOperatere.Name = "btnPrebaciOperatere";
            this.btnPrebaciOperatere.Size = new Size(668, 80);
            this.btnPrebaciOperatere.TabIndex = 4;
            this.btnPrebaciOperatere.Text = "Preuzmi operatere";
            this.btnPrebaciOperatere.UseVisualStyleBackColor = true;
            this.btnPrebaciOperatere.Click += new EventHandler(this.btnPrebaciOperatere_Click);
            this.btnPrebaciOperatere.KeyDown += new KeyEventHandler(this.btnPrebaciOperatere_KeyDown);
            // 
            // cbOperater
            // 
            this.cbOperater.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbOperater.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOperater.Font = new Font("Microsoft Sans Serif", 35F);
            this.cbOperater.FormattingEnabled = true;
            this.cbOperater.IntegralHeight = false;
            // 54 is shorter than a line of the 35 pt font, and Mono then draws no names.
            this.cbOperater.ItemHeight = 60;
            this.cbOperater.Location = new Point(205, 18);
            this.cbOperater.MaxDropDownItems = 10;
            this.cbOperater.Name = "cbOperater";
            this.cbOperater.Size = new Size(469, 62);
            this.cbOperater.TabIndex = 1;
            this.cbOperater.KeyDown += new KeyEventHandler(this.cbOperater_KeyDown);
            // 
            // btnSpremiKonfiguraciju
            // 
            this.btnSpremiKonfiguraciju.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSpremiKonfiguraciju.Font = new Font("Microsoft Sans Serif", 35F);
            this.btnSpremiKonfiguraciju.Image = Resources.Save64;
            this.btnSpremiKonfiguraciju.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSpremiKonfiguraciju.Location = new Point(6, 152);
            this.btnSpremiKonfiguraciju.Name = "btnSpremiKonfiguraciju";
            this.btnSpremiKonfiguraciju.Size = new Size(668, 80);
            this.btnSpremiKonfiguraciju.TabIndex = 3;
            this.btnSpremiKonfiguraciju.Text = "Spremi";
            this.btnSpremiKonfiguraciju.UseVisualStyleBackColor = true;
            this.btnSpremiKonfiguraciju.Click += new EventHandler(this.btnSpremiKonfiguraciju_Click);
            this.btnSpremiKonfiguraciju.KeyDown += new KeyEventHandler(this.btnSpremiKonfiguraciju_KeyDown);
            // 
            // tbSQLPass
            // 
            this.tbSQLPass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbSQLPass.Font = new Font("Microsoft Sans Serif", 35F);
            this.tbSQLPass.Location = new Point(205, 86);
            this.tbSQLPass.Name = "tbSQLPass";
            this.tbSQLPass.PasswordChar = '*';
            this.tbSQLPass.Size = new Size(469, 60);
            this.tbSQLPass.TabIndex = 2;
            this.tbSQLPass.Click += new EventHandler(this.tbSQLPass_Click);
            this.tbSQLPass.KeyDown += new KeyEventHandler(this.tbSQLPass_KeyDown);
            // 
            // lblSQLPass
            // 
            this.lblSQLPass.AutoSize = true;
            this.lblSQLPass.Font = new Font("Microsoft Sans Serif", 35F);
            this.lblSQLPass.Location = new Point(6, 89);
            this.lblSQLPass.Name = "lblSQLPass";
            this.lblSQLPass.Size = new Size(141, 54);
            this.lblSQLPass.TabIndex = 6;
            this.lblSQLPass.Text = "Pass:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 35F);
            this.label2.Location = new Point(6, 21);
            this.label2.Name = "label2";
            this.label2.Size = new Size(136, 54);
            this.label2.TabIndex = 5;
            this.label2.Text = "User:";
            // 
            // tbPass
            // 
            this.tbPass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbPass.Font = new Font("Microsoft Sans Serif", 48F);
            this.tbPass.Location = new Point(217, 12);
            this.tbPass.Name = "tbPass";
            this.tbPass.PasswordChar = '*';
            this.tbPass.Size = new Size(389, 80);
            this.tbPass.TabIndex = 0;
            this.tbPass.Click += new EventHandler(this.tbPass_Click);
            this.tbPass.KeyDown += new KeyEventHandler(this.tbPass_KeyDown);
            // 
            // lblLozinka
            // 
            this.lblLozinka.AutoSize = true;
            this.lblLozinka.Font = new Font("Microsoft Sans Serif", 48F);
            this.lblLozinka.Location = new Point(12, 15);
            this.lblLozinka.Name = "lblLozinka";
            this.lblLozinka.Size = new Size(193, 73);
            this.lblLozinka.TabIndex = 11;
            this.lblLozinka.Text = "Pass:";
            // 
            // btnIzlaz
            // 
            this.btnIzlaz.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnIzlaz.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            this.btnIzlaz.ForeColor = Color.Green;
            this.btnIzlaz.Image = Resources.Exit64;
            this.btnIzlaz.Location = new Point(612, 12);
            this.btnIzlaz.Name = "btnIzlaz";
            this.btnIzlaz.Size = new Size(80, 80);
            this.btnIzlaz.TabIndex = 108;
            this.btnIzlaz.TabStop = false;
            this.btnIzlaz.UseVisualStyleBackColor = true;
            this.btnIzlaz.Click += new EventHandler(this.btnIzlaz_Click);
            // 
            // Operateri
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(704, 561);
            this.Controls.Add(this.btnIzlaz);
            this.Controls.Add(this.gbKonfiguracija);
            this.Controls.Add(this.tbPass);
            this.Controls.Add(this.lblLozinka);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 251);
            this.Name = "Operateri";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Operateri";
            this.WindowState = FormWindowState.Maximized;
            this.gbKonfiguracija.ResumeLayout(false);
            this.gbKonfiguracija.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    
    public static class Prompt
    {
        /// <summary>
        /// Builds a fresh borderless form on every call and blocks until that form closes. It
        /// returns 1 when the confirmation button is clicked. The cancel button, or any other way
        /// of closing the form, returns 0.
        /// </summary>
        public static int ShowDialog(string LBLText, string DAText, string NEText)
        {
            Form prompt = new Form();
            prompt.MinimumSize = new Size(720, 500);
            prompt.MaximumSize = new Size(720, 500);
            prompt.FormBorderStyle = FormBorderStyle.None;
            prompt.StartPosition = FormStartPosition.CenterParent;
            
            Panel PGlava = new Panel();
            PGlava.Size = new Size(710, 55);
            PGlava.BackColor= Color.Blue;
            PGlava.ForeColor = Color.White;
            PGlava.Dock = DockStyle.Top;

            Label LBLPitanje = new Label() { Text = "Pitanje?" };
            LBLPitanje.Font = new Font("Microsoft Sans Serif", 25.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LBLPitanje.Location = new Point(5, 5);
            LBLPitanje.Size = new Size(500, 45);
            PGlava.Controls.Add(LBLPitanje);
            LBLPitanje.TextAlign = ContentAlignment.MiddleLeft;

            // A read-only multiline TextBox with a vertical scroll bar is used, so long question
            // text can scroll instead of being cut off.
            TextBox LBLTekst = new TextBox() { Text = LBLText };
            LBLTekst.Font = new Font("Microsoft Sans Serif", 35.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LBLTekst.Location = new Point(5, 60);
            LBLTekst.ReadOnly = true;
            LBLTekst.Size = new Size(710, 285);
            LBLTekst.Multiline = true;
            LBLTekst.TextAlign = HorizontalAlignment.Center;
            LBLTekst.Dock = DockStyle.None;
            LBLTekst.TabIndex = 2;
            LBLTekst.TabStop = false;
            LBLTekst.ScrollBars = ScrollBars.Vertical;

            Button confirmation = new Button() { Text = DAText };
            confirmation.Location = new Point(171, 161);
            confirmation.Size = new Size(107, 75);
            confirmation.TabIndex = 0;
            confirmation.Font = new Font("Microsoft Sans Serif", 35.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // With Dock set to Bottom, the layout places the button at the bottom and stretches it
            // to the form's width, so the Location and width above are overridden. Only the height
            // of 75 remains in effect.
            confirmation.Dock = DockStyle.Bottom;
            confirmation.Image = Properties.Resources.Accept64;
            confirmation.ImageAlign = ContentAlignment.MiddleLeft;
            confirmation.TextImageRelation = TextImageRelation.Overlay;
            confirmation.TextAlign = ContentAlignment.MiddleCenter;

            Button cancel = new Button() { Text = NEText };
            cancel.Location = new Point(171, 268);
            cancel.Size = new Size(107, 75);
            cancel.TabIndex = 1;
            cancel.Font = new Font("Microsoft Sans Serif", 35.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cancel.Dock = DockStyle.Bottom;
            cancel.Image = Properties.Resources.Cancel64;
            cancel.ImageAlign = ContentAlignment.MiddleLeft;
            cancel.TextImageRelation = TextImageRelation.Overlay;
            cancel.TextAlign = ContentAlignment.MiddleCenter;

            // Captured by both click handlers. It starts at 0, so a close without a click still
            // returns a definite answer.
            int odluka = 0;

            confirmation.Click += (sender, e) =>
            {
                odluka = 1;
                prompt.Close();
            };

            cancel.Click += (sender, e) =>
            {
                odluka = 0;
                prompt.Close();
            };

            prompt.Controls.Add(PGlava);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(cancel);
            prompt.Controls.Add(LBLTekst);
            // Blocks here until one of the handlers calls Close, and only then does the method
            // return odluka.
            prompt.ShowDialog();
            // A form shown modally is not disposed by Close.
            prompt.Dispose();

            return odluka;
        }
    }
}
