/*
 * Tests finishing a picking document: the issued quantities in the local BOSkladisteS lines are
 * copied to the main server's document, and both headers are marked. Zaglavlje maps each opcija to
 * a main-server header table, its number column and a text column, and Stavke and Oznaka query
 * these through Glavni. Zavrsi starts finishing with a right-button release on btnZavrsi, waits
 * for a given message count, and pumps a little longer. Each test checks which messages appear and
 * what changed on each side.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class ZavrsavanjeTests
    {
        /// <summary>
        /// Index 0 is empty so that opcija 1 to 4 index directly; each entry is table|number
        /// column|text column, and the lines table is the header name with S appended.
        /// </summary>
        static readonly string[] Zaglavlje = { "", "MOTPREM|BrojOtprem|Napomena", "ROTPREM|BrojOtprem|Narudžba", "MPRIMOP|BrojPrimop|Opis", "MOtpremDiskont|BrojOtprem|Napomena" };

        static string Stavke(int opcija, int bi)
        {
            string[] z = Zaglavlje[opcija].Split('|');
            // Returns code and quantity of document bi's main-server lines, ordered by code, in
            // the same form Lokalno gives, so the two can be compared directly.
            return Glavni("SELECT SifraMat, Količina FROM " + z[0] + "S WHERE " + z[1] + " = " + bi + " ORDER BY SifraMat");
        }

        static string Oznaka(int opcija, int bi)
        {
            string[] z = Zaglavlje[opcija].Split('|');
            // The text column reads Završen after a successful finish.
            return Glavni("SELECT " + z[2] + " FROM " + z[0] + " WHERE " + z[1] + " = " + bi);
        }

        static void Zavrsi(Form f, int poruka)
        {
            // A right-button release starts finishing at once, while a left press needs the
            // four-second hold.
            MisGore(K<Button>(f, "btnZavrsi"), MouseButtons.Right);
            Cekaj(() => Poruke.Count >= poruka);
            // The extra 200 ms lets work that follows the last awaited message run before the next
            // step.
            Pumpaj(200);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(1, 1)]
        [InlineData(0, 2)]
        [InlineData(1, 2)]
        [InlineData(0, 3)]
        [InlineData(1, 3)]
        [InlineData(0, 4)]
        [InlineData(1, 4)]
        public void Scanning_every_piece_finishes_the_document_on_both_servers(int tab, int opcija)
        {
            UI(() =>
            {
                Podaci(tab);
                // The local number equals opcija, and the main-server number is 100 higher: opcija
                // 2 gives local 2 and remote 102, shown in the prompt as 1-102/.
                int broj = opcija, bi = 100 + opcija;
                Form f = Otvori(broj, opcija);
                // Lokalno returns rows as code|quantity joined by ';', so each line is scanned
                // exactly as many times as it was ordered.
                foreach (string red in Lokalno("SELECT SifraMat, Količina FROM BOSkladisteS WHERE Broj = " + broj).Split(';'))
                {
                    for (int i = 0; i < int.Parse(red.Split('|')[1]); i++) { Skeniraj(f, red.Split('|')[0]); }
                }
                // The last piece brings three messages in order: all issued, the prompt to finish,
                // and the no-difference summary.
                Cekaj(() => Poruke.Count == 3);
                Assert.StartsWith("Svi artikli sa dokumenta su izdati!", Poruke[0]);
                Assert.StartsWith("Želite li završiti izdavanje dokumenta broj: 1-" + bi + "/", Poruke[1]);
                Assert.Equal("Gotovo izdavanje robe." + Environment.NewLine + "Razlika nema.", Poruke[2]);

                // The main-server lines now equal the local issued quantities, code by code.
                Assert.Equal(Lokalno("SELECT SifraMat, Izdato FROM BOSkladisteS WHERE Broj = " + broj + " ORDER BY SifraMat"), Stavke(opcija, bi));
                Assert.Equal("Završen", Oznaka(opcija, bi));
                // Locally the header is finished, no longer marked as being issued, and keeps the
                // operator Ana.
                Assert.Equal("1|0|Ana", Lokalno("SELECT Zavrsena + 0, IzdajeSe + 0, Operater FROM BOSkladiste WHERE Broj = " + broj));
                Cekaj(() => Forme.skladiste.Visible);
                // The list comes back, and row broj - 1 shows the document as finished in column
                // 5.
                Assert.True((bool)K<DataGridView>(Forme.skladiste, "dgSpisak").Rows[broj - 1].Cells[5].Value);
            });
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void Finishing_stops_on_nothing_issued_a_missing_or_posted_header_and_asks_on_a_shortfall(int opcija)
        {
            UI(() =>
            {
                Podaci();
                int broj = opcija, bi = 100 + opcija;
                string[] z = Zaglavlje[opcija].Split('|');
                Form f = Otvori(broj, opcija);
                // Finishing with nothing scanned stops at the first check.
                Zavrsi(f, 1);
                Assert.Equal("Niste izdali niti jedan artikal!", Poruke[0]);

                string sifra = Lokalno("SELECT SifraMat FROM BOSkladisteS WHERE Broj = " + broj + " ORDER BY RB LIMIT 1");
                Skeniraj(f, sifra);
                // razlika is the ordered total less the one scanned piece, so seven ordered reads
                // 6; with Odgovor false the shortfall question is declined.
                string razlika = Lokalno("SELECT SUM(Količina) - 1 FROM BOSkladisteS WHERE Broj = " + broj);
                Odgovor = false;
                Zavrsi(f, 2);
                Assert.Contains("Isti se razlikuje u: " + razlika + " komada.", Poruke[1]);

                Odgovor = true;
                string stavke = Stavke(opcija, bi);
                // Renumbering the remote header to 999 hides it; with Odgovor true the shortfall
                // is accepted, and finishing then stops on the missing header.
                Glavni("UPDATE " + z[0] + " SET " + z[1] + " = 999 WHERE " + z[1] + " = " + bi);
                Zavrsi(f, 4);
                Assert.StartsWith("Dokument ne postoji na udaljenom serveru!", Poruke[3]);
                // Restoring the number with Knjižen set marks the header as posted, which also
                // stops finishing; the remote lines and the local flag stay as they were.
                Glavni("UPDATE " + z[0] + " SET " + z[1] + " = " + bi + ", Knjižen = 1 WHERE " + z[1] + " = 999");
                Zavrsi(f, 6);
                Assert.StartsWith("Dokument na udaljenom serveru je knjižen!", Poruke[5]);
                Assert.Equal(stavke, Stavke(opcija, bi));
                Assert.Equal("0", Lokalno("SELECT Zavrsena + 0 FROM BOSkladiste WHERE Broj = " + broj));

                // With Knjižen cleared, finishing goes through: the remote lines are replaced by
                // the one issued piece, and the summary reports a difference.
                Glavni("UPDATE " + z[0] + " SET Knjižen = 0");
                Zavrsi(f, 8);
                Assert.Equal("Gotovo izdavanje robe." + Environment.NewLine + "Razlika ima.", Poruke[7]);
                Assert.Equal(sifra + "|1", Stavke(opcija, bi));
            });
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void Finishing_without_the_main_server_or_with_a_failed_copy_changes_nothing(int tab)
        {
            UI(() =>
            {
                Podaci(tab);
                Form f = Otvori(1, 1);
                Skeniraj(f, "A100");
                string server = Prijava.RServer;
                // An unresolvable host name makes the main server unreachable, and finishing stops
                // with the first message.
                Prijava.RServer = "nepostojeci.invalid";
                Zavrsi(f, 1);
                Assert.StartsWith("Niste povezani sa glavnim serverom!", Poruke[0]);
                Prijava.RServer = server;

                // The insert fails after the delete: the old lines stay on the main server.
                Glavni("CREATE TRIGGER odbij BEFORE INSERT ON MOTPREMS BEGIN SELECT RAISE(ABORT, 'odbijeno'); END");
                Zavrsi(f, 3);
                Assert.StartsWith("Desila se greška prilikom upisivanja novih podataka!", Poruke[2]);
                Cekaj(() => K<Button>(f, "btnZavrsi").Enabled);
                Assert.Equal("X999|7", Stavke(1, 101));
                Glavni("DROP TRIGGER odbij");

                // The local lines cannot be read: neither header is marked finished.
                NaLokalnom("ALTER TABLE BOSkladisteS RENAME COLUMN OpisStavke TO Opis");
                Zavrsi(f, 4);
                Cekaj(() => K<Button>(f, "btnZavrsi").Enabled);
                Assert.Equal("", Oznaka(1, 101));
                Assert.Equal("0", Lokalno("SELECT Zavrsena + 0 FROM BOSkladiste WHERE Broj = 1"));
                Assert.Equal(4, Poruke.Count);
            });
        }

        [Fact]
        public void Holding_the_finish_button_four_seconds_starts_finishing()
        {
            UI(() =>
            {
                Podaci();
                Form f = Otvori(1, 1);
                Button zavrsi = K<Button>(f, "btnZavrsi");
                // A 2.5-second press released early starts nothing; the second press is held for
                // up to six seconds, past the four-second hold, and finishing reports that nothing
                // was issued.
                MisDolje(zavrsi, MouseButtons.Left);
                Pumpaj(2500);
                MisGore(zavrsi, MouseButtons.Left);
                Pumpaj(2500);
                Assert.Empty(Poruke);
                MisDolje(zavrsi, MouseButtons.Left);
                Cekaj(() => Poruke.Count == 1, 6000);
                Assert.Equal("Niste izdali niti jedan artikal!", Poruke[0]);
            });
        }
    }
}
