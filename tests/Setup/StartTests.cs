using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TELTETEC.Tests.Setup
{
    /// <summary>Start-up version check and registration against the installation service stand-in (stubs/InstallationService).</summary>
    public class StartTests : IDisposable
    {
        string _folder = Path.Combine(Path.GetTempPath(), "isvc-" + Guid.NewGuid());
        string _savedUrl = SetupUtils.ServiceUrl;
        Process _service;

        public StartTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "setup"));
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/InstallationService/bin/Debug/net48/InstallationService.exe"));
            bool mono = Type.GetType("Mono.Runtime") != null;
            string args = port + " \"" + _folder + "\"";
            _service = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false, RedirectStandardOutput = true });
            SetupUtils.ServiceUrl = "http://127.0.0.1:" + port + "/license/installation.aspx?";
            for (int i = 0; ; i++)
            {
                try { new WebClient().DownloadString(SetupUtils.ServiceUrl + "ACTION=LOG"); break; }
                catch (WebException) when (i < 100) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            SetupUtils.ServiceUrl = _savedUrl;
            try { _service.Kill(); } catch { }
            Directory.Delete(_folder, true);
        }

        string received(string contains)
        {
            string log = Path.Combine(_folder, "received.log");
            for (int i = 0; i < 100; i++)
            {
                string text = File.Exists(log) ? File.ReadAllText(log) : "";
                if (text.Contains(contains)) return text;
                Thread.Sleep(100);
            }
            return File.ReadAllText(log);
        }

        [Fact]
        public void Reg_StoresItIsDoneAndSendsTheDetailsAndTheOsDescription()
        {
            // The id Reg sends.
            string downloadId = SetupUtils.DownloadId;
            SetupUtils.Reg("Ada Tester", "Example & Co", "ada@example.com", true);

            Assert.False(SetupUtils.ShowReg());
            string log = received("EVENT_ID=SysInfo");
            Assert.Contains("ACTION=SETUPREG&DOWNLOAD_ID=" + downloadId + "&NAME=Ada+Tester&EMAIL=ada%40example.com&COMPANY=Example+%26+Co&SUBSCRIBE=YES", received("SETUPREG"));
            Assert.Contains("EVENT_DATA=" + System.Web.HttpUtility.UrlEncode(SysInfo.getOSInfo()), log);
        }

        [Fact]
        public void StartUp_SameVersion_GoesOnWithoutDownloading()
        {
            File.WriteAllText(Path.Combine(_folder, "setup", "version.txt"), SetupUtils.GetThisBuild().ToString());

            Assert.True(SetupUtils.StartUp());
            string log = received("EVENT_DATA=Starting");
            Assert.Contains("ACTION=GETLATESTSETUPPROGRAMVERSION", log);
            Assert.DoesNotContain("ACTION=GETSETUP", log);
        }

        [Fact]
        public void GetLatestSetupVersion_IsTheServicesAndOneWhenTheServiceIsDown()
        {
            File.WriteAllText(Path.Combine(_folder, "setup", "version.txt"), "90");
            Assert.Equal(90, SetupUtils.GetLatestSetupVersion());

            _service.Kill();
            _service.WaitForExit();
            Assert.Equal(1, SetupUtils.GetLatestSetupVersion());
        }
    }
}
