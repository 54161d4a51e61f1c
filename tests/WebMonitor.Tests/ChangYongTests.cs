/*
 * Unit tests for the ChangYong helpers and the error-code table. They check that config values are
 * read from the ini file and fall back with a message box, that the site probe reports a status or
 * error text, and that the error-code file is rewritten in place. They also cover finding
 * processes by name, the small helpers and the message boxes. Boxes.Closing runs an action and
 * returns the captions of the message boxes it showed, in order. Tests that change shared state,
 * such as Configmaph or data files, restore it in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WebMonitor.Method;
using Xunit;

namespace WebMonitor.Tests
{
    public class ChangYongTests
    {
        [Fact]
        public void ConfigIniIsReadKeyByKey()
        {
            // The full string is part 1, then Application.StartupPath and a slash, then part 2:
            // "Provider=...;Data Source=" + StartupPath + "/" + "DATA/configdada.mdb".
            Assert.Equal("Provider=microsoft.jet.oledb.4.0;Data Source=" + Application.StartupPath + "/DATA/configdada.mdb", ChangYong.RedConnstr());
            Assert.Equal("Provider=microsoft.jet.oledb.4.0;Data Source=", ChangYong.RedConnstr(1));
            Assert.Equal("DATA/configdada.mdb", ChangYong.RedConnstr(2));
            Assert.Equal(1, ChangYong.RedScheme());
            Assert.Equal(5, ChangYong.RedTime());
            Assert.Equal("网站监控提醒", ChangYong.RedEmialmainstr());
            Assert.Equal("网站访问异常提醒", ChangYong.RedEmialertitle());
            Assert.Equal("网站恢复正常提醒", ChangYong.RedEmialoktitle());
            // RedServerEmail picks one sender setting by index: 1 is the address, 2 the password,
            // 3 the port as text, 4 the SMTP host.
            Assert.Equal("monitor@mail.example", ChangYong.RedServerEmail(1));
            Assert.Equal("YOUR_SMTP_PASSWORD", ChangYong.RedServerEmail(2));
            Assert.Equal("25", ChangYong.RedServerEmail(3));
            Assert.Equal("smtp.mail.example", ChangYong.RedServerEmail(4));

            string list = ChangYong.RedSendEmiail();
            // The stored recipient list ends with a semicolon.
            Assert.Equal("alert1@mail.example;alert2@mail.example;", list);
            // By default the split drops the empty piece after the final semicolon; with 2 as the
            // second argument that empty piece is kept, giving three elements.
            Assert.Equal(new[] { "alert1@mail.example", "alert2@mail.example" }, ChangYong.GetShuzuStr(list));
            Assert.Equal(new[] { "alert1@mail.example", "alert2@mail.example", "" }, ChangYong.GetShuzuStr(list, 2));
        }

        [Fact]
        public void AlertTextsFillTheSiteAndTheError()
        {
            // Both texts come from templates in the config that have the site, and for errors the
            // error text, filled into them.
            Assert.Equal("您监控的网站http://a.example访问出错，错误信息：NotFound",
                ChangYong.GetWEBErConter(ChangYong.RedEmialerconter(), "http://a.example", "NotFound"));
            Assert.Equal("您监控的网站http://a.example已恢复正常访问", ChangYong.GetWEBOkConter(ChangYong.RedEmialokconter(), "http://a.example"));
        }

        [Fact]
        public void ABadTimeOrAMissingConfigIniFallsBackWithItsBox()
        {
            string config = ChangYong.Configmaph;
            string copy = Path.Combine(Application.StartupPath, "Config.time0.ini");
            // A copy with Time=0 is used so that the real Config.ini, shared by the other tests,
            // stays unchanged.
            File.WriteAllText(copy, File.ReadAllText(config).Replace("Time=5", "Time=0"));
            try
            {
                ChangYong.Configmaph = copy;
                // A time of 0 is refused with box "Error number:028", and RedTime falls back to 5.
                Assert.Equal(new[] { "Error number:028" }, Boxes.Closing(() => Assert.Equal(5, ChangYong.RedTime())));
                ChangYong.Configmaph = copy + ".missing";
                // With no file at all, each reader shows its own error box: RedConnstr returns an
                // empty string, and RedTime still returns 5.
                Assert.Equal(new[] { "Error number:003", "Error number:006" }, Boxes.Closing(() =>
                {
                    Assert.Equal("", ChangYong.RedConnstr());
                    Assert.Equal(5, ChangYong.RedTime());
                }));
            }
            finally
            {
                // Configmaph is static, so it is restored even when an assertion fails.
                ChangYong.Configmaph = config;
            }
        }

        [Fact]
        public void SiteProbeGivesTheStatusOrTheError()
        {
            // The probe runs on the monitor's worker threads. Under Mono a form or message box that an
            // earlier test showed leaves its synchronization context on this thread, where the request
            // would wait on a message loop that no longer runs.
            SynchronizationContext.SetSynchronizationContext(null);
            // Port 0 lets the system pick a free loopback port, which is then read back to build
            // the URL.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string site = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            Thread server = new Thread(() =>
            {
                // answers two requests: 200 for /ok, 404 for anything else
                for (int i = 0; i < 2; i++)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        string request = reader.ReadLine();
                        // Reads and discards the request headers up to the blank line that ends
                        // them.
                        while (reader.ReadLine() != "") { }
                        string status = request.Split(' ')[1] == "/ok" ? "200 OK" : "404 Not Found";
                        // A zero Content-Length and Connection: close let the client finish at
                        // once without waiting for a body.
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        client.GetStream().Write(answer, 0, answer.Length);
                    }
                }
            });
            server.Start();
            try
            {
                // For a 200 answer GetHead returns the status description "OK".
                Assert.Equal("OK", ChangYong.GetHead(site + "ok"));
                // For an error status GetHead returns the exception message, which contains the
                // code and the reason.
                Assert.Contains("(404) Not Found", ChangYong.GetHead(site + "missing"));
                // Checks that the server answered both requests and ended.
                Assert.True(server.Join(10000));
            }
            finally
            {
                listener.Stop();
            }
            // nothing listens there any more
            string refused = ChangYong.GetHead(site);
            Assert.NotEqual("OK", refused);
            Assert.NotEmpty(refused);
        }

        [Fact]
        public void ErrorCodeTableIsReadAndRewritten()
        {
            string file = Path.Combine(Application.StartupPath, "WebErreoCode", "WebErreo.txt");
            // The table is kept as raw bytes so that the file can be restored exactly in the
            // finally block.
            byte[] original = File.ReadAllBytes(file);
            try
            {
                // The three columns come back as parallel arrays: code, state and text share one
                // index, so the 404 row is found by its position in the codes.
                string[] codes = WebErreoTxt.GetTxtStr(1), states = WebErreoTxt.GetTxtStr(2), texts = WebErreoTxt.GetTxtStr(3);
                int i = Array.IndexOf(codes, "404");
                Assert.Equal(new[] { "404", "1", "Not Found" }, new[] { codes[i], states[i], texts[i] });
                Assert.Equal("Internal Server Error", texts[Array.IndexOf(codes, "500")]);

                states[i] = "0";
                // WreitTxtStr takes only the states and keeps the codes and texts of the existing
                // file, as the three checks that follow show.
                WebErreoTxt.WreitTxtStr(states);
                Assert.Equal(codes, WebErreoTxt.GetTxtStr(1));
                Assert.Equal(states, WebErreoTxt.GetTxtStr(2));
                Assert.Equal(texts, WebErreoTxt.GetTxtStr(3));

                // a file that can't be read is not replaced by the states alone
                File.Delete(file);
                // With the file gone, the rewrite throws InvalidDataException instead of creating
                // a file from the states alone.
                Assert.Throws<InvalidDataException>(() => WebErreoTxt.WreitTxtStr(states));
                Assert.False(File.Exists(file));
            }
            finally
            {
                File.WriteAllBytes(file, original);
            }
        }

        [Fact]
        public void ProcessesAreFoundAndKilledByName()
        {
            // GetThisPro gives the name under which the running test process is listed.
            Assert.Contains(Process.GetProcessesByName(ChangYong.GetThisPro()), p => p.Id == Process.GetCurrentProcess().Id);

            // Naming the copy after this process's id keeps the name unique, and running a copy of
            // sleep makes that file name the process name.
            string name = "wmt" + Process.GetCurrentProcess().Id;
            string exe = Path.Combine(Application.StartupPath, name);
            File.Copy("/bin/sleep", exe, true);
            Process first = Process.Start(exe, "60"), second = null;
            try
            {
                // IfProcee is false while one process has the name and true once a second one
                // starts.
                Assert.False(ChangYong.IfProcee(name));
                second = Process.Start(exe, "60");
                Assert.True(ChangYong.IfProcee(name));
                // KillProcee must end both processes, or the waits below time out after 10 seconds
                // each.
                ChangYong.KillProcee(name);
                Assert.True(first.WaitForExit(10000) && second.WaitForExit(10000));
            }
            finally
            {
                // Any process still running is killed so that the sleep copies do not outlive the
                // test and the file can be deleted.
                foreach (Process process in new[] { first, second })
                {
                    if (process != null && !process.HasExited) process.Kill();
                }
                File.Delete(exe);
            }
        }

        [Fact]
        public void SmallHelpersCountDivideAndList()
        {
            // With two ones in the array, ExAllzt is true for 2 and false for 3.
            Assert.True(ChangYong.ExAllzt(new[] { 1, 0, 1 }, 2));
            Assert.False(ChangYong.ExAllzt(new[] { 1, 0, 1 }, 3));
            Assert.True(ChangYong.Divisible(10, 5));
            Assert.False(ChangYong.Divisible(10, 3));
            // Division by zero does not throw: Divisible shows box "程序错误" and returns false.
            Assert.Equal(new[] { "程序错误" }, Boxes.Closing(() => Assert.False(ChangYong.Divisible(10, 0))));

            ListBox list = new ListBox();
            list.Items.AddRange(new object[] { "a@mail.example", 42 });
            // Each item is turned into text with ToString, so the integer 42 becomes "42".
            Assert.Equal(new[] { "a@mail.example", "42" }, ChangYong.GetlistBoxList(list.Items));
        }

        [Fact]
        public void MessageBoxesShowForTypesOneToThreeOnly()
        {
            // Types 1 to 3 each show one box from each method, and type 4 shows none, so six
            // captions come back in call order. MessaShow takes the caption first, and MessaShowA
            // takes it second.
            Assert.Equal(new[] { "t1", "a1", "t2", "a2", "t3", "a3" }, Boxes.Closing(() =>
            {
                for (int type = 1; type <= 4; type++)
                {
                    ChangYong.MessaShow("t" + type, "text", type);
                    ChangYong.MessaShowA("text", "a" + type, type);
                }
            }));
        }

        [Fact]
        public void LicenceIdIsTheMd5OfUtf16TextWithoutZeroPadding()
        {
            // The expected hash has 31 hex digits, not 32, because a byte below 0x10 is written
            // without its leading zero.
            Assert.Equal("ce1473cf80c6b3fda8e3dfc06adc315", CharacterHandle.GetMD5("abc"));
        }
    }
}
