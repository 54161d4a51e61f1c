/*
 * Fetches license data from a remote service and keeps it in static properties for the rest of the
 * program. lodingData first reads the server's current time. It then requests the license record
 * for this install's guid, tool setting and MAC address, and pulls each value out of the reply
 * with a key=value; pattern. Finally it recomputes the expected authorization ID and sets
 * appdata.LicenseState by comparing that ID with appdata.SQID.
 */
using System;
using System.Management;
using System.Net.Sockets;
using MivoRio;

namespace WebMonitor.AppClass
{
    /// <summary>
    /// 服务授权信息
    /// </summary>
    public class serverinfo
    {
        private static bool state;

        private static DateTime endtime;

        private static int longtime;

        private static DateTime cretime;

        private static DateTime timenow;

        /// <summary>
        /// Starts at 0 and keeps that value until lodingData parses a reply.
        /// </summary>
        private static int subdiskstate = 0;

        #region 属性
        /// <summary>
        /// 状态
        /// </summary>
        public static bool State
        {
            get { return state; }
            set { state = value; }
        }
        /// <summary>
        /// 到期时间
        /// </summary>
        public static DateTime Endtime
        {
            get { return endtime; }
            set { endtime = value; }
        }
        /// <summary>
        /// 到期天数
        /// </summary>
        public static int Longtime
        {
            get { return longtime; }
            set { longtime = value; }
        }
        /// <summary>
        /// 子软件许可状态
        /// </summary>
        public static int SubDiskstate
        {
            get { return subdiskstate; }
            set { subdiskstate = value; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public static DateTime CreTime
        {
            get { return cretime; }
            set { cretime = value; }
        }
        /// <summary>
        /// 当前时间
        /// </summary>
        public static DateTime Timenow
        {
            get { return timenow; }
            set { timenow = value; }
        }
        #endregion

        #region 相关方法
        /// <summary>
        /// 从服务器下载数据
        /// </summary>
        public static bool lodingData()
        {
            try
            {
                string timenowapi = "http://data.licensing.example/appinterface/DateTimes.ashx";

                // Server time is stored apart from the local clock; if the reply is not a parsable
                // date, control jumps to the catch and nothing else is fetched.
                timenow = DateTime.Parse(WebNet.GetWebRequest(timenowapi));

                string api = String.Format("http://data.licensing.example/appinterface/licenseAppinfo.ashx?guid={0}&tool={1}&mac={2}", DataCenter.Settings.Default.guid, DataCenter.Settings.Default.Tools,WebMonitor.Method.DiskGet.GetMacByNetworkInterface());
                string html = WebNet.GetWebRequest(api);
                // Each pattern captures the shortest text between key= and the next semicolon, so
                // the reply state=True;longtime=30; gives state true and longtime 30. A missing
                // key yields an empty group, and parsing that empty value throws.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("state=(?<state>(.*?));");
                state = bool.Parse(regex.Match(html).Groups["state"].Value);
                System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex("subdiskstate=(?<subdiskstate>(.*?));");
                subdiskstate = int.Parse(regex2.Match(html).Groups["subdiskstate"].Value);
                System.Text.RegularExpressions.Regex regex3 = new System.Text.RegularExpressions.Regex("longtime=(?<longtime>(.*?));");
                longtime = int.Parse(regex3.Match(html).Groups["longtime"].Value);
                System.Text.RegularExpressions.Regex regex4 = new System.Text.RegularExpressions.Regex("endtime=(?<endtime>(.*?));");
                endtime = DateTime.Parse(regex4.Match(html).Groups["endtime"].Value);
                System.Text.RegularExpressions.Regex regex5 = new System.Text.RegularExpressions.Regex("cretime=(?<cretime>(.*?));");
                cretime = DateTime.Parse(regex5.Match(html).Groups["cretime"].Value);

                // The hash input joins the guid, fixed text and the MAC address, so a change to
                // either the guid or the MAC makes LicenseState false.
                string sqid = WebMonitor.Method.CharacterHandle.GetMD5(DataCenter.Settings.Default.guid + "-licensing.example" + WebMonitor.Method.DiskGet.GetMacByNetworkInterface());

                if (appdata.SQID == sqid)
                {
                    appdata.LicenseState = true;
                }
                else
                {
                    appdata.LicenseState = false;
                }
                // True means only that the data was fetched and parsed, not that the license is
                // valid; callers must also check State and appdata.LicenseState.
                return true;
            }
            catch
            {
                // Any network or parse failure returns false. Fields assigned before the failure
                // keep their new values, while later fields keep their old ones.
                return false;
            }
        }
        #endregion
        #region 构造函数
        #endregion
    }
}
