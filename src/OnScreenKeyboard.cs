using System.Diagnostics;

namespace ZendeRio
{
    /// <summary>
    /// The touch screen has no keyboard, so text is typed on Windows' on-screen keyboard.
    /// </summary>
    public static class OnScreenKeyboard
    {
        public static void Show()
        {
            Process.Start("osk.exe");
        }
    }
}
