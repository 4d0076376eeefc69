/*
 * Mutable bag of file display details: texts, a background color string, integer size, a float
 * focus point, an old-version flag and a CropMode.
 */
using TELTETEC.API.PropertryTypes;

namespace TELTETEC.API {
    public class FileDetails { 
        public string Name    { get; set; }
        public string Description { get; set; }
        public string Creator { get; set; }
        public string BgColor { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
		public float FocusX { get; set; }
		public float FocusY { get; set; }
        public bool HasOldVersion { get; set; }
		public CropMode CropMode { get; set; }
	}
}
