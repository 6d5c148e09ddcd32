using System;

namespace LoPolis.LoPolisMain.Utils
{
    /// <summary>
    /// Bitness of the operating system, not of this process: a 32-bit process on a 64-bit system
    /// still reports true, so PrerequisiteManager looks at the 64-bit registry keys.
    /// </summary>
    public class CheckOSBitness
    {
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
