/*
 * Checks the text forms of content paths and file collections through round trips and worked rows.
 * A content path is a GUID, an LCID and a revision joined by '|', plus '>' and an inner segment
 * for inner content. A property path appends '<' and a property GUID, then optionally '<' and a
 * base URL.
 */
using System;
using System.Linq;
using TELTETEC.API;
using Xunit;

namespace TELTETEC.Tests.Api
{
    public class PathAndFileCollectionTests
    {
        const string G = "3f2504e0-4f89-11d3-9a0c-0305e82c3301", P = "6b29fc40-ca47-1067-b31d-00dd010662da",
            Prop = "1c0b5c7e-8f3e-4b8e-9a7a-2f0d9a1b2c3d", C = "9a7b6c5d-4e3f-2a1b-0c9d-8e7f6a5b4c3d";

        [Fact]
        public void ContentPaths_ParseFormatAndCompare()
        {
            // In the inner segment after '>', the third field is read as the property GUID and the
            // fourth as the class GUID.
            string text = $"{G}|1053|2>{P}|{G}|{Prop}|{C}";
            var path = new ContentPath(text);
            Assert.Equal((Guid.Parse(G), 1053, 2), (path.Guid, path.LCID, path.Revision));
            Assert.True(path.IsInnerContent);
            Assert.Equal(Guid.Parse(Prop), path.InnerPaths[0].PropertyGuid);
            Assert.Equal(Guid.Parse(C), path.InnerPaths[0].ClassGuid);

            // Rebuilt from its parts, the path must format to the exact input text and equal it
            // with the same hash code, while revision 3 against 2 breaks equality.
            var built = new ContentPath(path.Guid, 1053, 2, path.InnerPaths);
            Assert.Equal(text, built.ToString());
            Assert.Equal(path, built);
            Assert.Equal(path.GetHashCode(), built.GetHashCode());
            Assert.NotEqual(path, new ContentPath(path.Guid, 1053, 3, path.InnerPaths));
            Assert.False(new ContentPath(Guid.Parse(G), 1053, 2).IsInnerContent);

            var prop = new ContentPropertyPath(text + "<" + Prop + "</en/");
            Assert.Equal(path, prop.ContentPath);
            Assert.Equal("/en/", prop.BaseUrl);
            Assert.Equal(text + "<" + Prop, new ContentPropertyPath(path, Guid.Parse(Prop), null).ToString());
            Assert.Null(new ContentPropertyPath(text + "<" + Prop).BaseUrl);
        }

        [Fact]
        public void InnerContentPath_ConstructorOrderDiffersFromText()
        {
            var g = Guid.NewGuid(); var parent = Guid.NewGuid(); var cls = Guid.NewGuid(); var prop = Guid.NewGuid();
            // The constructor takes the class GUID before the property GUID, but the text holds
            // them the other way round, so the round trip checks that each value returns to its
            // own property.
            var back = new InnerContentPath(new InnerContentPath(g, parent, cls, prop).ToString());
            Assert.Equal((g, parent, cls, prop), (back.Guid, back.ParentGuid, back.ClassGuid, back.PropertyGuid));
        }

        /// <summary>
        /// Missing fields show as IndexOutOfRangeException (no revision, or an inner segment with
        /// two fields instead of four), and unparsable ones as FormatException.
        /// </summary>
        [Theory]
        [InlineData(G + "|1053", typeof(IndexOutOfRangeException))]
        [InlineData(G + "|x|2", typeof(FormatException))]
        [InlineData("nope|1053|2", typeof(FormatException))]
        [InlineData(G + "|1053|2>" + P + "|" + G, typeof(IndexOutOfRangeException))]
        public void ContentPath_BadTextThrows(string text, Type error)
        {
            Assert.Throws(error, () => new ContentPath(text));
        }

        [Fact]
        public void FileCollection_AddsFilesAndFolders_RoundTripsThroughText()
        {
            var files = new FileCollection();
            // The four-argument AddFile takes name, size, target folder and time; the
            // five-argument one puts a source path before the target folder.
            files.AddFile("a.txt", 10, @"\site\docs", new DateTime(2024, 1, 2, 3, 4, 5));
            files.AddFile("b.png", 5, @"src\img", @"\site\img\", new DateTime(2023, 6, 7));
            files.AddEmptyFolder(@"\site\empty");
            files.AddEmptyFolder("");

            var back = FileCollection.FromText(FileCollection.ToText(files));
            Assert.Equal(files.Id, back.Id);
            // Only site\empty\ survives: the empty-string folder is dropped, the leading separator
            // is removed and a trailing one is added. File 1 starts at byte 10, right after file
            // 0's 10 bytes.
            Assert.Equal(15, back.TotalSize);
            Assert.Equal(new[] { @"site\empty\" }, back.EmptyFolders);
            var b = back.GetFile(1);
            Assert.Equal(("b.png", 5L, 10L, 1), (b.FileName, b.FileSize, b.FromByte, b.Index));
            Assert.Equal((@"src\img\", @"site\img\"), (b.Sourcepath, b.TargetFolderpath));
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), back.GetFile(0).LastChanged);
        }

        [Theory]
        [InlineData(" a/b.txt ", "a_b.txt", @"\a\b", @"a\b\")]
        [InlineData("c.txt", "c.txt", @"x\ y/z \w", @"x\y_z\w\")]
        [InlineData("d.txt", "d.txt", null, "")]
        public void FileCollection_SafeNames(string name, string safeName, string folder, string safeFolder)
        {
            Assert.Equal(safeName, FileCollection.GetSafeFilename(name));
            var files = new FileCollection();
            files.AddFile(name, 1, folder, DateTime.Now);
            Assert.Equal((safeName, safeFolder), (files.GetFile(0).FileName, files.GetFile(0).TargetFolderpath));
        }

        /// <summary>
        /// With files of 10 and 5 bytes, an offset at a file's end stays in that file: 10 is file 0
        /// at 10, 12 is file 1 at 12 - 10 = 2, 15 is the last valid offset, and 16 throws.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0)]
        [InlineData(10, 0, 10)]
        [InlineData(12, 1, 2)]
        [InlineData(15, 1, 5)]
        [InlineData(16, -1, 0)]
        public void FileCollection_OffsetToFileIndexAndOffset(long offset, int index, long fileOffset)
        {
            var files = new FileCollection();
            files.AddFile("a", 10, "", DateTime.Now);
            files.AddFile("b", 5, "", DateTime.Now);
            if (index < 0)
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => files.GetFileIndex(offset));
                return;
            }
            Assert.Equal(index, files.GetFileIndex(offset));
            Assert.Equal(fileOffset, files.GetFileOffset(offset));
        }
    }
}
