using System.IO;
using System.Media;

namespace ZendeRio
{
    /// <summary>
    /// Plays the program's WAV sounds. Callers start it on a thread of its own.
    /// </summary>
    public static class Svirac
    {
        /// <summary>
        /// Plays the sound to its end. A sound that cannot be played is skipped, because an
        /// exception on this thread would end the whole program.
        /// </summary>
        public static void startaj(Stream zvuk)
        {
            try
            {
                using (SoundPlayer player = new SoundPlayer(zvuk))
                {
                    player.PlaySync();
                }
            }
            catch
            {
            }
        }
    }
}
