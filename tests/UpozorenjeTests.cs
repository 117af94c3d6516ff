/*
 * Checks, for both picking screens, that the form turns red when it is deactivated and returns to
 * the control colour when activated, and that btnTastatura launches a program called osk.exe found
 * through PATH.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ZendeRio.Tests.Pomoc;

namespace ZendeRio.Tests
{
    public class UpozorenjeTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void A_picking_screen_turns_red_out_of_focus_and_the_keyboard_button_starts_osk(int tab)
        {
            UI(() =>
            {
                Podaci(tab);
                Form f = Otvori(1, 1);
                // The deactivation and activation handlers are named directly, so no real focus
                // change is needed.
                Forma(f, "OnDeactivate");
                Assert.Equal(Color.Red, f.BackColor);
                Forma(f, "OnActivated");
                Assert.Equal(SystemColors.Control, f.BackColor);

                string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                // A shell script named osk.exe, put first on PATH, creates the file pokrenut when
                // it runs, so the test can see that the button started it.
                File.WriteAllText(Path.Combine(dir, "osk.exe"), "#!/bin/sh\ntouch \"" + dir + "/pokrenut\"\n");
                // chmod marks the script executable so it can be started as a program.
                System.Diagnostics.Process.Start("chmod", "+x " + dir + "/osk.exe").WaitForExit();
                string put = Environment.GetEnvironmentVariable("PATH");
                Environment.SetEnvironmentVariable("PATH", dir + ":" + put);
                try
                {
                    K<Button>(f, "btnTastatura").PerformClick();
                    Cekaj(() => File.Exists(Path.Combine(dir, "pokrenut")));
                }
                finally
                {
                    // PATH is restored even when the wait fails, so later tests see the original
                    // search path.
                    Environment.SetEnvironmentVariable("PATH", put);
                }
            });
        }
    }
}
