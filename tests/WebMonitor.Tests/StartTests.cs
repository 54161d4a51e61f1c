/*
 * Start-up test: runs the Loding splash the way Program.Main does, with licence id sq-1 stored in
 * the app-data folder. It checks that the first start writes a new guid to guid.dat and to the
 * saved settings, and that the refused licence check ends the splash with one "错误" box. A second
 * start must then keep the same guid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataCenter;
using WebMonitor.AppClass;
using Xunit;

namespace WebMonitor.Tests
{
    public class StartTests
    {
        private static void RunSplash()
        {
            // As Program.Main runs it
            Application.Run(new Loding());
        }

        [Fact]
        public void StartWritesItsIdsAndTheRefusedLicenceCheckEndsIt()
        {
            // The ids are kept in a "webmonitor" folder under the user's application data.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "webmonitor");
            Directory.CreateDirectory(dir);
            // Removing guid.dat makes the start create a new guid; sqid.dat supplies the licence
            // id that is read into appdata.SQID.
            File.Delete(Path.Combine(dir, "guid.dat"));
            File.WriteAllText(Path.Combine(dir, "sqid.dat"), "sq-1");

            // The refused check shows one "错误" box and closes the splash; otherwise
            // Application.Run would not return.
            Assert.Equal(new[] { "错误" }, Boxes.Closing(RunSplash));
            string guid = File.ReadAllText(Path.Combine(dir, "guid.dat"));
            Assert.True(Guid.TryParse(guid, out _));
            Assert.Equal(guid, Settings.Default.guid);
            Assert.Equal("sq-1", appdata.SQID);
            Assert.False(appdata.IsLodingState);

            // the next start reads the saved settings, defaults included, and keeps the id
            Settings next = new Settings();
            // A new Settings instance reads back what was saved, so the guid, the default tool
            // name and the default database link agree with the first run.
            Assert.Equal(new[] { guid, "webmonitor", "Provider=microsoft.jet.oledb.4.0;Data Source=DATA/configdada.mdb" },
                new[] { next.guid, next.Tools, next.sqldatalinkstr + next.sqldatapath });
            // The second start finds guid.dat and keeps the same id instead of writing a new one.
            Assert.Equal(new[] { "错误" }, Boxes.Closing(RunSplash));
            Assert.Equal(guid, File.ReadAllText(Path.Combine(dir, "guid.dat")));
        }
    }
}
