/*
 * Models a set of files laid back to back as one continuous byte stream. AddFile sanitizes names
 * and folder paths, records each File with its start offset taken from the running total and its
 * insertion index, and then grows the total. GetFileIndex and GetFileOffset map an offset in that
 * stream back to a file and a position inside it. ToText and FromText convert the metadata to and
 * from a delimited string, and FromText rebuilds offsets by re-adding files in the stored order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace TELTETEC.API {

    /// <summary>
    /// Represents a collection of files stored sequentially back to back like a continous file stream representing all 
    /// files in sorted order - e.g. when downloading
    /// </summary>
    public class FileCollection {
        public FileCollection() {
            _id = System.Guid.NewGuid();
            _totalSize = 0;
            _emptyFolders = new List<string>();
            _files = new List<File>();
        }

        public System.Guid Id {
            get {
                return _id;
            }
        }
        public void AddFile(string unsafeFileName, long fileSize, string unsafeFolderPath, DateTime lastChanged) {
            // Uses the same folder path as both source and target.
            AddFile(unsafeFileName, fileSize, unsafeFolderPath, unsafeFolderPath, lastChanged);
        }

        public void AddFile(string unsafeFileName, long fileSize, string unsafeSourceFolderPath, string unsafeTargetFolderPath, DateTime lastChanged) {
            // Offsets are assigned in call order: adding files of 100 and 50 bytes gives FromByte
            // 0 and 100, indices 0 and 1, and TotalSize 150.
            var fromByte = _totalSize;
            var safeFileName = FileCollection.GetSafeFilename(unsafeFileName);
            var safeTargetFolderPath = getSafeFolderPath(unsafeTargetFolderPath);
            var safeSourceFolderPath = getSafeFolderPath(unsafeSourceFolderPath);
            _files.Add(new File(safeFileName, fileSize, safeTargetFolderPath, safeSourceFolderPath, fromByte, lastChanged, FileCount));
            _totalSize += fileSize;
        }

        /// <summary>
        /// Normalizes a folder to a relative path with a trailing backslash: null or empty stays
        /// empty, and \docs\img becomes docs\img\; only one leading backslash is removed.
        /// </summary>
        private string getSafeFolderPath(string unsafeFolderPath){
            if (unsafeFolderPath == null)
                unsafeFolderPath = "";
            var safeFolderPath = FileCollection.GetSafePath(unsafeFolderPath);
            if (safeFolderPath.Length > 0 && !safeFolderPath.EndsWith(@"\"))
                safeFolderPath += @"\";
            if (safeFolderPath.Length > 0 && safeFolderPath.StartsWith(@"\"))
                safeFolderPath = safeFolderPath.Substring(1);
            return safeFolderPath;
        }

        public void AddEmptyFolder(string unsafeFolderPath) {
            // Null or empty folders are ignored; otherwise the same trailing and leading backslash
            // rules as the folder normalizer above apply.
            if (string.IsNullOrEmpty(unsafeFolderPath))
                return;

            var safeFolderPath = FileCollection.GetSafePath(unsafeFolderPath);
            if (!safeFolderPath.EndsWith(@"\"))
                safeFolderPath += @"\";
            if (safeFolderPath.StartsWith(@"\"))
                safeFolderPath = safeFolderPath.Substring(1);
            _emptyFolders.Add(safeFolderPath);
        }

        public IReadOnlyCollection<string> EmptyFolders {
            get {
                // AsReadOnly wraps the live list, so the view shows later additions but cannot be
                // changed through it.
                return _emptyFolders.AsReadOnly();
            }
        }

        public IReadOnlyCollection<File> Files {
            get {
                return _files.AsReadOnly();
            }
        }

        public int FileCount {
            get {
                return _files.Count;
            }
        }

        public File GetFile(int index) {
            return _files[index];
        }

        public long TotalSize {
            get {
                return _totalSize;
            }
        }

        public static string GetSafeFilename(string filename) {

			// Each character from Path.GetInvalidFileNameChars becomes an underscore, e.g. on
			// Windows "a:b?.txt" becomes "a_b_.txt"; the character set depends on the platform.
			return string.Join("_", filename.Split(Path.GetInvalidFileNameChars())).Trim();
		}

		public static string GetSafePath(string path) {

			// Each backslash-separated segment is cleaned on its own, because on Windows the
			// backslash is itself an invalid file-name character and would otherwise be replaced.
			return string.Join("\\", path.Split('\\').Select(f => FileCollection.GetSafeFilename(f))).Trim();
		}

        /// <summary>
        /// Layout is id|folder:folder:|name&gt;size&gt;source&gt;target&gt;ticks: with one
        /// ':'-terminated entry per file; on Windows the cleaning in AddFile removes '|', '&gt;'
        /// and ':' from names and folder segments, so they cannot collide with these separators.
        /// </summary>
        public static string ToText(FileCollection meta) {
            var sb = new System.Text.StringBuilder();
            sb.Append(meta.Id); sb.Append("|");
            foreach (var folderPath in meta.EmptyFolders) {
                sb.Append(folderPath); sb.Append(":");
            }
            sb.Append("|");
            foreach (var file in meta.Files) {
                sb.Append(file.FileName); sb.Append(">");
                sb.Append(file.FileSize); sb.Append(">");
                sb.Append(file.Sourcepath); sb.Append(">");
                sb.Append(file.TargetFolderpath); sb.Append(">");
                // Only the tick count is written, so DateTimeKind is lost and FromText rebuilds
                // the value with an unspecified kind.
                sb.Append(file.LastChanged.Ticks); sb.Append(":");
            }
            return sb.ToString();
        }

        public static FileCollection FromText(string s) {
            var meta = new FileCollection();
            var v = s.Split('|');
            // Replaces the new Id made by the constructor, so the restored collection keeps its
            // stored identity.
            meta._id = System.Guid.Parse(v[0]);
            // RemoveEmptyEntries drops the empty piece after each ':' terminator and copes with
            // collections that have no folders or no files.
            var folders = v[1].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var folder in folders)
                meta.AddEmptyFolder(folder);

            var files = v[2].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var file in files) {
                var values = file.Split('>');
                var fileName = values[0];
                var fileSize = long.Parse(values[1]);
                var sourcePath = values[2];
                var targetPath = values[3];
                var lastChanged = new DateTime(long.Parse(values[4]));
                // Re-adding through AddFile cleans the values again and recomputes FromByte and
                // Index from the order in the text.
                meta.AddFile(fileName, fileSize, sourcePath, targetPath, lastChanged);
            }
            return meta;
        }


        /// <summary>
        /// Linear scan from the first file to the first whose end, FromByte plus FileSize, is at
        /// least the offset; with files of 100 and 50 bytes, offset 120 passes file 0 (end 100) and
        /// returns 1. An offset past TotalSize, or any call on an empty collection, runs off the
        /// list and GetFile throws ArgumentOutOfRangeException.
        /// </summary>
        public int GetFileIndex(long collectionOffset) {
            var index = -1;
            File file;
            do {
                index++;
                file = this.GetFile(index);
            }
            while (file.FromByte + file.FileSize < collectionOffset);
            return index;
        }

        public long GetFileOffset(long collectionOffset) {
            var index = GetFileIndex(collectionOffset);
            var file = GetFile(index);
            // Position inside the found file, e.g. 120 - 100 = 20 for the example above.
            return collectionOffset - file.FromByte;
        }

        private long _totalSize;
        private List<string> _emptyFolders;
        private List<File> _files;
        private Guid _id;
    }

    public class File {
        /// <summary>
        /// Internal, so outside the assembly File objects come only from a FileCollection, and
        /// their values are exposed only through getters.
        /// </summary>
        internal File(string fileName, long fileSize, string targetFolderPath, string sourceFolderPath, long fromByte, DateTime lastChanged, int index) {
            _fileName = fileName;
            _fileSize = fileSize;
            _targetFolderPath = targetFolderPath;
            _sourceFolderPath = sourceFolderPath;
            _fromByte = fromByte;
            _lastChanged = lastChanged;
            _index = index;
        }

        public string FileName {
            get {
                return _fileName;
            }
        }
        public DateTime LastChanged {
            get {
                return _lastChanged;
            }
        }
        public string TargetFolderpath {
            get {
                return _targetFolderPath;
            }
        }
        public string Sourcepath {
            get {
                return _sourceFolderPath;
            }
        }
        public long FileSize {
            get {
                return _fileSize;
            }
        }
        public long FromByte {
            get {
                return _fromByte;
            }
        }

        public int Index {
            get {
                return _index;
            }
        }

        private string _fileName;
        private long _fileSize;
        private int _index;
        private string _targetFolderPath;
        private string _sourceFolderPath;
        private long _fromByte;
        private DateTime _lastChanged;
    }
}
