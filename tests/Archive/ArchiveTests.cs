/*
 * Tests ArchiveExpander on small zips built by ArchiveBuilder.Zip inside a temporary directory per
 * test instance, and checks the stored form of a PasswordPropertyValue. site() writes each name as
 * an entry whose content is "content of " plus that name, so expected byte counts follow from the
 * name lengths. Dispose deletes the directory and ignores any failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TELTETEC.Common;
using TELTETEC.Engine.Property;
using Xunit;

namespace TELTETEC.Tests.Archive
{
    public class ArchiveTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test instance's directory apart.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "archivetests_" + Guid.NewGuid().ToString("N"));

        public ArchiveTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        string site(params string[] names)
        {
            string path = Path.Combine(_dir, "a.site");
            File.WriteAllBytes(path, ArchiveBuilder.Zip(names.ToDictionary(n => n, n => Encoding.UTF8.GetBytes("content of " + n))));
            return path;
        }

        [Fact]
        public void GetEntries_ListsFilesWithBackslashes_FromEitherSeparator()
        {
            string path = site("Default.aspx", "Bin/TELTETEC.dll", @"App_Data\TELTETEC_Database.archive", "empty/");
            var entries = ArchiveExpander.GetEntries(path).Select(e => e.PathInArchive).ToArray();
            // Forward slashes become backslashes, order is kept, and the "empty/" directory entry
            // is not listed.
            Assert.Equal(new[] { "Default.aspx", @"Bin\TELTETEC.dll", @"App_Data\TELTETEC_Database.archive" }, entries);
        }

        [Fact]
        public void Expand_WritesEveryFileAndReportsProgress()
        {
            string path = site("Default.aspx", "Bin/TELTETEC.dll", @"App_Data\Temp\x.1", "empty/");
            string target = Path.Combine(_dir, "site");
            var seen = new List<(int current, int count, long done, long total, double pct)>();
            var expander = new ArchiveExpander();
            expander.Progress += (s, e) => seen.Add((e.Current, e.FileCount, e.BytesExpanded, e.BytesToExpand, e.EstimatedProgressInPercentage));
            expander.Expand(path, target);

            Assert.Equal("content of Bin/TELTETEC.dll", File.ReadAllText(Path.Combine(target, "Bin", "TELTETEC.dll")));
            Assert.Equal(@"content of App_Data\Temp\x.1", File.ReadAllText(Path.Combine(target, "App_Data", "Temp", "x.1")));
            // A directory entry produces an empty folder, but no progress event.
            Assert.True(Directory.Exists(Path.Combine(target, "empty")));
            Assert.Equal(new[] { 1, 2, 3 }, seen.Select(p => p.current));
            Assert.All(seen, p => Assert.Equal(3, p.count));
            // Each content is 11 ASCII bytes plus its name: 11×3 + 12 + 16 + 17 = 78 bytes.
            long total = "content of ".Length * 3 + "Default.aspx".Length + "Bin/TELTETEC.dll".Length + @"App_Data\Temp\x.1".Length;
            Assert.All(seen, p => Assert.Equal(total, p.total));
            Assert.Equal(total, seen.Last().done);
            Assert.Equal(100d, seen.Last().pct, 6);
            // The percentage grows with the bytes done, so it is already above 0 after the first
            // file.
            Assert.True(seen[0].pct > 0 && seen[0].pct < seen[1].pct);
        }

        [Fact]
        public void Expand_StopsWhenCancelled()
        {
            string path = site("a.txt", "b.txt", "c.txt");
            string target = Path.Combine(_dir, "site");
            int events = 0;
            var expander = new ArchiveExpander();
            // Cancelling in the first event stops expansion; the first file has already been
            // written by then.
            expander.Progress += (s, e) => { events++; e.Cancel(); };
            expander.Expand(path, target);
            Assert.Equal(1, events);
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(target).Select(Path.GetFileName));
        }

        [Fact]
        public void PasswordPropertyValue_IsSaltedTripleHash_NeverPlain()
        {
            var value = new PasswordPropertyValue().Set("s3cret-pass", PasswordProtection.Triple);
            string encoded = value.GetInternalValue();
            // Repeated reads return the same string, so the salt is fixed when Set runs.
            Assert.Equal(encoded, value.GetInternalValue());
            Assert.DoesNotContain("s3cret-pass", encoded);
            Assert.DoesNotContain(Convert.ToBase64String(Encoding.UTF8.GetBytes("s3cret-pass")), encoded);

            string[] parts = encoded.Split(':');
            Assert.Equal("Triple", parts[0]);
            // The stored form is "Triple:salt:hash". The UTF-8 password is appended to the
            // Base64-decoded salt, and SHA-256 is applied three times in a row.
            byte[] hash = Convert.FromBase64String(parts[1]).Concat(Encoding.UTF8.GetBytes("s3cret-pass")).ToArray();
            using (var sha = SHA256.Create()) for (int i = 0; i < 3; i++) hash = sha.ComputeHash(hash);
            Assert.Equal(Convert.ToBase64String(hash), parts[2]);

            string other = new PasswordPropertyValue().Set("s3cret-pass", PasswordProtection.Triple).GetInternalValue();
            // Each Set draws a new salt, so the same password encodes differently.
            Assert.NotEqual(encoded, other);
            Assert.NotEqual(encoded.Split(':')[2], new PasswordPropertyValue().Set("other", PasswordProtection.Triple).GetInternalValue().Split(':')[2]);
        }
    }
}
