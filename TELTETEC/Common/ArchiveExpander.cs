using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace TELTETEC.Common
{
    /// <summary>
    /// Reads archives (*.site, *.archive): zip files whose entry names use '/' or '\'.
    /// A website archive holds the site's files and App_Data\TELTETEC_Database.archive; a
    /// database-only archive holds only that inner archive.
    /// </summary>
    public class ArchiveExpander
    {
        public class ProgressArgs : EventArgs
        {
            internal bool Cancelled;
            public double EstimatedProgressInPercentage;
            public int Current;
            public int FileCount;
            public long BytesExpanded;
            public long BytesToExpand;

            /// <summary>
            /// Stops the expansion after the current file.
            /// </summary>
            public void Cancel()
            {
                Cancelled = true;
            }
        }

        public event EventHandler<ProgressArgs> Progress;

        /// <summary>
        /// The files in the archive (folder entries left out).
        /// </summary>
        public static ArchiveEntry[] GetEntries(string path)
        {
            List<ArchiveEntry> entries = new List<ArchiveEntry>();
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (isFolder(e)) continue;
                    entries.Add(new ArchiveEntry() { PathInArchive = e.FullName.Replace('/', '\\') });
                }
            }
            return entries.ToArray();
        }

        /// <summary>
        /// Writes every entry of the archive below targetFolder (created when missing), raising
        /// Progress after each file; a handler calling Cancel() ends it early.
        /// </summary>
        public void Expand(string archivePath, string targetFolder)
        {
            using (ZipArchive zip = ZipFile.OpenRead(archivePath))
            {
                ProgressArgs args = new ProgressArgs();
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (isFolder(e)) continue;
                    args.FileCount += 1;
                    args.BytesToExpand += e.Length;
                }

                Directory.CreateDirectory(targetFolder);
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    string target = Path.Combine(targetFolder, e.FullName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
                    if (isFolder(e))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = e.Open())
                    using (FileStream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }

                    args.Current += 1;
                    args.BytesExpanded += e.Length;
                    args.EstimatedProgressInPercentage = args.BytesToExpand > 0
                        ? 100d * args.BytesExpanded / args.BytesToExpand
                        : 100d * args.Current / args.FileCount;
                    if (Progress != null) Progress(this, args);
                    if (args.Cancelled) return;
                }
            }
        }

        private static bool isFolder(ZipArchiveEntry e)
        {
            return e.FullName.EndsWith("/") || e.FullName.EndsWith("\\");
        }
    }
}
