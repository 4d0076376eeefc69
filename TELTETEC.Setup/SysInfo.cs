using System;

namespace TELTETEC
{
    /// <summary>
    /// Describes the computer the setup program runs on (sent with the registration).
    /// </summary>
    public static class SysInfo
    {
        /// <summary>
        /// The operating system, its word size and the runtime version in one line. The text goes
        /// unencoded into a query string (SetupUtils.Log), so it holds no '&amp;' or '#'.
        /// </summary>
        public static string getOSInfo()
        {
            OperatingSystem os = Environment.OSVersion;
            return "OS: " + os.VersionString
                + "; Platform: " + os.Platform.ToString()
                + "; Version: " + os.Version.ToString()
                + "; 64-bit OS: " + (Environment.Is64BitOperatingSystem ? "Yes" : "No")
                + "; 64-bit process: " + (Environment.Is64BitProcess ? "Yes" : "No")
                + "; CLR: " + Environment.Version.ToString()
                + "; Processors: " + Environment.ProcessorCount.ToString();
        }
    }
}
