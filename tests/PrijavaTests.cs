/*
 * Starts the program through its Main, as a real launch does, to check how config.ini is repaired,
 * written and read before the login. The last test drives the login form directly. Each test lays
 * out fresh data with Podaci and then alters config.ini in one way: missing TAB and RED, a
 * directory in its place, or a PASS that does not decrypt.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class PrijavaTests
    {
        static void Main()
        {
            // Main is non-public, so it is found and invoked by reflection. It runs here on the UI
            // thread that UI provides.
            typeof(Prijava).Assembly.GetType("ZendeRio.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void Start_replaces_a_config_without_TAB_and_RED_with_the_defaults_before_the_login()
        {
            UI(() =>
            {
                Podaci();
                // A config that has only SERVER and PASS, without TAB and RED.
                File.WriteAllLines(Config, new[] { "SERVER/127.0.0.1", "PASS/8JhqPKNJ2SDfExvSdJbzWQ==" });
                Main();
                // The whole file is replaced with defaults, so the given SERVER and PASS are lost
                // as well.
                Assert.Equal(new[] { "SERVER/192.168.1.11", "LOKALNI/(local)", "BAZA/OVNAK12", "KORISNIK/sa", "PASS/ENCRYPTED_PASSWORD_PLACEHOLDER", "TAB/0", "RED/9" },
                    File.ReadAllLines(Config));
                // The login form read the new file: its placeholder password ends the program.
                Assert.Contains("config.ini", Poruke.Single());
            });
        }

        [Fact]
        public void A_config_that_cannot_be_written_ends_the_program_after_the_error()
        {
            UI(() =>
            {
                Podaci();
                File.Delete(Config);
                // A directory at the config path makes writing the file fail.
                Directory.CreateDirectory(Config);
                try { Main(); }
                finally { Directory.Delete(Config); }
                Assert.Equal("Greška pri snimanju konfiguracijske datoteke!", Poruke.Single());
                // Mono leaves Exit's quit for the next message loop, which a real start never
                // runs: the pumping takes it.
                Pumpaj(500);
            });
        }

        [Fact]
        public void A_PASS_that_does_not_decrypt_names_config_ini_and_ends_the_program()
        {
            UI(() =>
            {
                Podaci();
                // Only the PASS line changes, to a value that does not decrypt.
                File.WriteAllLines(Config, File.ReadAllLines(Config).Select(l => l.StartsWith("PASS/") ? "PASS/nije-sifrirano" : l));
                Main();
                Assert.Contains("config.ini", Poruke.Single());
                // The document list is never created.
                Assert.Null(Forme.skladiste);
            });
        }

        [Fact]
        public void The_right_password_opens_the_document_list_and_a_wrong_one_is_refused()
        {
            UI(() =>
            {
                Podaci();
                Prijava p = Pokreni();
                Assert.Equal(new[] { "Ana", "Marko" }, K<ComboBox>(p, "cbOperater").Items.Cast<object>().Select(o => o.ToString()));

                Prijavi(p, "Marko", "ana1");
                // The refusal dialog is shown while the test waits, and the timer answers it.
                Cekaj(() => Poruke.Count == 1);
                Assert.Equal("Lozinka nije ispravna!", Poruke[0]);
                Assert.Null(Forme.skladiste);
                // The password box is cleared after a refusal.
                Assert.Equal("", K<TextBox>(p, "tbLozinka").Text);

                Prijavi(p, "Marko", "marko1");
                Assert.True(Forme.skladiste.Visible);
                Assert.Contains("Marko", Forme.skladiste.Text);
                // The login form stays hidden while the list is open. Leaving the list shows it
                // again.
                Assert.False(p.Visible);

                K<Button>(Forme.skladiste, "btnIzlaz").PerformClick();
                Cekaj(() => p.Visible);
            });
        }
    }
}
