/*
 * Plays a sound file through the Windows PlaySound function, with no module handle and flags of
 * zero. play swallows every exception, so any failure of the call passes silently.
 */
using System;
using System.Runtime.InteropServices;

namespace AODD
{
    class AudioPlayer
    {
        private String file;

        [DllImport("winmm.dll", EntryPoint = "PlaySound")]
        public static extern long PlaySound(String lpszName, IntPtr hModule, int dwFlags);

        public AudioPlayer(String file)
        {
            this.file = file;
        }

        public void play()
        {
            try
            {
               PlaySound(file, IntPtr.Zero, 0);
            }
            catch (Exception)
            {
            }
        }
    }
}
