/*
 * Scans the network interfaces in the order the system lists them and returns the first physical
 * address that is neither empty nor all zeros, in the form PhysicalAddress.ToString gives, or an
 * empty string when none qualifies.
 */
using System.Net.NetworkInformation;

namespace WebMonitor.Method
{
    /// <summary>
    /// 本机硬件标识
    /// </summary>
    class DiskGet
    {
        /// <summary>
        /// 取本机第一块有物理地址的网卡的MAC地址，没有时返回空串
        /// </summary>
        public static string GetMacByNetworkInterface()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = ni.GetPhysicalAddress().ToString();
                if (mac != "" && mac.Trim('0') != "")
                {
                    return mac;
                }
            }
            return "";
        }
    }
}
