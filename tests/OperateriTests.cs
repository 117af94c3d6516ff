/*
 * Drives the operators dialog from the login form. It tries a wrong password and then the admin
 * password, changes one operator's password, copies the missing operators in twice and then once
 * with the remote server unreachable. After each step it checks the recorded messages and the
 * local catalog's Operateri table.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class OperateriTests
    {
        /// <summary>
        /// Operateri is modal: the steps run inside its message loop.
        /// </summary>
        static void UOperaterima(Prijava p, string lozinka, Action<Form> radnja)
        {
            // This is posted before the click because PerformClick blocks inside the modal dialog.
            // The dialog's message loop then runs this action, so the steps act on the open
            // dialog.
            p.BeginInvoke(new Action(() =>
            {
                Form o = Application.OpenForms.OfType<Operateri>().Single();
                Cekaj(() => o.Visible);
                K<TextBox>(o, "tbPass").Text = lozinka;
                Tipka(K<TextBox>(o, "tbPass"), Keys.Return);
                radnja(o);
            }));
            K<Button>(p, "btnOperateri").PerformClick();
        }

        [Fact]
        public void The_admin_password_opens_operators_whose_password_is_changed_and_the_missing_ones_copied()
        {
            UI(() =>
            {
                Podaci();
                Prijava p = Pokreni();
                // With a wrong password nothing else is done, and only the refusal is recorded.
                UOperaterima(p, "pogresna", o => { });
                Assert.Equal("Lozinka nije ispravna!", Poruke.Single());

                UOperaterima(p, "Skladiste1", o =>
                {
                    ComboBox cb = K<ComboBox>(o, "cbOperater");
                    Assert.Equal(new[] { "Ana", "Marko" }, cb.Items.Cast<object>().Select(i => i.ToString()));
                    cb.SelectedIndex = 1;
                    K<TextBox>(o, "tbSQLPass").Text = "nova";
                    K<Button>(o, "btnSpremiKonfiguraciju").PerformClick();
                });
                Assert.StartsWith("Uspješno izmijenjena lozinka za operatera: Marko", Poruke[1]);
                // The changed password is stored in the Email column of Marko's local Operateri
                // row.
                Assert.Equal("nova", Lokalno("SELECT Email FROM Operateri WHERE Ime = 'Marko'"));

                UOperaterima(p, "Skladiste1", o => K<Button>(o, "btnPrebaciOperatere").PerformClick());
                Assert.StartsWith("Uspješno prebačeno 1", Poruke[2]);
                // A second copy finds nothing left to copy.
                UOperaterima(p, "Skladiste1", o => K<Button>(o, "btnPrebaciOperatere").PerformClick());
                Assert.StartsWith("Operateri su ažurni", Poruke[3]);
                // Rows come in the local table's order: Ivan, the operator copied in, comes last,
                // and Marko keeps the changed password.
                Assert.Equal("Ana|ana1;Marko|nova;Ivan|ivan1", Lokalno("SELECT Ime, Email FROM Operateri"));
                Prijava.RServer = "nepostojeci.invalid";
                UOperaterima(p, "Skladiste1", o => K<Button>(o, "btnPrebaciOperatere").PerformClick());
                Assert.Equal("Niste povezani na udaljeni server!", Poruke[4]);

                // The login list now includes the copied operator, and Marko logs in with the new
                // password.
                Assert.Contains("Ivan", K<ComboBox>(p, "cbOperater").Items.Cast<object>().Select(i => i.ToString()));
                Prijavi(p, "Marko", "nova");
                Assert.True(Forme.skladiste.Visible);
            });
        }
    }
}
