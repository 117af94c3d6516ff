/*
 * Builds a fixed-size, borderless modal window entirely in code, shows it, and disposes it once it
 * closes. The header panel takes the caller's colour and the title. The image sits at the left,
 * the scrolling text beside it, and a confirm button is docked at the bottom. The sound stream is
 * handed to Svirac.startaj on a separate thread just before ShowDialog. The method therefore
 * returns only when the user closes the window, and never waits for that thread.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZendeRio
{
    /// <summary>
    /// Large touch-friendly message box, built like Prompt: a coloured header with the title, the
    /// image, the text and one confirm button.
    /// </summary>
    public static class MSG
    {
        /// <summary>
        /// The sound plays on its own thread, so the dialog opens at once.
        /// </summary>
        public static void ShowDialog(string Tekst, Stream Zvuk, Color Boja, Image Slika, string Naslov)
        {
            Form msg = new Form();
            // Equal minimum and maximum sizes pin the window at 720×500, so the absolute positions
            // given to the picture and text below always fit between the docked header and button.
            msg.MinimumSize = new Size(720, 500);
            msg.MaximumSize = new Size(720, 500);
            msg.FormBorderStyle = FormBorderStyle.None;
            // CenterParent applies because the form is shown with ShowDialog; with no owner
            // passed, the active window acts as the parent.
            msg.StartPosition = FormStartPosition.CenterParent;
            msg.Text = Naslov;

            Panel PGlava = new Panel();
            PGlava.Size = new Size(710, 55);
            PGlava.BackColor = Boja;
            PGlava.ForeColor = Color.White;
            PGlava.Dock = DockStyle.Top;

            Label LBLNaslov = new Label() { Text = Naslov };
            LBLNaslov.Font = new Font("Microsoft Sans Serif", 25.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            LBLNaslov.Location = new Point(5, 5);
            LBLNaslov.Size = new Size(500, 45);
            LBLNaslov.TextAlign = ContentAlignment.MiddleLeft;
            PGlava.Controls.Add(LBLNaslov);

            PictureBox PBSlika = new PictureBox() { Image = Slika };
            PBSlika.Location = new Point(5, 60);
            PBSlika.Size = new Size(96, 96);
            PBSlika.SizeMode = PictureBoxSizeMode.CenterImage;

            // A read-only multiline TextBox with a vertical scroll bar lets text longer than the
            // 610×355 area scroll, and TabStop false keeps focus on the button.
            TextBox LBLTekst = new TextBox() { Text = Tekst };
            LBLTekst.Font = new Font("Microsoft Sans Serif", 30.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            LBLTekst.Location = new Point(105, 60);
            LBLTekst.ReadOnly = true;
            LBLTekst.Size = new Size(610, 355);
            LBLTekst.Multiline = true;
            LBLTekst.TextAlign = HorizontalAlignment.Center;
            LBLTekst.TabStop = false;
            LBLTekst.ScrollBars = ScrollBars.Vertical;

            Button confirmation = new Button() { Text = "U redu" };
            confirmation.Size = new Size(107, 75);
            confirmation.TabIndex = 0;
            confirmation.Font = new Font("Microsoft Sans Serif", 35.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            confirmation.Dock = DockStyle.Bottom;
            confirmation.Image = Properties.Resources.Accept64;
            confirmation.ImageAlign = ContentAlignment.MiddleLeft;
            confirmation.TextImageRelation = TextImageRelation.Overlay;
            // Closing ends the ShowDialog call below, after which the form is disposed.
            confirmation.Click += (sender, e) => msg.Close();

            msg.Controls.Add(PGlava);
            msg.Controls.Add(confirmation);
            msg.Controls.Add(PBSlika);
            msg.Controls.Add(LBLTekst);
            // AcceptButton lets Enter close the window as well as a touch on the button.
            msg.AcceptButton = confirmation;

            // Nothing here joins or stops this thread, and the caller keeps its own reference to
            // Zvuk while the thread uses it.
            new Thread(() => Svirac.startaj(Zvuk)).Start();
            msg.ShowDialog();
            // A form shown with ShowDialog is not disposed by Close, so this releases the form and
            // its child controls.
            msg.Dispose();
        }
    }
}
