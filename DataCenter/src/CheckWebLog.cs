/*
 * Stores and reads website check records in the CheckWebLog table of the OLE DB database named by
 * Conn.Connstr. Each public method opens its own connection, runs one or two commands and closes
 * it, turning any exception into false or null instead of throwing. A check is written with
 * AddLog, IsWebErrSendEmail then judges the newest row against recent rows for the same URL,
 * EmailSendState writes a status back onto rows matched by URL and L_DistinguishStr, and GetLog
 * reads rows for display through the type filter built by GetShowtypeSql.
 */
namespace DataCenter {
    using System.Data;
    using System.Data.OleDb;

    public class CheckWebLog {
        /// <summary>
        /// Inserts one check record and returns true when the insert reports at least one affected
        /// row, false on zero rows or any exception.
        /// </summary>
        public static bool AddLog(string lemail, string webname, string weburl, string state, int types, string L_DistinguishStr) {
            OleDbConnection conn = null;
            try {
                string cmdText;
                conn = new OleDbConnection(DataCenter.Conn.Connstr);
                if (conn.State == ConnectionState.Closed) {
                    conn.Open();
                }
                cmdText = "insert into CheckWebLog(L_Email,L_WebName,L_WebURL,L_State,L_Type,L_DistinguishStr) values(@L_Email,@L_WebName,@L_WebURL,@L_State,@L_Type,@L_DistinguishStr)";
                OleDbCommand myWrite = new OleDbCommand(cmdText, conn);
                // OleDb binds parameters by position, not by name, so the Add order must match the
                // placeholder order in cmdText.
                myWrite.Parameters.Add("@L_Email", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_WebName", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_WebURL", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_State", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_Type", OleDbType.BigInt);
                myWrite.Parameters.Add("@L_DistinguishStr",OleDbType.VarChar);


                myWrite.Parameters[0].Value = lemail;
                myWrite.Parameters[1].Value = webname;
                myWrite.Parameters[2].Value = weburl;
                myWrite.Parameters[3].Value = state;
                myWrite.Parameters[4].Value = types;
                myWrite.Parameters[5].Value = L_DistinguishStr;
                int count = myWrite.ExecuteNonQuery();
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                    conn.Dispose();
                    myWrite.Dispose();
                }
                if (count > 0) {
                    return true;
                }
                return false;
            } catch {
                if (conn != null) conn.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Returns true only when no row other than the newest one (max L_ID) has this L_WebURL
        /// with L_Type above 0 inside the last scanint+1 minutes. A null max result, any matching
        /// row or an exception gives false.
        /// </summary>
        public static bool IsWebErrSendEmail(string L_WebURL,int scanint) {
            OleDbConnection conn = null;
            try {
                string strcmd;

                conn = new OleDbConnection(DataCenter.Conn.Connstr);
                if (conn.State == ConnectionState.Closed) {
                    conn.Open();
                }
                strcmd = "select max(L_ID) from CheckWebLog";
                OleDbCommand myReadMax = new OleDbCommand(strcmd, conn);
                object L_ID = myReadMax.ExecuteScalar();
                if(L_ID == null) return false;

               // dateadd with 'n' subtracts minutes, so with scanint 5 the window covers rows
               // newer than now minus 6 minutes.
               strcmd = "select top 1 L_ID  from CheckWebLog where L_WebURL=@L_WebURL and L_Type>0 and L_DateTime>dateadd('n',-"+(scanint+1)+",now()) and L_ID<>@L_ID";
               OleDbCommand myRead = new OleDbCommand(strcmd, conn);
               myRead.Parameters.Add("@L_WebURL", OleDbType.VarChar);
               myRead.Parameters.Add("@L_ID", OleDbType.Integer);

               myRead.Parameters[0].Value = L_WebURL;
                myRead.Parameters[1].Value = L_ID;

                object i = myRead.ExecuteScalar();
                if (conn.State == ConnectionState.Open) {
                    myReadMax.Dispose();
                    conn.Close();
                    conn.Dispose();             
                    myRead.Dispose();
                   
                }
                // Any other matching row inside the window makes the answer false.
                if (i != null) {
                    return false;
                }
                return true;
            } catch {
                if (conn != null) conn.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Returns rows whose L_Type is in the set chosen by showtype, sorted descending on the
        /// orderby column; any exception gives null.
        /// </summary>
        public static DataTable GetLog(string orderby,int showtype) {
            OleDbConnection conn = null;
            try {
               string strcmd; 
                conn = new OleDbConnection(DataCenter.Conn.Connstr);
                if (conn.State == ConnectionState.Closed) {
                    conn.Open();
                }
                // orderby is spliced into the SQL text, so any character other than a letter,
                // digit or underscore replaces the whole value with L_ID; for example "L_Type
                // desc" contains a space and becomes "L_ID".
                foreach (char ch in orderby ?? "") {
                    if (!char.IsLetterOrDigit(ch) && ch != '_') {
                        orderby = "L_ID";
                        break;
                    }
                }
                strcmd = string.Format("select L_ID,L_Type,L_DateTime,L_Email,L_WebName,L_WebURL,L_State,L_Sendif from CheckWebLog where L_Type in ({0}) order by " + orderby + " desc", GetShowtypeSql(showtype));
                OleDbDataAdapter ada = new OleDbDataAdapter(strcmd, conn);
                DataSet dsI = new DataSet();
                ada.Fill(dsI);
              

                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                    conn.Dispose();
                    dsI.Dispose();
                    ada.Dispose();
                }
                return dsI.Tables[0];
            } catch {
                if (conn != null) conn.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Sets L_Sendif to emailstate on every row matching both web and L_DistinguishStr, sending
        /// null arguments as empty strings; returns true when at least one row changed.
        /// </summary>
        public static bool EmailSendState(string web,string L_DistinguishStr,string emailstate) {
            OleDbConnection conn = null;
            try {
                string strcmd;
                conn = new OleDbConnection(DataCenter.Conn.Connstr);
                if (conn.State == ConnectionState.Closed) {
                    conn.Open();
                }
                strcmd = "Update  CheckWebLog Set L_Sendif=@L_Sendif where L_WebURL=@L_WebURL and L_DistinguishStr=@L_DistinguishStr";
                OleDbCommand myWrite = new OleDbCommand(strcmd, conn);
                myWrite.Parameters.Add("@L_Sendif", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_WebURL", OleDbType.VarChar);
                myWrite.Parameters.Add("@L_DistinguishStr", OleDbType.VarChar);
                myWrite.Parameters[0].Value = emailstate ?? "";
                myWrite.Parameters[1].Value = web ?? "";
                myWrite.Parameters[2].Value = L_DistinguishStr ?? "";
                int i = myWrite.ExecuteNonQuery();
                if (conn.State == ConnectionState.Open) {
                    myWrite.Dispose();
                    conn.Close();
                    conn.Dispose();
                  
                }
                if (i > 0) {
                    return true;
                }
                return false;
            } catch {
                if (conn != null) conn.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Maps showtype to the L_Type list for GetLog's in clause: 0 gives 0,1,2, 1 gives 1,2 and
        /// 2 gives 0. Any other value leaves the list empty, so the query fails and GetLog returns
        /// null.
        /// </summary>
        private static string GetShowtypeSql(int showtype) {
            string reval = "";
            switch (showtype) {
                    case 0:
                    reval = "0,1,2";
                    break;
                    case 1:
                    reval = "1,2";
                    break;
                    case 2:
                    reval = "0";
                    break;
            }
            return reval;
        } 
    }
}
