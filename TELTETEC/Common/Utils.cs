using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TELTETEC.Common
{
    public static class Utils
    {
        /// <summary>
        /// The lowest date SQL Server's datetime takes; older dates are stored as this one.
        /// </summary>
        public static readonly DateTime DateTimeNull = new DateTime(1753, 1, 1);

        public static T DeSerialize<T>(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                return (T)new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// A byte count in the largest unit it exceeds, e.g. "1.5 MB".
        /// </summary>
        public static string GetByteSizeString(long bytes)
        {
            if (bytes > 1099511627776L) return ((double)bytes / 1099511627776L).ToString("0.00") + " TB";
            if (bytes > 1073741824L) return ((double)bytes / 1073741824L).ToString("0.00") + " GB";
            if (bytes > 1048576L) return ((double)bytes / 1048576L).ToString("0.0") + " MB";
            if (bytes > 1024L) return ((double)bytes / 1024L).ToString("0.0") + " KB";
            return bytes.ToString() + " B";
        }

        /// <summary>
        /// The text of one of this assembly's embedded resources, e.g. "TELTETEC.Resources.Web.config".
        /// </summary>
        public static string GetResourceString(string name)
        {
            using (Stream stream = typeof(Utils).Assembly.GetManifestResourceStream(name))
            {
                if (stream == null) throw new FileNotFoundException("The resource \"" + name + "\" is not in " + typeof(Utils).Assembly.GetName().Name + ".dll. ");
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
