/*
 * Shows a borderless splash form while a background check decides whether the application may
 * start. On load it makes sure a per-install identifier file exists under the user's application
 * data folder, copies that identifier into the saved settings, and puts the optional sqid file
 * contents into the shared `AppClass.appdata`. It then starts a 500 ms timer and runs `ldnetdata`
 * asynchronously. `ldnetdata` and `EditionCheck` report back only through
 * `AppClass.appdata.IsLodingState` and `lderror`. The timer polls these two flags and closes the
 * form once either becomes true.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using WebMonitor.Method;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using MzToolClass;
using System.Security;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DataCenter;

namespace WebMonitor
{
    public partial class Loding : Form
    {
        public Loding()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set by the background check when loading fails, when the service check fails, or when an
        /// update is started; `timer1_Tick` closes the form on it even when `IsLodingState` stays
        /// false.
        /// </summary>
        private bool lderror = false;
        private void Loding_Load(object sender, EventArgs e)
        {
            string dal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) ;
            Guid guid = Guid.NewGuid();
            string macs = "";
            try
            {
                // A missing folder or file throws here; the empty catch leaves `macs` empty, so a
                // new identifier is written below.
                macs = File.ReadAllText(dal + "\\" + Settings.Default.Tools + "\\guid.dat");
            }
            catch {}
            // Whitespace-only content counts as missing too, so the file is overwritten with the
            // fresh Guid. `CreateDirectory` does nothing when the folder already exists.
            if(string.IsNullOrWhiteSpace(macs))
            {
                Directory.CreateDirectory(dal + "\\" + Settings.Default.Tools);
                File.WriteAllText(dal + "\\" + Settings.Default.Tools + "\\guid.dat", guid.ToString());
            }
            // The file is read back, so the setting holds whatever is on disk: either the old
            // identifier or the one just written.
            Settings.Default.guid = File.ReadAllText(dal + "\\" + Settings.Default.Tools + "\\guid.dat");
            Settings.Default.Save();

            string SQid = "";
            try
            {
                // `sqid.dat` is optional; without it `SQID` is the empty string.
                SQid = File.ReadAllText(dal + "\\" + Settings.Default.Tools + "\\sqid.dat");
            }
            catch { }
            AppClass.appdata.SQID = SQid;


            timer1.Interval = 500;
            timer1.Start();

            LdNetData LdND = new LdNetData(ldnetdata);
            // `BeginInvoke` runs `ldnetdata` on a thread-pool thread so the form keeps painting.
            // No callback is given, so the result arrives only through the shared flags.
            LdND.BeginInvoke(null, null);
        }
        delegate void LdNetData();
        private void ldnetdata()
        {
            try
            {
                // Loading counts as successful only when `AppClass.serverinfo.lodingData()`
                // returns true and the server reply, lower-cased, is exactly "true". Any exception
                // is shown to the user and sets `lderror`.
                AppClass.appdata.Edition = Application.ProductVersion.ToString();
                string p = "http://data.toolvendor.example/appinterface/RunlicenseApp.ashx?tool={0}&guid={1}&mac={2}&lastappedition={3}";
                string url = string.Format(p, Settings.Default.Tools, Settings.Default.guid, DiskGet.GetMacByNetworkInterface(), AppClass.appdata.Edition);
                String webdata = MzToolClass.WebNet.getHtml(url, "utf-8");
                if (AppClass.serverinfo.lodingData() && webdata.ToLower() == "true")
                {
                    AppClass.appdata.IsLodingState = true;
                }
                else
                {
                    AppClass.appdata.IsLodingState = false;
                    MessShow.Error("加载数据失败！");
                    lderror = true;
                }
                // This runs after either branch, so `EditionCheck` may set `IsLodingState` again.
                EditionCheck();
            }
            catch(Exception ex)
            {
                AppClass.appdata.IsLodingState = false;
                MessShow.Error(ex.Message.ToString());
                lderror = true;
            }
        }
        private void EditionCheck()
        {
            if (!MzToolClass.Data_fenvetec_net.CheckService())
            {
                AppClass.appdata.IsLodingState = false;
                lderror = true;
            }
            else
            {
                DateTime DontUpTime = Settings.Default.DontUpTime;
                FileVersionInfo thisFileVersion = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);

                string p = "http://data.toolvendor.example/appinterface/Edition.ashx?tool={0}&thisedition={1}";
                string url = string.Format(p, Settings.Default.Tools, thisFileVersion.FileVersion);
                string DataString = MzToolClass.WebNet.getHtml(url, "utf-8");
                if (DataString.Contains("<" + thisFileVersion.FileVersion + ">"))
                {
                    AppClass.appdata.IsLodingState = false;
                    // The prompt is skipped for `UpDay` days after the user last declined,
                    // measured on network time. For example, declining on day 10 with `UpDay` 7
                    // stores midnight of day 10, and the prompt returns on day 17.
                    if (DontUpTime.AddDays(Settings.Default.UpDay) > MzToolClass.NetDateTime.Now)
                    {
                        AppClass.appdata.IsLodingState = true;
                    }
                    else if (MessageBox.Show("网站有最新版本,是否更新您的软件", "温馨提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        // This takes the text between "Edition:" and the next ";" and turns dots
                        // into underscores. For example, "Edition:2.1.0;" gives "2_1_0". With no
                        // match the result is empty.
                        string upedition = Regex.Match(DataString, "Edition:(?<edition>(.*?));").Groups["edition"].Value.Replace(".", "_");

                        string upfileurl = Application.StartupPath + "\\UpdateTool.exe";

                        // Here {0} is the new edition, {1} the current file version and {2} the
                        // tool name. Setting `lderror` afterwards closes the splash while
                        // `IsLodingState` stays false.
                        string swpar = string.Format("-t'{2}' -y -c'{1}' -u'http://tool.toolvendor.example/download/{2}/{2}{0}.zip'", upedition, thisFileVersion.FileVersion, Settings.Default.Tools);
                        Process.Start(upfileurl, swpar);
                        lderror = true;
                    }
                    else
                    {
                        // This stores only the date part, which restarts the `UpDay` waiting
                        // period checked above.
                        Settings.Default.DontUpTime = MzToolClass.NetDateTime.Now.Date;
                        Settings.Default.Save();
                        AppClass.appdata.IsLodingState = true;
                    }
                }
                else if (DataString.Contains("[" + thisFileVersion.FileVersion + "]"))
                {
                    AppClass.appdata.IsLodingState = false;
                    MessageBox.Show("软件需要更新后才能继续使用", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Process.Start("http://tool.toolvendor.example/AppUpdate.aspx?tool=" + Settings.Default.Tools);
                    lderror = true;
                }
            }
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            // There is no timeout, so the splash stays open until the background check sets one of
            // the flags.
            if (AppClass.appdata.IsLodingState || lderror)
            {
                this.Dispose();
                this.Close();
            }
        }
    }
}
