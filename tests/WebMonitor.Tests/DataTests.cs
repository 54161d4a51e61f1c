/*
 * Data tests run against a fresh Access database for the WebUrl, CheckWebLog, log and Emial_Tel
 * tables. Each test starts with Boxes.FreshDatabase and then adds rows through the Access,
 * CheckWebLog and UserSettings calls. It checks the results through the returned tables and views,
 * or through raw SQL sent with Boxes.Sql, which returns each row as its fields joined by "|".
 * Message boxes are caught and checked with Boxes.Closing. The last test points the static
 * connection strings at a missing file to check how each call reports the error.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using DataCenter;
using WebMonitor.Method;
using Xunit;

namespace WebMonitor.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Adds three sites, one of them (乙) with state 0. Each add shows one "提示" box, which is
        /// checked here.
        /// </summary>
        private static void AddSites()
        {
            Assert.Equal(new[] { "提示", "提示", "提示" }, Boxes.Closing(() =>
            {
                Access.ADDWebUrl("甲", "http://a.example", 1, "a@mail.example");
                Access.ADDWebUrl("乙", "http://b.example", 0, "b@mail.example");
                Access.ADDWebUrl("丙", "http://c.example", 1, "");
            }));
        }

        /// <summary>
        /// Reads one column of every row as text, in row order, so that tables can be compared as
        /// string arrays.
        /// </summary>
        private static string[] Column(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(row => row[column].ToString()).ToArray();
        }

        [Fact]
        public void SitesAreAddedListedChangedDeletedAndReset()
        {
            Boxes.FreshDatabase();
            AddSites();
            // GetWebUrl lists only sites with state 1, so 乙 is left out.
            Assert.Equal(new[] { "甲", "丙" }, Column(Access.GetWebUrl(), "wName"));
            // GetWebUrlView lists every site, including 乙, sorted on the given column, and sorting
            // on wID puts the newest first.
            Assert.Equal(new[] { "3", "2", "1" }, Column(Access.GetWebUrlView("wID").ToTable(), "wID"));
            Assert.Equal(new[] { "甲", "乙", "丙" }, Column(Access.GetWebUrlView("wName").ToTable(), "wName"));

            // The arguments are name, URL, id, state and email: this changes row 2 and turns its
            // state to 1, and it returns one row affected.
            Assert.Equal(1, Access.UPWebUrl("乙二", "http://b2.example", 2, 1, "b2@mail.example"));
            Assert.Equal(new[] { "2|乙二|http://b2.example|1|b2@mail.example" }, Boxes.Sql("select wID,wName,wValues,wstat,wEmail from WebUrl where wID=2"));

            // Deleting shows box "温馨提示：" and returns the number of rows removed.
            Assert.Equal(new[] { "温馨提示：" }, Boxes.Closing(() => Assert.Equal(1, Access.DeleteWebUrl(1))));
            Assert.Equal(new[] { "乙二", "丙" }, Column(Access.GetWebUrl(), "wName"));

            // CzWebUrl empties the table and restarts the numbering, so the next site added gets
            // wID 1.
            Assert.Equal(new[] { "宇宙盾提示您！" }, Boxes.Closing(() => Access.CzWebUrl()));
            Assert.Empty(Access.GetWebUrlView("wID").ToTable().Rows);
            Boxes.Closing(() => Access.ADDWebUrl("丁", "http://d.example", 1, ""));
            Assert.Equal(new[] { "1" }, Column(Access.GetWebUrl(), "wID"));
        }

        [Fact]
        public void PerSiteSettingsFollowTheActiveSites()
        {
            Boxes.FreshDatabase();
            AddSites();
            Boxes.Sql("update WebUrl set wJkTime=@p0 where wValues=@p1", 10, "http://c.example");
            // The intervals cover active sites only, in order: 甲 has no interval set and falls
            // back to 5, and 丙 was set to 10.
            Assert.Equal(new[] { 5, 10 }, UserSettings.GetWebUrlwJkTime);
            Assert.Equal(new[] { true, true }, UserSettings.GetWebUrlwstat);

            // a site added after the first read counts too
            Boxes.Closing(() => Access.ADDWebUrl("丁", "http://d.example", 1, ""));
            // Both lists are read afresh on each access, so a site added later appears with the
            // default interval.
            Assert.Equal(new[] { 5, 10, 5 }, UserSettings.GetWebUrlwJkTime);
            Assert.Equal(new[] { true, true, true }, UserSettings.GetWebUrlwstat);
        }

        [Fact]
        public void CheckResultsAreLoggedListedMarkedAndCleared()
        {
            Boxes.FreshDatabase();
            // AddLog takes email, site name, URL, state, type and a distinguishing string, and
            // reports success as true.
            Assert.True(CheckWebLog.AddLog("a@mail.example", "甲", "http://a.example", "OK", 0, "d1"));
            Assert.True(CheckWebLog.AddLog("b@mail.example", "乙", "http://b.example", "NotFound", 1, "d2"));
            Assert.True(CheckWebLog.AddLog("c@mail.example", "丙", "http://c.example", "Timeout", 2, "d3"));
            Assert.Equal(new[] { "a@mail.example|甲|http://a.example|OK|0|d1" },
                Boxes.Sql("select L_Email,L_WebName,L_WebURL,L_State,L_Type,L_DistinguishStr from CheckWebLog where L_ID=1"));

            // With filter 0 every row is returned, here newest first; filter 1 gives the rows of
            // types 1 and 2, and filter 2 the row of type 0.
            Assert.Equal(new[] { "3", "2", "1" }, Column(CheckWebLog.GetLog("L_ID", 0), "L_ID"));
            Assert.Equal(new[] { "3", "2" }, Column(CheckWebLog.GetLog("L_ID", 1), "L_ID"));
            Assert.Equal(new[] { "1" }, Column(CheckWebLog.GetLog("L_ID", 2), "L_ID"));
            Assert.Equal(new[] { "1", "2", "3" }, Column(CheckWebLog.GetLog("L_WebName", 0), "L_ID"));
            // An unknown sort text falls back to ordering by L_ID, and the table survives for the
            // checks that follow.
            Assert.Equal(new[] { "3", "2", "1" }, Column(CheckWebLog.GetLog("L_WebName; drop table CheckWebLog", 0), "L_ID"));

            // EmailSendState sets L_Sendif only on the row matching both the URL and the
            // distinguishing string, and returns false when no row matches.
            Assert.True(CheckWebLog.EmailSendState("http://b.example", "d2", "sent"));
            Assert.False(CheckWebLog.EmailSendState("http://b.example", "d1", "sent"));
            Assert.Equal(new[] { "", "sent", "" }, Column(CheckWebLog.GetLog("L_ID", 0), "L_Sendif"));

            // DelLog takes a comma-separated list of ids.
            Assert.True(Access.DelLog("1,2"));
            Assert.Equal(new[] { "3" }, Column(CheckWebLog.GetLog("L_ID", 0), "L_ID"));
            // Called with an empty list and 2, DelLog removes the remaining row, and CzLog then
            // restarts the numbering, so the next log gets L_ID 1.
            Assert.True(Access.DelLog("", 2));
            Assert.True(Access.CzLog());
            CheckWebLog.AddLog("a@mail.example", "甲", "http://a.example", "OK", 0, "d4");
            Assert.Equal(new[] { "1" }, Column(CheckWebLog.GetLog("L_ID", 0), "L_ID"));
        }

        [Fact]
        public void AnAlertIsDueOnceForAUrlsErrorsWithinTheScanWindow()
        {
            Boxes.FreshDatabase();
            CheckWebLog.AddLog("", "甲", "http://a.example", "NotFound", 1, "e1");
            // The first error for a URL within the last 5 minutes makes an alert due.
            Assert.True(CheckWebLog.IsWebErrSendEmail("http://a.example", 5));
            CheckWebLog.AddLog("", "甲", "http://a.example", "NotFound", 1, "e2");
            // A second error for the same URL inside the window is not due again, while another
            // URL is counted on its own.
            Assert.False(CheckWebLog.IsWebErrSendEmail("http://a.example", 5));
            CheckWebLog.AddLog("", "乙", "http://b.example", "NotFound", 1, "e3");
            Assert.True(CheckWebLog.IsWebErrSendEmail("http://b.example", 5));

            // Moving every log back 7 minutes puts the earlier errors outside the 5-minute window,
            // so a new error for 甲 is due once more.
            Boxes.Sql("update CheckWebLog set L_DateTime=@p0", DateTime.Now.AddMinutes(-7).ToString("yyyy-MM-dd HH:mm:ss"));
            CheckWebLog.AddLog("", "甲", "http://a.example", "NotFound", 1, "e4");
            Assert.True(CheckWebLog.IsWebErrSendEmail("http://a.example", 5));
        }

        [Fact]
        public void SystemAndMonitorLogsAreListedAndCleared()
        {
            Boxes.FreshDatabase();
            DateTime today = DateTime.Now;
            Boxes.Sql("insert into Systems_LOG values(@p0,@p1,@p2)", today.AddDays(-1).ToString(), "昨天", "");
            Boxes.Sql("insert into Systems_LOG values(@p0,@p1,@p2)", today.ToString(), "今天", "");
            // Given a date, GetSystems_LOG keeps only that day's rows; with 0 as the second
            // argument it returns every row.
            Assert.Equal(new[] { "今天" }, Column(Access.GetSystems_LOG(today).ToTable(), "X_Name"));
            Assert.Equal(2, Access.GetSystems_LOG(today, 0).Count);

            Boxes.Sql("insert into JianKong_LOG(J_DateTime,J_Name,J_Link,J_Return) values(@p0,@p1,@p2,@p3)", "2026-12-01 10:00:00", "甲", "http://a.example", "OK");
            Boxes.Sql("insert into JianKong_LOG(J_DateTime,J_Name,J_Link,J_Return) values(@p0,@p1,@p2,@p3)", "2026-12-02 10:00:00", "乙", "http://b.example", "OK");
            // The monitor log is listed with the latest J_DateTime first.
            Assert.Equal(new[] { "乙", "甲" }, Column(Access.GetJianKong_LOG().ToTable(), "J_Name"));
            Assert.Equal(new[] { "温馨提示：" }, Boxes.Closing(() => Assert.True(Access.DeleteJianKong_LOG())));
            Assert.Empty(Access.GetJianKong_LOG().ToTable().Rows);
        }

        [Fact]
        public void AlertContactsAreAddedPerSiteMovedAndRemoved()
        {
            Boxes.FreshDatabase();
            AddSites();
            Assert.True(Access.AddEmal_Tel("x@mail.example", "", "http://b.example"));
            // AddForEmail_Tel adds the contact once for each active site, so the inactive
            // b.example gets none; a phone number is stored in the ET_Tel column.
            Assert.True(Access.AddForEmail_Tel("y@mail.example"));
            Assert.True(Access.AddForEmail_Tel("13800000000"));
            // UpdateEmal_Tel takes the new URL first and moves every contact row of the old URL to
            // it.
            Assert.True(Access.UpdateEmal_Tel("http://a2.example", "http://a.example"));
            Assert.Equal(new[] { "x@mail.example||http://b.example", "y@mail.example||http://a2.example", "y@mail.example||http://c.example",
                "|13800000000|http://a2.example", "|13800000000|http://c.example" }, Boxes.Sql("select ET_Email,ET_Tel,ET_Web from Emial_Tel order by ET_ID"));

            // DelEmal_Tel removes every row holding that contact; DelEmal_TelA removes every row
            // of that site.
            Assert.True(Access.DelEmal_Tel("13800000000"));
            Assert.True(Access.DelEmal_TelA("http://a2.example"));
            Assert.Equal(new[] { "x@mail.example||http://b.example", "y@mail.example||http://c.example" }, Boxes.Sql("select ET_Email,ET_Tel,ET_Web from Emial_Tel order by ET_ID"));
            Assert.True(Access.DelEmal_TelA(null, false));
            // After the reset, the next contact added gets ET_ID 1.
            Assert.True(Access.CZEmal_Tel());
            Access.AddEmal_Tel("", "13900000000", "http://c.example");
            Assert.Equal(new[] { "1" }, Boxes.Sql("select ET_ID from Emial_Tel"));
        }

        [Fact]
        public void DataJobsOnAMissingDatabaseReportTheirError()
        {
            // Both classes keep their own static connection string, so both are pointed at the
            // missing file.
            Access.Connstr = Conn.Connstr = "Provider=microsoft.jet.oledb.4.0;Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing.mdb");
            // The readers and DelLog and AddLog fail quietly, returning null or false without
            // showing a box.
            Assert.Null(Access.GetWebUrl());
            Assert.False(Access.DelLog("", 2));
            Assert.False(CheckWebLog.AddLog("", "甲", "http://a.example", "OK", 0, ""));
            Assert.Null(CheckWebLog.GetLog("L_ID", 0));
            // Each of the other calls shows its own error box, in this call order, and returns 0
            // or false where it has a result.
            Assert.Equal(new[] { "错误", "Error number:015", "Error number:016", "Erreo Number:038", "Erreo Number:047", "数据错误", "错误" }, Boxes.Closing(() =>
            {
                Access.ADDWebUrl("甲", "http://a.example", 1, "");
                Assert.Equal(0, Access.UPWebUrl("甲", "http://a.example", 1, 1, ""));
                Assert.Equal(0, Access.DeleteWebUrl(1));
                Access.CzWebUrl();
                Assert.False(Access.DeleteJianKong_LOG());
                Assert.False(Access.AddEmal_Tel("", "", ""));
                Assert.False(Access.AddForEmail_Tel("y@mail.example"));
            }));
            // None of the failed calls creates the database file.
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing.mdb")));
        }
    }
}
