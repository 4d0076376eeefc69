/*
 * Plain data holder describing a stored file: its name, URL, size, pixel dimensions, description
 * and a reference string.
 */
namespace TELTETEC.API.PropertyTypes
{
    public class FileInfo
    {
        public string Name { get;set; }
        public string Url { get;set; }
        public double Size { get;set; }
        public int Height { get;set; }
        public int Width { get;set; }
        public string Description { get;set; }
        public string Reference { get;set; }
    }
}
