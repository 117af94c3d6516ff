/*
 * Drives the unpaged picking screen through its grid, sort radio buttons, scan input and edit
 * group, all inside UI. Each test sets up data with Podaci, opens a document with Otvori, and then
 * works step by step. Issued quantities, the Poruke list and the edit state carry over from one
 * step to the next within a test, so the order of steps matters. Failures are provoked by changing
 * the local table with NaLokalnom or by calling BezServera, and the asserted messages pin down
 * which error texts come out and in what order.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class PrijenosnicaTests
    {
        /// <summary>
        /// Finds the one grid row whose first cell holds the given code; Single throws if the code
        /// is absent or appears twice.
        /// </summary>
        static DataGridViewRow Red(Form f, string sifra)
        {
            return Mreza(f).Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == sifra);
        }

        [Fact]
        public void Six_sort_orders_and_the_checked_button_flips_the_arrow()
        {
            UI(() =>
            {
                Podaci();
                Form f = Otvori(1, 1);
                // This is the order before any sort button is touched.
                Assert.Equal("A200,A100,C400,D500,B300", Sifre(Mreza(f)));
                // A mouse press on rbPoProiz reverses the listed order, and label l1 then shows ▼
                // as the direction arrow.
                MisDolje(K<RadioButton>(f, "rbPoProiz"), MouseButtons.Left);
                Assert.Equal("▼", K<Label>(f, "l1").Text);
                Assert.Equal("B300,C400,D500,A200,A100", Sifre(Mreza(f)));
                // Setting Checked on a different button sorts by code with D500 first, so the
                // descending direction carries over; a mouse press on the same button then turns
                // it ascending.
                K<RadioButton>(f, "rbPoSifri").Checked = true;
                Assert.Equal("D500,C400,B300,A200,A100", Sifre(Mreza(f)));
                MisDolje(K<RadioButton>(f, "rbPoSifri"), MouseButtons.Left);
                Assert.Equal("A100,A200,B300,C400,D500", Sifre(Mreza(f)));
                K<RadioButton>(f, "rbPoNazivu").Checked = true;
                // The assertion fixes only the first three positions of the name order.
                Assert.StartsWith("C400,A200,D500", Sifre(Mreza(f)));
                K<RadioButton>(f, "rbPoDobav").Checked = true;
                Assert.Equal("C400,D500,A200,A100,B300", Sifre(Mreza(f)));
                K<RadioButton>(f, "rbGrupa").Checked = true;
                // Checking rbGrupa and then pressing on it flips its direction straight away,
                // which puts B300 first.
                MisDolje(K<RadioButton>(f, "rbGrupa"), MouseButtons.Left);
                Assert.Equal("B300,A100,A200,D500,C400", Sifre(Mreza(f)));
                // After this scan D500 is the only line with an issued piece, and sorting by
                // issued puts it first.
                Skeniraj(f, "D500");
                K<RadioButton>(f, "rbIzdato").Checked = true;
                Assert.StartsWith("D500,", Sifre(Mreza(f)));
            });
        }

        [Fact]
        public void A_scan_issues_one_piece_and_is_refused_off_the_document_or_past_the_quantity()
        {
            UI(() =>
            {
                Podaci();
                Form f = Otvori(1, 1);
                // A line with nothing issued yet is drawn red.
                Assert.Equal(Color.Red, Red(f, "A100").DefaultCellStyle.ForeColor);
                Skeniraj(f, "A100");
                // The assertion below shows this thirteen-digit code counting against A200, so a
                // barcode reaches the same line as its code.
                Skeniraj(f, "3850001000201");
                Skeniraj(f, "B300");
                Assert.Equal("A100=1,A200=1,B300=1,C400=0,D500=0", Izdato(1));
                // The local line also records the operator Ana, and VI is no longer null.
                Assert.Equal("Ana|1", Lokalno("SELECT Operater, VI IS NOT NULL FROM BOSkladisteS WHERE Broj = 1 AND SifraMat = 'A100'"));
                // B300 has one piece ordered, since a second scan is refused below, and with it
                // fully issued it turns dark green; A100 accepts a second piece later and shows
                // purple after one.
                Assert.Equal(Color.Purple, Red(f, "A100").DefaultCellStyle.ForeColor);
                Assert.Equal(Color.DarkGreen, Red(f, "B300").DefaultCellStyle.ForeColor);
                // None of these three scans raised a message.
                Assert.Empty(Poruke);
                // Izmijeni opens the edit group on B300, the line scanned last.
                K<Button>(f, "btnIzmijeni").PerformClick();
                Assert.True(K<GroupBox>(f, "gbEdit").Enabled);
                Assert.Equal("B300", K<TextBox>(f, "tbSifra").Text);
                K<Button>(f, "btnOtkazi").PerformClick();

                // Each refused scan adds one message and leaves every quantity unchanged.
                Skeniraj(f, "B300");
                Skeniraj(f, "X1");
                Assert.Equal("A100=1,A200=1,B300=1,C400=0,D500=0", Izdato(1));
                Assert.Equal(2, Poruke.Count);
                Assert.StartsWith("Pokušavate izdati više artikala nego je na računu!", Poruke[0]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[1]);

                // With the local database unreachable, a scan gives two messages: the connection
                // error first, then the same not-on-document text as an unknown code gets.
                BezServera();
                Skeniraj(f, "C400");
                Assert.Equal("Greška pri povezivanju na lokalnu bazu!", Poruke[2]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[3]);
            });
        }

        [Fact]
        public void A_quantity_is_edited_saved_cancelled_and_refused_above_the_ordered_one()
        {
            UI(() =>
            {
                Podaci();
                Form f = Otvori(1, 1);
                NumericUpDown nud = K<NumericUpDown>(f, "nudKolicina");
                // Making A100's first cell current selects the line that Izmijeni edits.
                Mreza(f).CurrentCell = Red(f, "A100").Cells[0];
                K<Button>(f, "btnIzmijeni").PerformClick();
                Assert.True(K<GroupBox>(f, "gbEdit").Enabled);
                // While the edit group is open, the scan group is disabled.
                Assert.False(K<GroupBox>(f, "gbUnos").Enabled);
                nud.Value = 2;
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal("A100=2", Izdato(1).Split(',')[0]);
                Assert.False(K<GroupBox>(f, "gbEdit").Enabled);

                K<Button>(f, "btnIzmijeni").PerformClick();
                nud.Value = 1;
                K<Button>(f, "btnOtkazi").PerformClick();
                // Otkazi restores the saved 2 and drops the typed 1.
                Assert.Equal(2, nud.Value);
                K<Button>(f, "btnIzmijeni").PerformClick();
                nud.Value = 0;
                // Escape in the quantity box cancels in the same way and re-enables the scan
                // group.
                Tipka(nud, Keys.Escape);
                Assert.Equal(2, nud.Value);
                Assert.True(K<GroupBox>(f, "gbUnos").Enabled);

                // Lowering the ordered quantity to 2 makes saving 3 exceed it, so the save is
                // refused and the issued 2 stays.
                NaLokalnom("UPDATE BOSkladisteS SET Količina = 2 WHERE Broj = 1 AND SifraMat = 'A100'");
                K<Button>(f, "btnIzmijeni").PerformClick();
                nud.Value = 3;
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal("A100=2", Izdato(1).Split(',')[0]);
                Assert.StartsWith("Pokušavate izdati više artikala", Poruke.Single());

                K<Button>(f, "btnIzmijeni").PerformClick();
                // The edit group is opened first, so the save itself is what meets the missing
                // database.
                BezServera();
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal("Greška pri povezivanju na lokalnu bazu!", Poruke[1]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[2]);
                Assert.True(K<GroupBox>(f, "gbUnos").Enabled);
            });
        }

        [Fact]
        public void The_last_piece_offers_to_finish_and_a_finished_document_opens_read_only()
        {
            UI(() =>
            {
                Podaci();
                Form f = Otvori(3, 3);
                // With Odgovor false, the offer to finish that follows the last piece is declined,
                // and the document stays unfinished.
                Odgovor = false;
                // All four C400 scans pass without a message; D500 then completes document 3.
                foreach (string kod in new[] { "C400", "C400", "C400", "C400" }) { Skeniraj(f, kod); }
                Assert.Empty(Poruke);
                Skeniraj(f, "D500");
                Assert.StartsWith("Svi artikli sa dokumenta su izdati!", Poruke.Single());
                Assert.Equal("0", Lokalno("SELECT Zavrsena + 0 FROM BOSkladiste WHERE Broj = 3"));

                // Saving the last piece again offers to finish; the screen stays disabled while
                // the finish runs.
                Odgovor = true;
                Mreza(f).CurrentCell = Red(f, "D500").Cells[0];
                K<Button>(f, "btnIzmijeni").PerformClick();
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.False(K<Button>(f, "btnZavrsi").Enabled);
                Cekaj(() => Poruke.Count == 4);
                Assert.Equal("Gotovo izdavanje robe." + Environment.NewLine + "Razlika nema.", Poruke[3]);

                // Per the test's name, document 5 is finished: it opens with the scan and edit
                // groups disabled, while the grid and the exit button stay usable.
                f = Otvori(5, 1);
                Assert.False(K<GroupBox>(f, "gbUnos").Enabled);
                Assert.False(K<GroupBox>(f, "gbEdit").Enabled);
                Assert.True(Mreza(f).Enabled);
                Assert.True(K<Button>(f, "btnIzlaz").Enabled);
            });
        }
    }
}
