// Example: the API library used as a plug-in author would, inside the CMS host stand-in.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using TELTETEC.API;
using TELTETEC.API.Analysis;
using TELTETEC.API.Tasks;
using TELTETEC.Stubs;

namespace TELTETEC.API.Example
{
    /// <summary>
    /// Counts the words of the "text" parameter in the background.
    /// </summary>
    [InProcessTask(TaskName = "CountWords")]
    public class CountWordsTask : InProcessTask<int>
    {
        /// <summary>
        /// Splits the "text" parameter into words and walks them one at a time, reporting 1-based
        /// progress and pausing 20 ms after each, then notifies and returns the count; the sentence
        /// RunTask passes gives 9 words, progress 1/9 through 9/9, and a result of 9.
        /// </summary>
        public override async Task<int> Execute(InProcessTaskContext context)
        {
            // Only the space character separates words, and RemoveEmptyEntries drops the gaps left
            // by repeated spaces, so "a  b" counts 2; tabs and line breaks stay inside a word, and
            // empty text skips the loop and returns 0.
            var words = context.Parameters["text"].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                context.AbortIfCancelled();
                context.Title = "Counting";
                context.Progress(i + 1, words.Length);
                await Task.Delay(20);
            }
            Notify(context, "Words counted", words.Length + " words");
            return words.Length;
        }
    }

    static class Program
    {
        /// <summary>
        /// Runs four demonstrations in order; Runtime.Initialize must come before the task
        /// demonstration because that one reads Runtime.Engine.
        /// </summary>
        static void Main()
        {
            // The host (stand-in) loads the plug-in and hands the API its engine and licence.
            var host = new CmsHost(typeof(Program).Assembly);
            Runtime.Initialize(host);

            // 1. A content path, parsed and written back.
            var path = new ContentPath("3f2504e0-4f89-11d3-9a0c-0305e82c3301|1033|4>" +
                "6b29fc40-ca47-1067-b31d-00dd010662da|3f2504e0-4f89-11d3-9a0c-0305e82c3301|" +
                "1c0b5c7e-8f3e-4b8e-9a7a-2f0d9a1b2c3d|9a7b6c5d-4e3f-2a1b-0c9d-8e7f6a5b4c3d");
            var property = new ContentPropertyPath(path, Guid.Parse("11111111-2222-3333-4444-555555555555"), "/en/");
            Console.WriteLine("Content path: guid {0}, lcid {1}, revision {2}, inner class {3}",
                path.Guid, path.LCID, path.Revision, path.InnerPaths[0].ClassGuid);
            // Rebuilds a path from the parsed parts, so comparing this line with the input shows
            // whether parsing and writing agree.
            Console.WriteLine("Written back:  " + new ContentPath(path.Guid, path.LCID, path.Revision, path.InnerPaths));
            Console.WriteLine("Property path: " + property);

            // 2. A file collection to text and back.
            var files = new FileCollection();
            // The two folders differ in leading and trailing backslashes and the second file name
            // carries spaces, so the round trip shows how these are written and read.
            files.AddFile("index.html", 1200, @"\site\", new DateTime(2024, 5, 1));
            files.AddFile(" logo.png ", 800, @"site\img", new DateTime(2024, 5, 2));
            files.AddEmptyFolder(@"\site\uploads");
            string text = FileCollection.ToText(files);
            var back = FileCollection.FromText(text);
            Console.WriteLine("File collection: " + text);
            // The sizes added are 1200 and 800, so byte 1500 lies beyond the first file's length;
            // First() throws if no empty folder came back.
            Console.WriteLine("Read back: {0} files, {1} bytes, empty folder {2}; byte 1500 is in {3} at offset {4}",
                back.FileCount, back.TotalSize, back.EmptyFolders.First(),
                back.GetFile(back.GetFileIndex(1500)).FileName, back.GetFileOffset(1500));

            // 3. An analysis table.
            var builder = new TableBuilder();
            builder.AddColumn("page", "Page", DataType.ShortString, true, false);
            builder.AddColumn("views", "Views", DataType.Integer, false, false);
            builder.AddColumn("tags", "Tags", DataType.ShortString, true, true);
            // The views column gets a string "42" and then ints, and the last row gives null for
            // tags, so the builder is fed mixed input for the same column.
            foreach (var row in new[] { new object[] { "/", "42", new[] { "home", "news" } },
                                        new object[] { "/about", 7, new[] { "news" } },
                                        new object[] { "/", 3, null } })
            {
                // Each row is BeginRow, its values set by column name, then EndRow; GetTable is
                // called only after the last row.
                builder.BeginRow();
                builder.SetValue("page", row[0]);
                builder.SetValue("views", row[1]);
                builder.SetValue("tags", row[2]);
                builder.EndRow();
            }
            var table = builder.GetTable();
            foreach (var column in table.Columns.Where(c => c.Indexed))
                Console.WriteLine("Index of {0}: {1}", column.Name, string.Join(", ", column.Index));
            // Cells holding int arrays print bracketed; other values go through Convert.ToString,
            // which turns null into an empty string.
            foreach (var row in table.Rows)
                Console.WriteLine("Row: " + string.Join(" | ", row.Select(v => v is int[] a ? "[" + string.Join(",", a) + "]" : Convert.ToString(v))));

            // 4. A background task run to its result.
            host.NewEvent += (s, e) => Console.WriteLine("Event {0}: {1}", e.Name, ((TaskNotificationEventData)e.Data).Description);
            // Wait blocks the synchronous Main until the task has run to its result.
            RunTask(Runtime.Engine.TaskWorker).Wait();
        }

        /// <summary>
        /// Starts the task by name, then calls ExecuteNext every 50 ms, handing back the previous
        /// step's State each time, until a step reports no More; info is the object StartTask
        /// returned and is printed after each step.
        /// </summary>
        static async Task RunTask(TaskWorker worker)
        {
            var parameters = new NameValueCollection { { "text", "the quick brown fox jumps over the lazy dog" } };
            PersistantTaskInfo info = await worker.StartTask(null, "CountWords", parameters);
            Next next = Next.This();
            while (next.More)
            {
                await Task.Delay(50);
                next = await worker.ExecuteNext(null, info, next.State);
                Console.WriteLine("Task: {0} {1:0}%", info.Title, info.ProgressInPercentage);
            }
            Console.WriteLine("Task result: " + next.Result);
        }
    }
}
