/*
 * Every test hands its body to UI, which queues it on the single STA thread that the static
 * constructor starts, and a 50 ms WinForms timer on that thread clicks through unnamed modal forms
 * while recording their text. Podaci must run first in a test: it fills fresh SQLite catalogs
 * under a new temporary root, points ZENDERIO_SQL_ROOT and config.ini at them, and sets the root
 * that Lokalno, Glavni and NaLokalnom read. Cekaj and Pumpaj keep the message loop turning while a
 * test waits, so timer ticks and posted actions still run. Pokreni, Prijavi and Otvori chain K and
 * the reflected input helpers into starting, logging in and opening a document.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZendeRio.Tests
{
    /// <summary>
    /// Runs every test's WinForms work on one thread, answers the modal dialogs (MSG, Prompt) and
    /// records their texts, lays out the example data and drives the screens.
    /// </summary>
    static class Pomoc
    {
        /// <summary>
        /// Only the thread started below consumes this queue, so tests run one at a time and in the
        /// order queued.
        /// </summary>
        static readonly BlockingCollection<Action> Posao = new BlockingCollection<Action>();
        public static readonly List<string> Poruke = new List<string>();
        /// <summary>
        /// Chooses the button when an answered form has several: the first whose text starts with
        /// "Da" when true, or "Ne" when false. UI resets it to true for each test.
        /// </summary>
        public static bool Odgovor = true;
        /// <summary>
        /// Each form is clicked once only, because the timer keeps ticking while a clicked form is
        /// still closing.
        /// </summary>
        static readonly HashSet<Form> Odgovoreni = new HashSet<Form>();

        static Pomoc()
        {
            // Background, so it does not keep the process alive, and STA, which WinForms forms and
            // dialogs require.
            Thread nit = new Thread(() => { foreach (Action a in Posao.GetConsumingEnumerable()) { a(); } });
            nit.IsBackground = true;
            nit.SetApartmentState(ApartmentState.STA);
            nit.Start();
        }

        public static void UI(Action test)
        {
            ExceptionDispatchInfo greska = null;
            ManualResetEventSlim gotovo = new ManualResetEventSlim();
            // Cleanup and the signal are in finally, so the waiting caller always wakes. Its
            // failure is rethrown there with its original stack trace.
            Posao.Add(() =>
            {
                Poruke.Clear();
                Odgovor = true;
                // A WinForms timer ticks only while this thread pumps messages, which happens
                // inside a modal loop, DoEvents or Cekaj.
                var tajmer = new System.Windows.Forms.Timer { Interval = 50 };
                tajmer.Tick += Odgovori;
                tajmer.Start();
                try { test(); }
                catch (Exception e) { greska = ExceptionDispatchInfo.Capture(e); }
                finally
                {
                    // The newest forms are closed first, so dialogs go before their owners. A
                    // failing close is swallowed so the rest still close, and clearing
                    // Forme.skladiste makes the next Otvori log in again.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
                    {
                        try { f.Close(); f.Dispose(); } catch (Exception) { }
                    }
                    tajmer.Dispose();
                    Forme.skladiste = null;
                    gotovo.Set();
                }
            });
            gotovo.Wait();
            greska?.Throw();
        }

        static void Odgovori(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Only modal, visible forms with an empty Name are answered. Named forms are left
                // to the test.
                if (!f.Modal || f.Name != "" || !f.Visible || !Odgovoreni.Add(f)) { continue; }
                Action klik = () =>
                {
                    // The text of every TextBox on the form, joined by spaces, is the message the
                    // tests compare.
                    Poruke.Add(string.Join(" ", f.Controls.OfType<TextBox>().Select(t => t.Text)));
                    // A lone button is clicked. Otherwise First throws if no button starts with
                    // the chosen word.
                    List<Button> gumbi = f.Controls.OfType<Button>().ToList();
                    (gumbi.Count == 1 ? gumbi[0] : gumbi.First(g => g.Text.StartsWith(Odgovor ? "Da" : "Ne"))).PerformClick();
                };
                // A form created on another thread is clicked on that thread.
                if (f.InvokeRequired) { f.BeginInvoke(klik); } else { klik(); }
            }
        }

        /// <summary>
        /// Polls every 10 ms. After ms (15 seconds by default) it throws TimeoutException carrying
        /// the messages recorded so far, to show what blocked.
        /// </summary>
        public static void Cekaj(Func<bool> uvjet, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!uvjet())
            {
                if (sw.ElapsedMilliseconds > ms) { throw new TimeoutException("Poruke: " + string.Join(" / ", Poruke)); }
                // libgdiplus lays out every thread's text through one Pango font map, which two
                // threads at once corrupt (GLib's "corrupted double-linked list", then a crash). The
                // finishing worker shows its dialogs on its own thread, so while it runs this thread
                // paints nothing and only answers them.
                if (Radi()) { Odgovori(null, EventArgs.Empty); } else { Application.DoEvents(); }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Whether a form's BackgroundWorker is inside DoWork. IsBusy alone stays true until
        /// RunWorkerCompleted has run on this thread, so the worker's AsyncOperation (Mono's field
        /// names) tells when DoWork has ended.
        /// </summary>
        static bool Radi()
        {
            // Reads every BackgroundWorker field of every open form. A worker counts as running
            // while it is busy and its operation is not yet completed.
            FieldInfo posao = typeof(BackgroundWorker).GetField("_asyncOperation", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo zavrsen = typeof(AsyncOperation).GetField("_alreadyCompleted", BindingFlags.NonPublic | BindingFlags.Instance);
            return Application.OpenForms.Cast<Form>().ToList().SelectMany(f => f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.FieldType == typeof(BackgroundWorker)).Select(p => (BackgroundWorker)p.GetValue(f)))
                .Any(b => b.IsBusy && !(bool)zavrsen.GetValue(posao.GetValue(b)));
        }

        /// <summary>
        /// Waits a fixed time while still pumping, so posted actions and loading triggered by the
        /// last step get to run.
        /// </summary>
        public static void Pumpaj(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Cekaj(() => sw.ElapsedMilliseconds >= ms);
        }

        public static string Config { get { return Path.Combine(Application.StartupPath, "config.ini"); } }

        /// <summary>
        /// Set only by Podaci. Datoteka and every helper built on it need Podaci to have run first.
        /// </summary>
        static string Korijen;

        static string Datoteka(string server, string katalog)
        {
            // The server folder is created here so that SQLite can create the catalog file inside
            // it.
            Directory.CreateDirectory(Path.Combine(Korijen, server));
            return Path.Combine(Path.Combine(Korijen, server), katalog + ".db");
        }

        static string Skripta(string ime)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the program's folder until an ancestor holds sql/ with the named
            // script.
            while (!File.Exists(Path.Combine(dir, "sql/" + ime))) { dir = Path.GetDirectoryName(dir.TrimEnd('/')); }
            return File.ReadAllText(Path.Combine(dir, "sql/" + ime));
        }

        /// <summary>
        /// New catalogs with the example data, and config.ini pointing at them, as stubs/start lays
        /// them out.
        /// </summary>
        public static void Podaci(int tab = 0, int red = 9)
        {
            // A new GUID root per call gives each test catalogs that no earlier test touched.
            Korijen = Path.Combine(Path.GetTempPath(), "zenderio-" + Guid.NewGuid().ToString("N"));
            string lokalni = Datoteka("(local)", "OVNAK12"), glavni = Datoteka("127.0.0.1", "OVNAK12"), baza = Datoteka("127.0.0.1", "BAZA");
            Izvrsi(glavni, Skripta("glavni.sql"));
            Izvrsi(baza, Skripta("baza.sql"));
            Izvrsi(lokalni, Skripta("lokalni.sql"));
            // The schemas are created first. The example script then runs on the local catalog
            // with the other two attached as glavni and baza, so one script fills all three.
            Izvrsi(lokalni, "ATTACH '" + glavni + "' AS glavni; ATTACH '" + baza + "' AS baza; " + Skripta("primjer.sql"));
            Environment.SetEnvironmentVariable("ZENDERIO_SQL_ROOT", Korijen);
            File.WriteAllLines(Config, new[] { "SERVER/127.0.0.1", "LOKALNI/(local)", "BAZA/OVNAK12", "KORISNIK/sa", "PASS/8JhqPKNJ2SDfExvSdJbzWQ==", "TAB/" + tab, "RED/" + red });
        }

        static void Izvrsi(string datoteka, string sql)
        {
            using (var c = new SqliteConnection("Data Source=" + datoteka))
            {
                c.Open();
                using (var cmd = new SqliteCommand(sql, c)) { cmd.ExecuteNonQuery(); }
            }
        }

        /// <summary>
        /// Rows joined by ';', columns by '|'.
        /// </summary>
        static string Upit(string datoteka, string sql)
        {
            using (var c = new SqliteConnection("Data Source=" + datoteka))
            {
                c.Open();
                using (var cmd = new SqliteCommand(sql, c))
                using (var r = cmd.ExecuteReader())
                {
                    var redovi = new List<string>();
                    while (r.Read())
                    {
                        // NULL becomes an empty string. For example, the rows (Ana, ana1) and
                        // (Marko, nova) give "Ana|ana1;Marko|nova".
                        redovi.Add(string.Join("|", Enumerable.Range(0, r.FieldCount).Select(i => Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture))));
                    }
                    return string.Join(";", redovi);
                }
            }
        }

        public static string Lokalno(string sql) { return Upit(Datoteka("(local)", "OVNAK12"), sql); }
        public static string Glavni(string sql) { return Upit(Datoteka("127.0.0.1", "OVNAK12"), sql); }
        public static void NaLokalnom(string sql) { Izvrsi(Datoteka("(local)", "OVNAK12"), sql); }

        /// <summary>
        /// From here on the stand-in finds no catalog, as when the servers cannot be reached.
        /// </summary>
        public static void BezServera() { Environment.SetEnvironmentVariable("ZENDERIO_SQL_ROOT", Korijen + "-nema"); }

        public static T K<T>(Control f, string ime) where T : Control
        {
            // Searches all nested controls, and Single throws when the name is missing or occurs
            // twice.
            return (T)f.Controls.Find(ime, true).Single();
        }

        static void Dogadjaj(Control c, string metoda, EventArgs e)
        {
            // Calls the protected On… method by reflection, so the control's handlers run as if
            // the input had happened.
            typeof(Control).GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        public static void Tipka(Control c, Keys k) { Dogadjaj(c, "OnKeyDown", new KeyEventArgs(k)); }
        public static void MisDolje(Control c, MouseButtons b) { Dogadjaj(c, "OnMouseDown", new MouseEventArgs(b, 1, 1, 1, 0)); }
        public static void MisGore(Control c, MouseButtons b) { Dogadjaj(c, "OnMouseUp", new MouseEventArgs(b, 1, 1, 1, 0)); }
        public static void Forma(Form f, string metoda) { typeof(Form).GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { EventArgs.Empty }); }

        public static Prijava Pokreni()
        {
            Prijava p = new Prijava();
            p.Show();
            // Returns only once the login form has filled its operator list.
            Cekaj(() => K<ComboBox>(p, "cbOperater").Items.Count > 0);
            return p;
        }

        public static void Prijavi(Prijava p, string ime, string lozinka)
        {
            ComboBox cb = K<ComboBox>(p, "cbOperater");
            // A name not in the list gives index -1, which leaves nothing selected.
            cb.SelectedIndex = cb.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(ime);
            TextBox tb = K<TextBox>(p, "tbLozinka");
            tb.Text = lozinka;
            Tipka(tb, Keys.Return);
        }

        /// <summary>
        /// Logs Ana in, unless the list is open, and opens document broj as kind opcija from the
        /// list's first page.
        /// </summary>
        public static Form Otvori(int broj, int opcija)
        {
            // Logs in only when no document list is showing.
            if (Forme.skladiste == null || !Forme.skladiste.Visible) { Prijavi(Pokreni(), "Ana", "ana1"); }
            Skladiste s = Forme.skladiste;
            Cekaj(() => s.Visible);
            K<ComboBox>(s, "cbOpcija").SelectedIndex = opcija - 1;
            DataGridView dg = K<DataGridView>(s, "dgSpisak");
            // First throws when no row's first cell equals broj.
            dg.CurrentCell = dg.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells[0].Value) == broj).Cells[0];
            K<Button>(s, "btnOtvori").PerformClick();
            // The most recently opened document form is taken as the one just opened.
            Form f = Application.OpenForms.Cast<Form>().Last(x => x is Prijenosnica || x is TPrijenosnica);
            Cekaj(() => f.Visible);
            Pumpaj(100);
            return f;
        }

        public static DataGridView Mreza(Form f)
        {
            return K<DataGridView>(f, f is Prijenosnica ? "dgPrijenosnica" : "dgSpisak");
        }

        /// <summary>
        /// The first column of the grid's rows, joined by ','.
        /// </summary>
        public static string Sifre(DataGridView dg)
        {
            return string.Join(",", dg.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
        }

        public static void Skeniraj(Form f, string kod)
        {
            TextBox tb = K<TextBox>(f, "tbBC");
            tb.Text = kod;
            Tipka(tb, Keys.Return);
        }

        public static string Izdato(int broj)
        {
            // Codes and issued amounts in RB order, such as "M1=2,M2=0", or empty when the
            // document has no rows.
            return Lokalno("SELECT group_concat(SifraMat || '=' || Izdato, ',') FROM (SELECT SifraMat, Izdato FROM BOSkladisteS WHERE Broj = " + broj + " ORDER BY RB)");
        }
    }
}
