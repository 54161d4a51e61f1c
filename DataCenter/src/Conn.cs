/*
 * Joins the provider prefix and data path settings into one connection string.
 */
namespace DataCenter {
    public class Conn {
        public static string Connstr = DataCenter.Settings.Default.sqldatalinkstr + DataCenter.Settings.Default.sqldatapath;
    }
}
