/*
 * Starts the Prijava login form only after making sure a config.ini exists in the executable's
 * folder and holds both the "TAB/" and "RED/" markers. If the file is missing, or lacks either
 * marker, it is replaced with a default set of seven KEY/value lines before the form starts. If
 * writing that file fails, an error dialog is shown through MSG.ShowDialog and Main returns
 * without starting the form, so the login only ever runs with a config file on disk.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using ZendeRio.Properties;

namespace ZendeRio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The path is StartupPath joined with a backslash-prefixed name, so it always points
            // beside the executable, not at the current directory.
            if (File.Exists(Application.StartupPath + @"\config.ini"))
            {
                // Contains matches a substring anywhere in the text. A file holding TAB/ but not
                // RED/ goes to the rewrite branch, and the file is read once per check.
                if(File.ReadAllText(Application.StartupPath + @"\config.ini").Contains("TAB/") &&
                   File.ReadAllText(Application.StartupPath + @"\config.ini").Contains("RED/"))
                {
                    // These two calls must run before any window is created, since
                    // SetCompatibleTextRenderingDefault throws once a window exists.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Prijava());
                }
                else
                {
                    try
                    {
                        // Deleting and rewriting share one try block, so a failure in either step
                        // reaches the error dialog.
                        File.Delete(Application.StartupPath + @"\config.ini");
                        // Each entry is a key, a slash and a value. The last two entries supply
                        // the TAB/ and RED/ markers that the check on the next start looks for.
                        string[] red = new string[] {
                            "SERVER/" + "192.168.1.11",
                            "LOKALNI/" + "(local)",
                            "BAZA/" + "OVNAK12",
                            "KORISNIK/" + "sa",
                            "PASS/" + "ENCRYPTED_PASSWORD_PLACEHOLDER",              
                            "TAB/" + "0",
                            "RED/" + "9"
                        };
                        File.WriteAllLines(Application.StartupPath + @"\config.ini", red);
                    }
                    catch
                    {
                        MSG.ShowDialog("Greška pri snimanju konfiguracijske datoteke!", Resources.nobc, Color.Red, Resources.Error64, "Greška!");
                        Application.Exit();
                        // Exit ends no message loop before Run, so the login must not start.
                        return;
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Prijava());
                }
            }
            else
            {

                // This array matches the default set in the rewrite branch. Change both so that a
                // missing file and a file without the markers end up with the same content.
                string[] red = new string[] {
                            "SERVER/" + "192.168.1.11",
                            "LOKALNI/" + "(local)",
                            "BAZA/" + "OVNAK12",
                            "KORISNIK/" + "sa",
                            "PASS/" + "ENCRYPTED_PASSWORD_PLACEHOLDER",
                   
                            "TAB/" + "0",
                            "RED/" + "9"
                        };
                try
                {
                    File.WriteAllLines(Application.StartupPath + @"\config.ini", red);
                }
                catch (Exception)
                {
                    MSG.ShowDialog("Greška pri snimanju konfiguracijske datoteke!", Resources.nobc, Color.Red, Resources.Error64, "Greška!");
                    Application.Exit();
                    return;
                }
                // The form starts only after a successful write, the same as in the other two
                // paths.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Prijava());
            }
        }        
    }
}
