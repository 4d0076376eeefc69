/*
 * Builds test archives in memory with ZipArchive. SampleTables supplies the rows. DatabaseArchive
 * turns a table list into the inner archive's schema actions, total row count and serialized
 * tables. WriteWebsite and WriteDatabaseOnly then place that inner zip as one entry of the outer
 * file they write to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using TELTETEC.Common;
using TELTETEC.Data.Database;

namespace TELTETEC.Tests.Archive
{
    /// <summary>
    /// Writes website (*.site) and database-only archives in the layout the restore reads:
    /// App_Data/TELTETEC_Database.archive, a zip of &lt;name&gt;.count, .def, .deldef and &lt;name&gt;.&lt;n&gt;.
    /// </summary>
    public static class ArchiveBuilder
    {
        /// <summary>
        /// The entry name uses forward slashes.
        /// </summary>
        public const string DatabaseEntry = "App_Data/TELTETEC_Database.archive";

        /// <summary>
        /// Two content tables with rows of every field type, plus the tables the restore options touch.
        /// </summary>
        public static List<BackupTable> SampleTables(string prefix = "t")
        {
            var all = new List<BackupTable>();
            var content = table(prefix + "_content", new[] { "id", "title", "body", "price", "published", "created" },
                DataValueType.IntField, DataValueType.ShortStringField, DataValueType.LongStringField,
                DataValueType.DoubleField, DataValueType.BooleanField, DataValueType.DateTimeField);
            // There are 150 rows. Row 1 holds DateTime.MinValue as an edge case, and the others
            // hold 2020-01-01 plus i days. Bodies are 300 'x' plus non-ASCII characters, prices
            // are i×1.25, and even ids are published.
            for (int i = 1; i <= 150; i++)
                content.Data.Add(new object[] { i, "Title " + i, new string('x', 300) + " é€ " + i, i * 1.25, i % 2 == 0,
                    i == 1 ? DateTime.MinValue : new DateTime(2020, 1, 1).AddDays(i) });
            all.Add(content);
            var user = table(prefix + "_user", new[] { "id", "name", "active" }, DataValueType.IntField, DataValueType.ShortStringField, DataValueType.BooleanField);
            user.Data.Add(new object[] { 1, "anna", true });
            // The apostrophe checks that string values survive quoting.
            user.Data.Add(new object[] { 2, "o'brien", false });
            all.Add(user);
            // These two tables keep fixed names whatever prefix is given.
            var task = table("native_scheduled_task", new[] { "id", "enabled" }, DataValueType.IntField, DataValueType.BooleanField);
            task.Data.Add(new object[] { 1, true });
            task.Data.Add(new object[] { 2, true });
            all.Add(task);
            var inst = table("native_installation", new[] { "id", "edit_mode_use_ssl" }, DataValueType.IntField, DataValueType.BooleanField);
            inst.Data.Add(new object[] { 1, true });
            all.Add(inst);
            return all;
        }

        /// <summary>
        /// FieldTypes holds DataValueType as ints, matched to FieldNames by position, so types must
        /// be given in field order.
        /// </summary>
        static BackupTable table(string name, string[] fields, params DataValueType[] types)
        {
            var t = new BackupTable { TableName = name };
            t.FieldNames.AddRange(fields);
            foreach (var type in types) t.FieldTypes.Add((int)type);
            return t;
        }

        /// <summary>
        /// The inner database archive.
        /// </summary>
        public static byte[] DatabaseArchive(List<BackupTable> tables, string name = "TELTETEC")
        {
            var def = new List<DbAction>();
            var deldef = new List<DbAction>();
            // The count sums rows over all tables; for SampleTables that is 150 + 2 + 2 + 1 = 155.
            int count = 0;
            foreach (var t in tables)
            {
                // Each table gets one DeleteTable and one CreateTable action, in list order.
                deldef.Add(new DbAction(DbActionType.DeleteTable, t.TableName, null, DataValueType.IntField));
                def.Add(new DbAction(DbActionType.CreateTable, t.TableName, null, DataValueType.IntField));
                // CreateTable makes the integer key "id"; the other fields are added.
                for (int i = 0; i < t.FieldNames.Count; i++)
                    if (t.FieldNames[i] != "id") def.Add(new DbAction(DbActionType.AddField, t.TableName, t.FieldNames[i], (DataValueType)t.FieldTypes[i]));
                count += t.Data.Count;
            }
            var files = new Dictionary<string, byte[]>
            {
                [name + ".count"] = System.Text.Encoding.UTF8.GetBytes(count.ToString()),
                [name + ".def"] = serialize(def),
                [name + ".deldef"] = serialize(deldef),
            };
            // Table entries are numbered from 1 in list order, so the second table is written as
            // "TELTETEC.2".
            for (int i = 0; i < tables.Count; i++) files[name + "." + (i + 1)] = serialize(tables[i]);
            return Zip(files);
        }

        /// <summary>
        /// A website archive: the given files plus, when tables is not null, the database archive.
        /// </summary>
        public static void WriteWebsite(string path, Dictionary<string, byte[]> files, List<BackupTable> tables)
        {
            // The caller's dictionary is copied so it is not changed, and the database entry
            // replaces any caller entry with the same path.
            var all = new Dictionary<string, byte[]>(files);
            if (tables != null) all[DatabaseEntry] = DatabaseArchive(tables);
            File.WriteAllBytes(path, Zip(all));
        }

        public static void WriteDatabaseOnly(string path, List<BackupTable> tables)
        {
            File.WriteAllBytes(path, Zip(new Dictionary<string, byte[]> { [DatabaseEntry] = DatabaseArchive(tables) }));
        }

        public static byte[] Zip(Dictionary<string, byte[]> files)
        {
            var ms = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed. Disposal
            // writes the zip directory, so ToArray must come after this block.
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var f in files)
                {
                    // Entry names are written exactly as given, including backslashes or a
                    // trailing slash.
                    using (var s = zip.CreateEntry(f.Key).Open()) s.Write(f.Value, 0, f.Value.Length);
                }
            }
            return ms.ToArray();
        }

        static byte[] serialize(object o)
        {
            var ms = new MemoryStream();
            // The restore must deserialize with BinaryFormatter against the same types.
            new BinaryFormatter().Serialize(ms, o);
            return ms.ToArray();
        }
    }
}
