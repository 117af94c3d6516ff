/*
 * Covers the paged picking screen, where the BindingSource of bnSpisak holds pages and Mreza shows
 * only the current one. Sorting through the tsmiDobavljac menu item or a column header orders all
 * lines before they are split into pages. A successful scan moves Position to the page that holds
 * the scanned line. Scans, edits and database failures give the same messages as on the unpaged
 * screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class TPrijenosnicaTests
    {
        /// <summary>
        /// The items of this BindingSource are pages: Count is the number of pages and Position is
        /// the page shown.
        /// </summary>
        static BindingSource Stranice(Form f)
        {
            return K<BindingNavigator>(f, "bnSpisak").BindingSource;
        }

        [Fact]
        public void Lines_come_in_pages_sorted_by_the_menu_and_by_a_column_header()
        {
            UI(() =>
            {
                Podaci(1, 3);
                Form f = Otvori(1, 1);
                // With pages of three, the five lines make two pages, and the first page shows
                // three rows.
                Assert.Equal(2, Stranice(f).Count);
                Assert.Equal(3, Mreza(f).Rows.Count);

                ((ToolStripSplitButton)K<BindingNavigator>(f, "bnSpisak").Items["sbtnSlaganje"]).DropDownItems["tsmiDobavljac"].PerformClick();
                // In supplier order the lines run across both pages: C400,D500,A200 on the first,
                // A100,B300 on the second.
                Assert.Equal("C400,D500,A200", Sifre(Mreza(f)));
                Stranice(f).MoveNext();
                Assert.Equal("A100,B300", Sifre(Mreza(f)));
                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, Mreza(f).Columns[2].AutoSizeMode);

                // The protected OnColumnHeaderMouseClick is called through reflection for column
                // 0; it sorts by code, descending here, so the first page becomes D500,C400,B300.
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Mreza(f), new object[] { new DataGridViewCellMouseEventArgs(0, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
                Stranice(f).MoveFirst();
                Assert.Equal("D500,C400,B300", Sifre(Mreza(f)));
            });
        }

        [Fact]
        public void A_scan_issues_one_piece_and_jumps_to_its_page_and_a_quantity_is_edited()
        {
            UI(() =>
            {
                Podaci(1, 3);
                Form f = Otvori(1, 1);
                ((ToolStripSplitButton)K<BindingNavigator>(f, "bnSpisak").Items["sbtnSlaganje"]).DropDownItems["tsmiDobavljac"].PerformClick();
                Skeniraj(f, "C400");
                Skeniraj(f, "A200");
                // This barcode counts against A100, which is on the second page, so Position moves
                // to 1 and A100's row is selected.
                Skeniraj(f, "3850001000100");
                Assert.True(f.Visible);
                Assert.Equal(1, Stranice(f).Position);
                Assert.Equal("A100", Mreza(f).SelectedRows.Cast<DataGridViewRow>().Single().Cells[0].Value);
                Assert.Equal("A100=1,A200=1,B300=0,C400=1,D500=0", Izdato(1));

                // D500 sits on the first page, so Position returns to 0; the second D500 and X1
                // are refused.
                Skeniraj(f, "D500");
                Skeniraj(f, "D500");
                Skeniraj(f, "X1");
                Assert.Equal(0, Stranice(f).Position);
                Assert.Equal("A100=1,A200=1,B300=0,C400=1,D500=1", Izdato(1));
                Assert.StartsWith("Pokušavate izdati više artikala nego je na računu!", Poruke[0]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[1]);

                // Row 0 of the first page in supplier order is C400.
                Mreza(f).CurrentCell = Mreza(f).Rows[0].Cells[0];
                K<Button>(f, "btnIzmijeni").PerformClick();
                K<NumericUpDown>(f, "nudKolicina").Value = 2;
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal("A100=1,A200=1,B300=0,C400=2,D500=1", Izdato(1));
                // With C400's ordered quantity lowered to 1, saving its 2 again is refused: one
                // more message, and no quantity changes.
                NaLokalnom("UPDATE BOSkladisteS SET Količina = 1 WHERE Broj = 1 AND SifraMat = 'C400'");
                K<Button>(f, "btnIzmijeni").PerformClick();
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal(3, Poruke.Count);
                Assert.Equal("A100=1,A200=1,B300=0,C400=2,D500=1", Izdato(1));

                // The scan and the save each give the connection message followed by the
                // not-on-document message, and the scan group is enabled again afterwards.
                BezServera();
                Skeniraj(f, "B300");
                Assert.Equal("Greška pri povezivanju na lokalnu bazu!", Poruke[3]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[4]);
                K<Button>(f, "btnIzmijeni").PerformClick();
                K<Button>(f, "btnSpremi").PerformClick();
                Assert.Equal("Greška pri povezivanju na lokalnu bazu!", Poruke[5]);
                Assert.StartsWith("Greška, ili artikal ne postoji na računu", Poruke[6]);
                Assert.True(K<GroupBox>(f, "gbUnos").Enabled);
            });
        }

        [Fact]
        public void Saving_the_last_piece_keeps_the_screen_disabled_while_the_finish_runs()
        {
            UI(() =>
            {
                Podaci(1);
                Form f = Otvori(3, 3);
                Odgovor = false;
                // These five scans issue all of document 3, and the offer to finish is declined;
                // the save that follows, with Odgovor true, accepts it.
                foreach (string kod in new[] { "C400", "C400", "C400", "C400", "D500" }) { Skeniraj(f, kod); }
                Odgovor = true;
                K<Button>(f, "btnIzmijeni").PerformClick();
                K<Button>(f, "btnSpremi").PerformClick();
                // The finish button is already disabled when the save returns; Cekaj then waits
                // for the fourth message, the summary.
                Assert.False(K<Button>(f, "btnZavrsi").Enabled);
                Cekaj(() => Poruke.Count == 4);
                Assert.Equal("Gotovo izdavanje robe." + Environment.NewLine + "Razlika nema.", Poruke[3]);
            });
        }
    }
}
