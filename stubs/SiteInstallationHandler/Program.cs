// Stand-in for a website's installation handler, TELTETEC/Services/Installation.ashx, which the
// setup program's TELTETECCom calls to download a website as a .site archive.
// Usage: SiteInstallationHandler.exe [port] [folder] [user] [password]
//   (defaults: 8093, current folder, admin, admin; binds 127.0.0.1 only)
// The folder stands for the website root; its App_Data\TELTETEC_Database.archive stands for the
// site's database export: "database extraction" only reads that existing file, reporting progress.
// Protocol: POST body = BinaryFormatter object[] { user, password, action, parameter }; answer = a
// BinaryFormatter object (an Exception when refused), or raw bytes for DownloadBytes.
// Actions: TestConnection, StartDatabaseExtraction, GetDatabaseExtractionStatus, StartDownload,
// GetSearchStatus, DownloadBytes, DownloadCompleted, DownloadBytesToCompress, DownloadBytesRead, Cancel.
// StartDownload searches the folder, then packs it into a zip (entry names with '/') that is
// handed out in chunks of at most 256 KB per DownloadBytes call; Cancel stops a job.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

class Program
{
    const int ChunkSize = 256 * 1024;
    const long MaxBuffered = 8 * 1024 * 1024;

    class Job
    {
        public volatile bool Cancelled, Completed, SearchCompleted;
        public double Progress;
        public string Caption = "", Description = "", CurrentPath = "";
        public int FilesFound;
        public long BytesFound, BytesRead;
        public Exception Error;
        public Queue<byte[]> Pending = new Queue<byte[]>();
        public long PendingBytes;
    }

    /// <summary>Zip output: written blocks wait in the job's queue until DownloadBytes takes them.</summary>
    class JobStream : Stream
    {
        Job _job;
        public JobStream(Job job) { _job = job; }
        public override void Write(byte[] buffer, int offset, int count)
        {
            byte[] block = new byte[count];
            Buffer.BlockCopy(buffer, offset, block, 0, count);
            lock (_job)
            {
                while (_job.PendingBytes > MaxBuffered && !_job.Cancelled) Monitor.Wait(_job, 1000);
                if (_job.Cancelled) throw new OperationCanceledException();
                _job.Pending.Enqueue(block);
                _job.PendingBytes += count;
                Monitor.PulseAll(_job);
            }
        }
        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override int Read(byte[] b, int o, int c) { throw new NotSupportedException(); }
        public override long Seek(long o, SeekOrigin s) { throw new NotSupportedException(); }
        public override void SetLength(long v) { throw new NotSupportedException(); }
    }

    static string _folder, _user, _password;
    static Dictionary<string, Job> _jobs = new Dictionary<string, Job>();

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8093;
        _folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
        _user = args.Length > 2 ? args[2] : "admin";
        _password = args.Length > 3 ? args[3] : "admin";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("Website installation handler stand-in on http://127.0.0.1:" + port + "/TELTETEC/Services/Installation.ashx serving " + _folder);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(delegate { handle(ctx); });
        }
    }

    static void handle(HttpListenerContext ctx)
    {
        try
        {
            if (!ctx.Request.Url.AbsolutePath.Equals("/TELTETEC/Services/Installation.ashx", StringComparison.OrdinalIgnoreCase))
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            BinaryFormatter formatter = new BinaryFormatter();
            object answer;
            try
            {
                object[] request = (object[])formatter.Deserialize(ctx.Request.InputStream);
                if ((string)request[0] != _user || (string)request[1] != _password)
                    throw new UnauthorizedAccessException("Access denied: the user name or password is not correct for this website.");
                answer = perform((string)request[2], request[3]);
            }
            catch (Exception e)
            {
                answer = new Exception(e.Message);
            }
            byte[] body = answer as byte[];
            if (body == null)
            {
                MemoryStream ms = new MemoryStream();
                formatter.Serialize(ms, answer);
                body = ms.ToArray();
            }
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
        finally
        {
            ctx.Response.Close();
        }
    }

    static Job find(object id)
    {
        lock (_jobs)
        {
            Job job;
            if (id is string && _jobs.TryGetValue((string)id, out job)) return job;
        }
        throw new ArgumentException("Unknown job: " + id);
    }

    static string start(Job job, Action<Job> work)
    {
        string id = Guid.NewGuid().ToString();
        lock (_jobs) _jobs[id] = job;
        new Thread(delegate ()
        {
            try { work(job); }
            catch (Exception e) { if (!job.Cancelled) job.Error = e; }
            lock (job) { job.Completed = true; Monitor.PulseAll(job); }
        }) { IsBackground = true }.Start();
        return id;
    }

    static object perform(string action, object parameter)
    {
        Console.WriteLine(action + " " + parameter);
        switch (action)
        {
            case "TestConnection":
                return "OK";
            case "StartDatabaseExtraction":
                return start(new Job(), extractDatabase);
            case "GetDatabaseExtractionStatus":
            {
                Job job = find(parameter);
                if (job.Error != null) throw job.Error;
                return new object[] { job.Completed && !job.Cancelled, job.Progress, job.Caption, job.Description };
            }
            case "StartDownload":
            {
                Job extraction = find(((object[])parameter)[0]);
                if (!extraction.Completed || extraction.Error != null || extraction.Cancelled)
                    throw new InvalidOperationException("The database extraction has not completed.");
                return start(new Job(), pack);
            }
            case "GetSearchStatus":
            {
                Job job = find(parameter);
                if (job.Error != null) throw job.Error;
                return new object[] { job.SearchCompleted, job.FilesFound, job.BytesFound, job.CurrentPath };
            }
            case "DownloadBytes":
            {
                Job job = find(parameter);
                MemoryStream chunk = new MemoryStream();
                lock (job)
                {
                    if (job.Pending.Count == 0 && !job.Completed) Monitor.Wait(job, 1000);
                    while (job.Pending.Count > 0 && chunk.Length + job.Pending.Peek().Length <= ChunkSize)
                    {
                        byte[] block = job.Pending.Dequeue();
                        chunk.Write(block, 0, block.Length);
                    }
                    if (chunk.Length == 0 && job.Pending.Count > 0)
                    {
                        // a block larger than a chunk: hand out its first part, keep the rest
                        byte[] block = job.Pending.Dequeue();
                        chunk.Write(block, 0, ChunkSize);
                        byte[] rest = new byte[block.Length - ChunkSize];
                        Buffer.BlockCopy(block, ChunkSize, rest, 0, rest.Length);
                        Queue<byte[]> q = new Queue<byte[]>();
                        q.Enqueue(rest);
                        foreach (byte[] b in job.Pending) q.Enqueue(b);
                        job.Pending = q;
                    }
                    job.PendingBytes -= chunk.Length;
                    Monitor.PulseAll(job);
                }
                if (job.Error != null) throw job.Error;
                return chunk.ToArray();
            }
            case "DownloadCompleted":
            {
                Job job;
                lock (_jobs) _jobs.TryGetValue(parameter as string ?? "", out job);
                if (job == null) return false;
                if (job.Error != null) throw job.Error;
                lock (job) return job.Completed && job.Pending.Count == 0;
            }
            case "DownloadBytesToCompress":
                return find(parameter).BytesFound;
            case "DownloadBytesRead":
                return find(parameter).BytesRead;
            case "Cancel":
            {
                Job job = find(parameter);
                lock (job) { job.Cancelled = true; Monitor.PulseAll(job); }
                lock (_jobs) _jobs.Remove((string)parameter);
                Console.WriteLine("Job " + parameter + " cancelled");
                return true;
            }
            default:
                throw new NotSupportedException("Unknown action: " + action);
        }
    }

    static void extractDatabase(Job job)
    {
        string path = Path.Combine(Path.Combine(_folder, "App_Data"), "TELTETEC_Database.archive");
        job.Caption = "Extracting database";
        if (!File.Exists(path)) throw new FileNotFoundException("The website has no database export: App_Data/TELTETEC_Database.archive");
        byte[] buffer = new byte[64 * 1024];
        using (FileStream fs = File.OpenRead(path))
        {
            long done = 0;
            int n;
            while ((n = fs.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (job.Cancelled) return;
                done += n;
                job.Progress = fs.Length == 0 ? 100 : 100d * done / fs.Length;
                job.Description = done + " of " + fs.Length + " bytes";
            }
        }
        job.Progress = 100;
    }

    static void pack(Job job)
    {
        List<string> files = new List<string>();
        List<string> emptyFolders = new List<string>();
        Stack<string> folders = new Stack<string>();
        folders.Push(_folder);
        while (folders.Count > 0)
        {
            string folder = folders.Pop();
            job.CurrentPath = relative(folder);
            string[] inside = Directory.GetFiles(folder), subs = Directory.GetDirectories(folder);
            if (inside.Length == 0 && subs.Length == 0 && folder != _folder) emptyFolders.Add(folder);
            foreach (string sub in subs) folders.Push(sub);
            foreach (string file in inside)
            {
                if (job.Cancelled) return;
                files.Add(file);
                job.FilesFound += 1;
                job.BytesFound += new FileInfo(file).Length;
            }
        }
        job.CurrentPath = "";
        job.SearchCompleted = true;

        using (ZipArchive zip = new ZipArchive(new JobStream(job), ZipArchiveMode.Create))
        {
            foreach (string folder in emptyFolders) zip.CreateEntry(relative(folder) + "/");
            foreach (string file in files)
            {
                if (job.Cancelled) return;
                FileStream input;
                try { input = File.OpenRead(file); }
                catch (Exception e) { Console.WriteLine("Cannot read " + file + ": " + e.Message); continue; }
                using (input)
                using (Stream output = zip.CreateEntry(relative(file)).Open())
                {
                    input.CopyTo(output);
                    job.BytesRead += input.Length;
                }
            }
        }
    }

    static string relative(string path)
    {
        return path.Substring(_folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
    }
}
