/*
 * Runs once for each value of tab, with a login as Ana. The document list shows pages of four and
 * clears its grid when another warehouse number is chosen. It stays hidden while a picking screen
 * is open, and it reloads when that screen closes. Which picking form Otvori returns, and how many
 * lines it shows, depends on tab.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class SkladisteTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Documents_load_in_pages_and_open_the_picking_screen_which_brings_the_list_back(int tab)
        {
            UI(() =>
            {
                Podaci(tab, 4);
                Prijavi(Pokreni(), "Ana", "ana1");
                Skladiste s = Forme.skladiste;
                DataGridView dg = K<DataGridView>(s, "dgSpisak");
                Assert.Equal("1,2,3,4", Sifre(dg));
                ((ToolStripButton)K<BindingNavigator>(s, "bnSpisak").MoveNextItem).PerformClick();
                Assert.Equal("5,6", Sifre(dg));
                K<NumericUpDown>(s, "nudSkladiste").Value = 2;
                // Warehouse 2 has no list, so the grid is left with no DataSource.
                Assert.Null(dg.DataSource);
                K<NumericUpDown>(s, "nudSkladiste").Value = 1;

                Form f = Otvori(1, 1);
                Assert.IsType(tab == 1 ? typeof(TPrijenosnica) : typeof(Prijenosnica), f);
                Assert.False(s.Visible);
                // TPrijenosnica pages its lines and shows four rows, while Prijenosnica shows all
                // five.
                Assert.Equal(tab == 1 ? 4 : 5, Mreza(f).Rows.Count);
                Assert.Contains("A100", Mreza(f).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));

                // Document 1 is marked finished behind the open form; after btnIzlaz, column 5 of
                // the list reads true, which shows the list was reloaded.
                NaLokalnom("UPDATE BOSkladiste SET Zavrsena = 1 WHERE Broj = 1");
                K<Button>(f, "btnIzlaz").PerformClick();
                Assert.True(s.Visible);
                Assert.True((bool)K<DataGridView>(s, "dgSpisak").Rows[0].Cells[5].Value);
            });
        }
    }
}
