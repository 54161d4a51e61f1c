/*
 * Reads and writes the monitor's Access database through OleDb, and provides helper routines used
 * around it. The Access class runs each query on a new connection built from its static Connstr.
 * It works on site rows in WebUrl, alert contacts in Emial_Tel, and the CheckWebLog, Systems_LOG
 * and JianKong_LOG tables, and several of its methods restart a table's counter column with ALTER
 * TABLE. ChangYong probes a URL with an HTTP HEAD request, sends mail over SMTP, pulls key=value
 * settings out of the raw Config.ini text with Getstr, fills alert templates and inspects running
 * processes. Most failures are caught and turned into a null, false, 0 or empty return, often
 * after a message box.
 */
using System;
using System.Linq;
using System.Text;
using DataCenter;
using System.Windows.Forms;
using System.Data.OleDb;
using MzToolClass;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;
using System.Net;


namespace WebMonitor.Method
{
    /// <summary>
    /// Data access for the Access database through OleDb. Each method opens its own connection from
    /// Connstr. Most methods catch every exception and report failure through a return value or a
    /// message box instead of throwing.
    /// </summary>
    class Access
    {
      /// <summary>
      /// Built once, when the class is first used, from the two settings joined with no separator.
      /// Changing the settings afterwards does not change Connstr for the rest of the run.
      /// </summary>
      public static String Connstr=Settings.Default.sqldatalinkstr+Settings.Default.sqldatapath;

    /// <summary>
    /// 获取网站列表
    /// </summary>
    /// <returns></returns>
      public static System.Data.DataTable GetWebUrl()
      {
          // Declared before the try so the catch block can dispose a connection that was created
          // but then failed to open or query. It stays null if the constructor itself throws, for
          // example on a malformed Connstr.
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              // A newly constructed connection starts Closed, so this test passes and Open runs. A
              // missing database file makes Open throw, and the catch then returns null.
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // Only rows whose wstat is 1 are returned, so AddForEmail_Tel, which loops over this
              // table, reaches only those sites.
              string strsql = @"select  * from WebUrl where wstat=1";
              System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strsql,
                  oleDbConnection);
              System.Data.DataSet ds = new System.Data.DataSet();
              // Fill leaves an already open connection open, which is why the explicit Close below
              // is needed. The result goes into ds.Tables[0] even when no row matches, giving a
              // table with columns but zero rows.
              oleDbDataAdapter.Fill(ds);
              // The DataTable stays usable after the DataSet and adapter are disposed, because
              // Fill has already loaded every row into memory.
              System.Data.DataTable dataTable = ds.Tables[0];
              // After a successful Fill the connection is still Open, so this block runs and
              // releases the connection, DataSet and adapter before the table is handed back.
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); ds.Dispose(); oleDbDataAdapter.Dispose();
              }
              return dataTable;
          }
          catch
          {
              // Any failure, from opening the file to a missing table, returns null. An empty
              // WebUrl instead gives a DataTable with zero rows, so callers need to test for null
              // as well as check Rows.Count.
              if (oleDbConnection != null) oleDbConnection.Dispose();
              return null;

          }
      }
      /// <summary>
      /// 获取网站列表R
      /// </summary>
      /// <returns></returns>
      public static System.Data.DataView GetWebUrlView(string orderby)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              // Follows the same open, fill and close sequence as GetWebUrl. Only the query and
              // the returned wrapper differ.
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // orderby is placed into the statement as raw text, so it has to be a column name of
              // WebUrl. The sort is always descending: passing "wID" puts the highest wID first.
              // Unlike GetWebUrl, rows of every wstat are included.
              string strsql = @"select  * from WebUrl  order by " + orderby + " desc";
              System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strsql,
                  oleDbConnection);
              System.Data.DataSet ds = new System.Data.DataSet();
              oleDbDataAdapter.Fill(ds);
              // The returned view wraps the filled table, so callers can set Sort or RowFilter on
              // it without running another query.
              System.Data.DataView dataView = ds.Tables[0].DefaultView;
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); ds.Dispose(); oleDbDataAdapter.Dispose();
              }
              return dataView;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // Returns null on any failure, including an orderby that names no column of WebUrl,
              // because the statement then fails during Fill.
              return null;
          }
      }
      /// <summary>
      /// 添加网站
      /// </summary>
      /// <param name="wName">网站名称</param>
      /// <param name="wValues">网站域名</param>
      /// <param name="wstat">状态<正常1，不正常0></param>
      public static void ADDWebUrl(string wName,string wValues,int wstat,string wEmail)
          {
            System.Data.OleDb.OleDbConnection oleDbConnection = null;
            try
              {
                  oleDbConnection = new OleDbConnection(Connstr);
                  if (oleDbConnection.State != System.Data.ConnectionState.Open)
                  {
                      oleDbConnection.Open();
                  }
                  // OleDb binds parameters by position, not by name. The four Parameters.Add calls
                  // must stay in the same order as the placeholders in this statement.
                  string strsql = @"insert into  WebUrl(wName,wValues,wstat,wEmail) values(@wName,@wValues,@wstat,@wEmail)";
                  System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
                  oleDbCommand.Parameters.Add("@wName", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters.Add("@wValues", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters.Add("@wstat", System.Data.OleDb.OleDbType.Integer);
                  oleDbCommand.Parameters.Add("@wEmail", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters[0].Value = wName;
                  oleDbCommand.Parameters[1].Value = wValues;
                  oleDbCommand.Parameters[2].Value = wstat;
                  oleDbCommand.Parameters[3].Value = wEmail;
                  // This method does not check for an existing row with the same wValues before
                  // inserting. Whether a duplicate is accepted depends only on the table's own
                  // constraints.
                  oleDbCommand.ExecuteNonQuery();
                  oleDbConnection.Close(); oleDbConnection.Dispose();
                  // The success box is shown only after ExecuteNonQuery returns, so it appears
                  // only once the insert has run without an exception.
                  MessShow.Asterisk("添加网站成功！");
              }
              catch (Exception ex)
              {
                  // Failure is reported only to the user, through the exception's own message. The
                  // method returns void, so callers cannot tell whether the row was added.
                  if (oleDbConnection != null) oleDbConnection.Dispose();
                  MessShow.Error(ex.Message);
              }
          }


          /// <summary>
          /// 修改网站
          /// </summary>
          /// <param name="wID">网站id</param>
          /// <returns>成功返回状态1</returns>
      public static int UPWebUrl(string wName, string wValues, int wID, int wstat, string wEmail)
          {
            
              System.Data.OleDb.OleDbConnection oleDbConnection = null;
              try
              {
                  oleDbConnection = new OleDbConnection(Connstr);
                  if (oleDbConnection.State != System.Data.ConnectionState.Open)
                  {
                      oleDbConnection.Open();
                  }
                  // Values bind by position in the order of the Add calls below: name, value,
                  // state, e-mail, then ID. Reordering either the SQL or the Add calls would write
                  // values into the wrong columns.
                  string strsql = @"update WebUrl set wName=@wName,wValues=@wValues,wstat=@wstat,wEmail=@wEmail where wID=@wID";
                  System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
                  oleDbCommand.Parameters.Add("@wName", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters.Add("@wValues", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters.Add("@wstat", System.Data.OleDb.OleDbType.UnsignedInt);
                  oleDbCommand.Parameters.Add("@wEmail", System.Data.OleDb.OleDbType.VarChar);
                  oleDbCommand.Parameters.Add("@wID", System.Data.OleDb.OleDbType.UnsignedInt);
                  oleDbCommand.Parameters[0].Value = wName;
                  oleDbCommand.Parameters[1].Value = wValues;
                  oleDbCommand.Parameters[2].Value = wstat;
                  oleDbCommand.Parameters[3].Value = wEmail;
                  oleDbCommand.Parameters[4].Value = wID;
                  // The affected-row count from ExecuteNonQuery is discarded. A wID that matches
                  // no row still reaches return 1.
                  oleDbCommand.ExecuteNonQuery();
                  oleDbConnection.Close(); oleDbConnection.Dispose();
                  return 1;
              }
              catch
              {
                  if (oleDbConnection != null) oleDbConnection.Dispose();
                  MessageBox.Show("修改网站列表时出错!", "Error number:015", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  // On any failure the user sees a fixed error box rather than the exception text,
                  // and the caller gets 0.
                  return 0;
              }
          }

      /// <summary>
      /// Deletes one site by wID. Returns 1 even when no row has that ID, and shows its own success
      /// or error box.
      /// </summary>
      public static int DeleteWebUrl(int id)
      {

          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // id is an int, so the text is built from digits only. For example, 7 gives "delete
              // from  WebUrl where wID=7".
              string strsql = @"delete from  WebUrl where wID=" + id;
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              // The confirmation box is modal, so the method returns 1 only after the user closes
              // it.
              MessageBox.Show("删除成功!", "温馨提示：", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return 1;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // Returns 0 after the error box. Matching contact rows in Emial_Tel are not touched
              // by this method either way.
              MessageBox.Show("删除时出错!", "Error number:016", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return 0;
          }
      }

      /// <summary>
      /// 重置表属性
      /// </summary>
      /// <returns></returns>
      public static bool CzLog()
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // Redefines L_ID as a counter with seed 1 and step 1, so generated IDs count from 1
              // again. No rows are deleted here; DelLog is what clears CheckWebLog.
              string strsql = @"alter table [CheckWebLog] alter column L_ID counter(1,1)";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.ExecuteNonQuery();
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose();
              }
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // Returns false without showing any message, unlike many methods here, so the caller
              // decides whether to tell the user.
              return false;
          }
      }
      /// <summary>
      /// 重置网站
      /// </summary>
      public static void CzWebUrl(int MessShowOK = 1)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // strdelete removes every row of WebUrl. Nothing here touches Emial_Tel, so contact
              // rows linked to the old site values remain.
              string strsql = @"alter table [WebUrl] alter column wID counter(1,1)", strdelete = @"delete from  WebUrl";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection),
                  oleDbCommanddelete = new OleDbCommand(strdelete, oleDbConnection);
              // The counter reset runs before the delete. If the ALTER fails, the catch block runs
              // and no rows are removed.
              oleDbCommand.ExecuteNonQuery();
              oleDbCommanddelete.ExecuteNonQuery();
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); oleDbCommand.Dispose(); oleDbCommanddelete.Dispose();
              }
              // Any MessShowOK value other than 1 suppresses the success box. Pass 0 when this
              // runs as part of a larger operation that reports on its own.
              if (MessShowOK == 1)
              {
                  ChangYong.MessaShowA("重置网站列表成功", "宇宙盾提示您！");
              }
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // The error box is shown whatever MessShowOK is; only the success message is
              // optional.
              ChangYong.MessaShowA("重置网站列表出错：错误跟踪TABLE=WebUrl", "Erreo Number:038", 2);
          }
      }
      /// <summary>
      /// 根据标志删除相应的日志
      /// </summary>
      /// <param name="ID">标志ID</param>
      /// <param name="Type">类型</param>
      /// <returns></returns>
      public static bool DelLog(string ID, int Type = 1)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              string strsql;
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // With Type 1, ID is pasted into the IN list as given, so it must be a
              // comma-separated list of numbers. For example, "3,5,8" gives "where L_id in
              // (3,5,8)".
              if (Type == 1)
              {
                  strsql = @"delete  from CheckWebLog where L_id in (" + ID + ")";
              }
              else
              {
                  // Any Type other than 1 ignores ID and empties CheckWebLog. It does not restart
                  // the L_ID counter, which CzLog does separately.
                  strsql = @"delete  from CheckWebLog";
              }
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.ExecuteNonQuery();
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose();
              }
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // Failure returns false with no message, so a caller cannot tell a bad ID list from
              // a database error.
              return false;
          }
      }

      /// <summary>
      /// 获取服务器绝对路径
      /// </summary>
      /// <returns>服务器路径+”/”</returns>
      public static string Servermaph()
      {
          // A forward slash is appended to the startup folder. Windows file APIs accept mixed
          // separators, so a relative file name can be added to the end directly, as RedConnstr
          // does with Mdbsource.
          return Application.StartupPath + "/";
      }

      /// <summary>
      /// 获取一些提示消息
      /// </summary>
      /// <param name="datecx">查询日期</param>
      /// <param name="type">为1时为某一天，其他为所有</param>
      /// <returns>DataView对象</returns>
      public static System.Data.DataView GetSystems_LOG(DateTime datecx, int type=1)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              string strsql="";
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // type 1 limits the rows to one calendar day. Any other value returns the whole
              // Systems_LOG table, still sorted newest first.
              if (type == 1)
              {
                  // Matches on the date text produced by ToShortDateString, which follows the
                  // current culture's format. Stored values written in a different format will not
                  // match.
                  strsql = @"select X_DateTime,X_Name,X_MiaoShu from Systems_LOG where X_DateTime like '%" + datecx.Date.ToShortDateString() + "%' order by X_DateTime desc";
              }
              else
              {
                  strsql = @"select X_DateTime,X_Name,X_MiaoShu from Systems_LOG order by X_DateTime desc";
              }
              System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strsql,oleDbConnection);
              System.Data.DataSet ds = new System.Data.DataSet();
              oleDbDataAdapter.Fill(ds);
             
              // The view exposes only the three selected columns, in the order the SELECT lists
              // them.
              System.Data.DataView dataView =ds.Tables[0].DefaultView;
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); ds.Dispose(); oleDbDataAdapter.Dispose();
              }
              return dataView;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // Returns null on failure. An empty log gives an empty view instead, so callers must
              // handle both cases.
              return null;

          }
      }

      /// <summary>
      /// Returns all JianKong_LOG rows, newest first, or null on failure.
      /// </summary>
      public static System.Data.DataView GetJianKong_LOG()
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              string strsql = "";
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
                 // Only the four listed columns are read. Other columns of JianKong_LOG, such as
                 // the J_ID counter restarted by DeleteJianKong_LOG, are not in the view.
                 strsql = @"select J_DateTime,J_Name,J_Link,J_Return from JianKong_LOG order by J_DateTime desc";
            
              System.Data.OleDb.OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(strsql, oleDbConnection);
              System.Data.DataSet ds = new System.Data.DataSet();
              oleDbDataAdapter.Fill(ds);

              System.Data.DataView dataView = ds.Tables[0].DefaultView;
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); ds.Dispose(); oleDbDataAdapter.Dispose();
              }
              return dataView;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              return null;

          }
      }
      /// <summary>
      /// 清除监控表
      /// </summary>
      /// <returns></returns>
      public static bool DeleteJianKong_LOG()
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              string strsql = @"delete from  JianKong_LOG";
              string tableczSql = "alter table [JianKong_LOG] alter column J_ID counter(1,1)";
              System.Data.OleDb.OleDbCommand  oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              System.Data.OleDb.OleDbCommand tableczoleDbCommand = new OleDbCommand(tableczSql, oleDbConnection);
              // The delete runs before the counter reset, which is the reverse of CzWebUrl. If the
              // ALTER then fails, the rows are already gone, yet the method shows the error box
              // and returns false.
              oleDbCommand.ExecuteNonQuery();
              tableczoleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              // The success box appears before the return, so callers get true only after the user
              // has closed it.
              MessageBox.Show("清除成功!", "温馨提示：", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              MessageBox.Show("清除时产生了一个错误!", "Erreo Number:047", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
          }
      }

      #region 邮箱和短信工作
      /// <summary>
      /// Adds one alert contact for one site. Pass "" for whichever of e-mail or phone is not used,
      /// as AddForEmail_Tel does.
      /// </summary>
      public static bool AddEmal_Tel(string ET_Email, string ET_Tel, string ET_Web)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // The three placeholders bind by position to ET_Email, ET_Tel and ET_Web, in the
              // order of the Add calls that follow.
              string strsql = @"insert into  Emial_Tel(ET_Email,ET_Tel,ET_Web) values(@ET_Email,@ET_Tel,@ET_Web)";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.Parameters.Add("@ET_Email", System.Data.OleDb.OleDbType.VarChar);
              oleDbCommand.Parameters.Add("@ET_Tel", System.Data.OleDb.OleDbType.VarChar);
              oleDbCommand.Parameters.Add("@ET_Web", System.Data.OleDb.OleDbType.VarChar);
              oleDbCommand.Parameters[0].Value = ET_Email;
              oleDbCommand.Parameters[1].Value = ET_Tel;
              oleDbCommand.Parameters[2].Value = ET_Web;
              // One row is written per call, with no check for an existing identical row. Running
              // AddForEmail_Tel twice with the same address therefore adds each pair twice, unless
              // a table constraint rejects it.
              oleDbCommand.ExecuteNonQuery();
              if (oleDbConnection.State != System.Data.ConnectionState.Closed)
              {
                  oleDbConnection.Close(); oleDbConnection.Dispose(); oleDbCommand.Dispose();
              }
              return true;
          }
          catch {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              // The box names this method in its text. The caller still gets false, but
              // AddForEmail_Tel ignores that result.
              MessageBox.Show("添加数据时出错Code:<AddEmal_Tel>", "数据错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
          }
      }

      /// <summary>
      /// Removes every row whose e-mail or phone equals ET, so one value can match either column. A
      /// null ET is sent as "".
      /// </summary>
      public static bool DelEmal_Tel(string ET)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              string strsql = @"delete from  Emial_Tel where ET_Email=@ET_Email or ET_Tel=@ET_Tel";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              // Both placeholders receive the same value, bound by position in the order of the OR
              // clause.
              oleDbCommand.Parameters.Add("@ET_Email", System.Data.OleDb.OleDbType.VarChar).Value = ET ?? "";
              oleDbCommand.Parameters.Add("@ET_Tel", System.Data.OleDb.OleDbType.VarChar).Value = ET ?? "";
              // An ET of "" (or null) matches every row whose e-mail or phone is empty. That
              // includes each row added through AddForEmail_Tel, which leaves one of the two
              // columns empty.
              oleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              MessageBox.Show("删除时出错Code:<DelEmal_Tel>", "数据错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
          }
      }
      /// <summary>
      /// 根据网站规则，将某网站所有的规则删除
      /// </summary>
      /// <param name="Web">要删除的网站</param>
      /// <param name="type">指定网页时有效,true=指定网页删除，false=全表删除</param>
      /// <returns></returns>
      public static bool DelEmal_TelA(string Web, bool type = true)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              string strsql;
              // type decides both the statement and, below, whether a parameter is added. The two
              // checks must stay in step, because the full-table delete has no placeholder to
              // bind.
              if (type)
                  {
                       strsql  = @"delete from  Emial_Tel where ET_Web=@ET_Web";
                  }
              else
              {
                  strsql = @"delete from  Emial_Tel";
              }
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              if (type)
              {
                  // Web is compared with ET_Web, which AddForEmail_Tel fills from WebUrl.wValues.
                  // A null Web becomes "" and then matches only rows with an empty ET_Web.
                  oleDbCommand.Parameters.Add("@ET_Web", System.Data.OleDb.OleDbType.VarChar).Value = Web ?? "";
              }
              oleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              MessageBox.Show("删除时出错Code:<DelEmal_Tel>", "数据错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return false;
          }
      }

      /// <summary>
      /// Moves all contacts from olWeb to newWeb. Call it when a site's address changes so its
      /// alert rows stay linked to it.
      /// </summary>
      public static bool UpdateEmal_Tel(string newWeb, string olWeb)
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // newWeb is bound first because its placeholder comes first in the statement.
              // Swapping the two Add calls would move rows from newWeb to olWeb instead.
              string strsql = @"update Emial_Tel set ET_Web=@newWeb where ET_Web=@olWeb";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.Parameters.Add("@newWeb", System.Data.OleDb.OleDbType.VarChar).Value = newWeb ?? "";
              oleDbCommand.Parameters.Add("@olWeb", System.Data.OleDb.OleDbType.VarChar).Value = olWeb ?? "";
              // If no row has olWeb, the update changes nothing and the method still returns true.
              oleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              MessShow.MSError("在修改Emal_Tel表时失败");
              return false;
          }
      }

      /// <summary>
      /// Resets the ET_ID counter only. Existing rows are not touched.
      /// </summary>
      public static bool CZEmal_Tel()
      {
          System.Data.OleDb.OleDbConnection oleDbConnection = null;
          try
          {
              oleDbConnection = new OleDbConnection(Connstr);
              if (oleDbConnection.State != System.Data.ConnectionState.Open)
              {
                  oleDbConnection.Open();
              }
              // Declares ET_ID as a counter with seed 1 and step 1. Like CzLog, the method returns
              // false without a message if the ALTER fails.
              string strsql = @"alter table [Emial_Tel] alter column ET_ID counter(1,1)";
              System.Data.OleDb.OleDbCommand oleDbCommand = new OleDbCommand(strsql, oleDbConnection);
              oleDbCommand.ExecuteNonQuery();
              oleDbConnection.Close(); oleDbConnection.Dispose();
              return true;
          }
          catch
          {
              if (oleDbConnection != null) oleDbConnection.Dispose();
              return false;
          }
      }

      /// <summary>
      /// Adds ET as a contact for every active site. Text containing "@" is stored as an e-mail;
      /// anything else is stored as a phone number. Each row is inserted separately, so a failure
      /// partway through leaves the earlier rows in place.
      /// </summary>
      public static bool AddForEmail_Tel(string ET)
      {
          try {
              // The whole choice rests on the "@" test. For example, "ops@host" is stored in
              // ET_Email and "12345" in ET_Tel. A null ET throws here and ends in the catch.
              if (ET.IndexOf("@") >= 0)
              {
                 // GetWebUrl is called again on every check and every row read, re-querying the
                 // table each time. If it returns null, the NullReferenceException is caught and
                 // the method returns false.
                 for(int i=0;i<GetWebUrl().Rows.Count;i++)
                 {
                     // AddEmal_Tel's false result is ignored, so the loop keeps going after a
                     // failed insert (which shows its own box), and this method can still return
                     // true.
                     AddEmal_Tel(ET, "", GetWebUrl().Rows[i]["wValues"].ToString());
                 }
              }
              else {
                  for (int i = 0; i < GetWebUrl().Rows.Count; i++)
                  {
                      AddEmal_Tel("",ET, GetWebUrl().Rows[i]["wValues"].ToString());
                  }
              
              }
              // true means the loop finished, not that every insert succeeded.
              return true;
          }
          catch
          {
              // Reached when ET is null or when GetWebUrl returns null. Rows already inserted by
              // earlier iterations are kept.
              MessShow.MSError("添加数据时出错了");
              return false;
          }
      }
      #endregion
    }

      /// <summary>
      /// Shared helpers for probing sites, sending mail, reading Config.ini, formatting alert text
      /// and checking processes.
      /// </summary>
      public static class ChangYong
      {
          /// <summary>
          /// Every Red* reader below reads this whole file again on each call.
          /// </summary>
          public static string Configmaph = Application.StartupPath + "/Config.ini"; //主配置文件

      

          /// <summary>
          /// 测试网站
          /// </summary>
          /// <param name="url">网站完整地址</param>
          /// <returns>返回状态码,若测试失败则返回错误信息</returns>
          public static string GetHead(string url)
          {
              try
              {
                  // WebRequest.Create picks the request type from the URL scheme. A malformed url
                  // throws UriFormatException, which is not a WebException, so it reaches the
                  // caller.
                  WebRequest request = WebRequest.Create(url);
                  // HEAD asks for headers only, so the check does not download the page body.
                  request.Method = "HEAD";
                  HttpWebResponse webresponse = (HttpWebResponse)request.GetResponse();
                  // The status is the HttpStatusCode enum name, such as "OK" for 200. Responses
                  // that GetResponse treats as errors, such as 404, arrive as a WebException
                  // instead.
                  string webstatus = webresponse.StatusCode.ToString();
                  // Closing the response frees the underlying connection for the next check.
                  webresponse.Close();
                  return webstatus;
              }
              catch (WebException ex)
              {
                  // The caller gets the exception message, for a 404 or a timeout for example, in
                  // place of a status name. Anything other than "OK" can therefore be a message
                  // rather than an enum name.
                  return ex.Message;
              }

          }

          /// <summary>
          /// 发送系统邮件
          /// </summary>
          /// <param name="names">发件人名称</param>
          /// <param name="title">邮件标题</param>
          /// <param name="conter">邮件内容</param>
          /// <param name="HtmlType">是否为HTML格式</param>
          /// <returns></returns>
          public static string SendSysGmail(string names, string title, string conter, bool HtmlType = false)
          {
              try
              {
                  // The recipient list is fixed here. The list read by RedSendEmiail from
                  // Config.ini is not used by this method.
                  string[] receivers = { "alert1@mail.example", "alert2@mail.example" };
                  MailMessage message = new MailMessage();

                  for (int i = 0; i < receivers.Length; i++)
                  {
                      message.To.Add(receivers[i]);
                  }

                  // names is the display name shown next to the fixed sender address, encoded as
                  // UTF-8 so that non-ASCII names keep their characters.
                  message.From = new MailAddress("monitor@mail.example", names, System.Text.Encoding.UTF8);
      
                  message.Subject = title;
                  message.SubjectEncoding = System.Text.Encoding.UTF8;
      
                  message.Body = conter;
                  message.BodyEncoding = System.Text.Encoding.UTF8;

                  message.IsBodyHtml = HtmlType;

                  // High priority only sets the message's priority header. It does not change how
                  // the message is sent.
                  message.Priority = MailPriority.High;
                  // Host, port, account and SSL are all set in code. The values RedServerEmail
                  // reads from Config.ini are not used here.
                  SmtpClient client = new SmtpClient();
                  client.Credentials = new NetworkCredential("monitor@mail.example", "YOUR_SMTP_PASSWORD");

                  // With EnableSsl set, SmtpClient connects in plain text on this port and then
                  // asks the server to switch to TLS with STARTTLS.
                  client.Port = 25;//or if your secured server   587	
                  client.Host = "smtp.163.com";
                  client.EnableSsl = true;

                  // SendAsync returns at once and the send finishes later. Because of that, a
                  // delivery failure cannot reach the catch block below.
                  client.SendAsync(message, message);
                  return "OK";
              }
              catch
              {
                  // Only errors raised while building the message or starting the send lead here,
                  // such as an address in an invalid format.
                  return "-1";
              }
          }

          /// <summary>
          /// 读取数据库路径
          /// </summary>
          /// <returns>Access连接字符串+本绝对路径+xdp数据库路径</returns>
          public static string RedConnstr()
          {
              try
              {
                  // Getstr catches its own errors and returns "", so this catch only sees a
                  // failure to read Config.ini, such as the file being absent.
                  string ReadALL = File.ReadAllText(Configmaph);
                  string AccessConnstr;                            //连接字符串头
                  AccessConnstr = Getstr(ReadALL, "AccessConnstr=", "\n");
                  // The result is the connection-string head, then the startup folder with "/",
                  // then Mdbsource. For example, with "AccessConnstr=X;Data Source=",
                  // "Mdbsource=data.mdb" and the program in C:\App, the result is "X;Data
                  // Source=C:\App/data.mdb". Access.Connstr is built from Settings, not from this
                  // method.
                  AccessConnstr += Access.Servermaph() + Getstr(ReadALL, "Mdbsource=", "\n"); //从主配置文件中读取
                  return AccessConnstr;
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失AccessConnstr变量", "Error number:003", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 根据进度更新参数读取数据库路径
          /// </summary>
          /// <param name="type">type=1返回连接字符串头，type=2返回access文件的绝对路径</param>
          /// <returns>返回值 参考参数type</returns>
          public static string RedConnstr(int type)
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);
                  // type 1 returns the raw connection-string head. type 2 returns the Mdbsource
                  // value without the startup path. Any other value returns "" with no message.
                  if (type == 1)
                  {
                      string AccessConnstr;                            //连接字符串头
                      AccessConnstr = Getstr(ReadALL, "AccessConnstr=", "\n");
                      return AccessConnstr;
                  }
                  else if (type == 2)
                  {
                      string Mdbsource = Getstr(ReadALL, "Mdbsource=", "\n"); //从主配置文件中读取
                      return Mdbsource;
                  }
                  else {
                      return "";
                  }
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失变量", "Error number:004", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 读取运行模式
          /// </summary>
          /// <returns>返回出错方案</returns>
          public static int RedScheme()//读取运行模式
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取数据库模式
                  // Convert.ToInt32 throws on "" or non-numeric text, so a missing Scheme key also
                  // shows the box and returns 0. 0 is therefore both the error result and a
                  // possible setting.
                  int Scheme = Convert.ToInt32(Getstr(ReadALL, "Scheme=", "\n"));
                  return Scheme;
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Scheme变量", "Error number:005", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return 0;
              }
          }


          /// <summary>
          /// 读取时间值
          /// </summary>
          /// <returns>返回时间值</returns>
          public static int RedTime()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//取得时间值
                  int Times = Convert.ToInt32(Getstr(ReadALL, "Time=", "\n"));
                  // Values below 1 are replaced by 5 after a warning: "Time=0" gives 5. A missing
                  // or non-numeric value also gives 5, through the catch.
                  if (Times >= 1)
                  {
                      return Times;
                  }
                  else
                  {
                      MessageBox.Show("您的Times值小于1了哦！", "Error number:028", MessageBoxButtons.OK, MessageBoxIcon.Error);
                      return 5;
                  }
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Time变量", "Error number:006", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return 5;
              }
          }


          /// <summary>
          /// 读取群发邮件主文件内容
          /// </summary>
          /// <returns>返回直接值</returns>
          public static string RedEmialmainstr()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取群发消息内容
                  // A missing key is not reported here: Getstr returns "" and that is passed
                  // straight back. The box appears only when Config.ini cannot be read. The same
                  // holds for the other template readers below.
                  return Getstr(ReadALL, "Emialmainstr=", "\n");
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Emialmainstr变量", "Error number:007", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 读取群发邮件标题
          /// </summary>
          /// <returns>返回值</returns>
          public static string RedEmialertitle()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取群发消息标题
                  return Getstr(ReadALL, "Emialertitle=", "\n");
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Emialertitle变量", "Error number:008", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 读取OK群发邮件标题
          /// </summary>
          /// <returns>返回值</returns>
          public static string RedEmialoktitle()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取群发消息标题
                  return Getstr(ReadALL, "Emialoktitle=", "\n");
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Emialoktitle变量", "Error number:009", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 读取错误群发邮件内容
          /// </summary>
          /// <returns>返回值</returns>
          public static string RedEmialerconter()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取错误群发消息内容
                  return Getstr(ReadALL, "Emialerconter=", "\n");
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Emialerconter变量", "Error number:010", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 读取OK群发邮件内容
          /// </summary>
          /// <returns>返回值</returns>
          public static string RedEmialokconter()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取OK群发消息内容
                  return Getstr(ReadALL, "Emialokconter=", "\n");
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失Emialokconter变量", "Error number:011", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }
          /// <summary>
          /// 用于读取发送邮件
          /// </summary>
          /// <returns></returns>
          public static string RedSendEmiail()
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取发送邮件列表

                  // Reads up to "##", so the list can span several lines. Getstr drops the two
                  // characters just before "##". With "sendEmail=a@x;b@y;\r\n##" those two
                  // characters are the "\r\n", and Replace then removes any line breaks inside the
                  // list.
                  string str = Getstr(ReadALL, "sendEmail=", "##");
                  str=str.Replace("\r\n","");
                  return str;
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或丢失sendEmail变量", "Error number:012", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  // Unlike the other readers, which return "", this one returns null. Passing that
                  // to GetShuzuStr would throw from Split.
                  return null;
              }
          }

          /// <summary>
          /// 将字符串以;拆分为字符数组。
          /// </summary>
          /// <param name="str">要拆解的字符串</param>
          /// <param name="type">为1时去掉最后一项</param>
          public static string[] GetShuzuStr(string str,int type=1)
          {
           
              // Split keeps empty entries, so a trailing ";" produces an empty last item. For
              // example, "a@x;b@y;" gives ["a@x","b@y",""].
              string[] SendEmail = str.Split(';'); //定义ShuZu1数组
              // With type 1 the array is one shorter than the split result. "a@x;b@y;" then gives
              // ["a@x","b@y"], but "a@x;b@y" with no trailing ";" gives only ["a@x"]. An empty str
              // splits to [""], which gives an empty array.
              string[] SendEmail2 = new string[SendEmail.Length - (type == 1 ? 1 : 0)]; //定义ShuZu2数组
              if (type == 1)
              {
                  // Copies every element except the last. The type 2 branch copies all of them
                  // unchanged.
                  for (int i = 0; i < SendEmail.Length - 1; i++)
                  {
                      SendEmail2[i] = SendEmail[i];
                  }
              }
              else
              {
                  for (int i = 0; i < SendEmail.Length; i++)
                  {
                      SendEmail2[i] = SendEmail[i];
                  }
              }
              return SendEmail2;
          }
          /// <summary>
          /// 读取邮箱账号
          /// </summary>
          /// <param name="type">类型. 1=用户名，2=密码,3=端口,4=HOST</param>
          public static string RedServerEmail(int type)
          {
              try
              {
                  string ReadALL = File.ReadAllText(Configmaph);//读取邮箱配置
                  if (type == 1)
                  {
                      string EmailUser = Getstr(ReadALL, "EmailUser=", "\n");
                      return EmailUser;
                  }
                  else if (type == 2)
                  {
                      string EmailPassword = Getstr(ReadALL, "EmailPassword=", "\n");
                      return EmailPassword;
                  }
                  else if (type == 3)
                  {
                      // The port comes back as text, and the caller converts it. An absent key
                      // gives "", not a default port.
                      string EmailPort = Getstr(ReadALL, "EmailPort=", "\n");
                      return EmailPort;
                  }
                  else if (type == 4)
                  {
                      // The key is looked up exactly as "EmaiHost=", so Config.ini has to use that
                      // spelling for type 4 to find a value.
                      string EmailHost = Getstr(ReadALL, "EmaiHost=", "\n");
                      return EmailHost;
                  }
                  else
                  {
                      return "";
                  }
              }
              catch
              {
                  MessageBox.Show("未找到Config.ini文件或ServerEmail配置错误", "Error number:013", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return "";
              }
          }

          /// <summary>
          /// 截取相应位置的字符串份段
          /// </summary>
          /// <param name="str">来截取的字符串</param>
          /// <param name="sta">开始字符</param>
          /// <param name="end">结束字符</param>
          public static string Getstr(string str, string sta, string end)
          {
              try
              {
                  // IndexOf returns the first occurrence anywhere in the text. A key that also
                  // appears at the end of a longer key name, or inside an earlier value, is
                  // matched there first.
                  int startINT = str.IndexOf(sta) + sta.Length;
                  // The search for end starts where the value begins, so it finds the end of this
                  // value rather than an earlier line break.
                  int endINT = str.IndexOf(end, startINT);
                  // Subtracting end.Length removes the characters just before end, not end itself.
                  // For "Time=15\r\n" this gives 7-5-1=1 character, "1", so with "\r\n" line
                  // endings the "\r" is cut away. If end is not found, the length is negative,
                  // Substring throws, and the method returns "".
                  int length = endINT - startINT - end.Length;
                  // For "Time=15\r\n", "\n" is found at 8, so the length is 8-5-1=2 and the result
                  // is "15". With a bare "\n", as in "Time=15\n", the same step gives 7-5-1=1 and
                  // returns "1". The file therefore needs "\r\n" line endings for whole values.
                  return str.Substring(startINT, length);
              }
              catch
              {
                  return "";
              }
          }

          /// <summary>
          /// 用于判断线程组是否存活
          /// </summary>
          /// <param name="all">线程状态组</param>
          /// <param name="size">线程总数</param>
          /// <returns>返回值</returns>
          public static bool ExAllzt(int[] all, int size)
          {
              Int32 AllZt = 0;
              // Adds up every entry of all. For example, {1,1,0} sums to 2, so with size 3 the
              // result is false.
              for (int i = 0; i < all.Length; i++)
              {
                  AllZt += all[i];
              }
              // The result is true only when the sum equals size exactly. With 0 or 1 entries,
              // that means every entry is 1 when size equals all.Length.
              if (AllZt == size)
              {
                  return true;
              }
              else
              {
                  return false;
              }
          }

          /// <summary>
          /// Same as MessaShowA, but the title comes first. Type 1 shows a warning, 2 an error and
          /// 3 information. Any other type shows nothing.
          /// </summary>
          public static void MessaShow(string title, string conten, int type = 1)
          {
              switch (type)
              {
                  case 1:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Warning); //消息
                      break;
                  case 2:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                      break;
                  case 3:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                      break;
                  default: break;
              }
          }
          /// <summary>
          /// 显示一个消息框
          /// </summary>
          /// <param name="conten">要显示的消息内容</param>
          /// <param name="type">显示的类型系统内置类型.1=WarningType,2=ErrorType,3=InformationType.</param>
          public static void MessaShowA(string conten, string title = "宇宙盾提示您！", int type = 1)
          {
              // The argument order is content then title, the reverse of MessaShow, so swapping
              // the calls puts the text in the title bar.
              switch (type)
              {
                  case 1:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Warning); //消息
                      break;
                  case 2:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                      break;
                  case 3:
                      MessageBox.Show(conten, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                      break;
                  // A type outside 1 to 3 shows nothing and returns without an error.
                  default: break;
              }
          }


          /// <summary>
          /// 获取格式化错误字符串
          /// </summary>
          /// <param name="str">模板字符窜</param>
          /// <param name="web">网站</param>
          /// <param name="er">错误信息</param>
          /// <returns></returns>
          public static string GetWEBErConter(string str, string web, string er)
          {
              try
              {
                  string S1 = str.Replace("(weburl)", web);
                  try
                  {
                      S1 = S1.Replace("(weberreo)", er);
                      return S1;
                  }
                  catch
                  {
                      return S1;
                  }
              }
              catch
              {
                  // Reached when str is null, so the caller gets null back.
                  return str;
              }
          }

          /// <summary>
          /// 获取格式化正确的字符串
          /// </summary>
          /// <param name="str">模板字符窜</param>
          /// <param name="web">网站</param>
          /// <returns></returns>
          public static string GetWEBOkConter(string str, string web)
          {
              try
              {
                  // Only "(weburl)" is replaced. A "(weberreo)" marker in the template is left as
                  // literal text.
                  string S1 = str.Replace("(weburl)", web);
                  return S1;

              }
              catch
              {
                  return str;
              }
          }


          /// <summary>
          /// Kills every process whose name equals ProName exactly, with no ".exe". The first
          /// failure to kill stops the loop, and any processes left after it are not killed.
          /// </summary>
          public static void KillProcee(string ProName)
          {

              try
              {
                  // Takes one snapshot of all processes, so a process started after this call is
                  // not seen.
                  Process[] Mzprocesses = Process.GetProcesses();
                  foreach (Process Mzwinprocess in Mzprocesses)
                  {

                      if (Mzwinprocess.ProcessName == ProName)
                      {

                          // Kill asks the process to end and returns without waiting for it to
                          // exit, so a process may still be shutting down when this method
                          // returns.
                          Mzwinprocess.Kill();
                      }
                  }
              }
              catch { }
          }

          /// <summary>
          /// 判断同名进程是否已在运行
          /// </summary>
          /// <param name="ProName">进程名称</param>
          /// <returns>bool</returns>
          public static bool IfProcee(string ProName)
          {
              int count = 0;
              Process[] Mzprocesses = Process.GetProcesses();
              for (int d = 0; d < Mzprocesses.Length; d = d + 1)
              {
                  // The comparison is exact and case-sensitive, and ProcessName has no ".exe", in
                  // the same form GetThisPro returns.
                  if (Mzprocesses[d].ProcessName == ProName)
                  {
                      count = count + 1;
                  }
              }
              // Requires two or more matches. When ProName is this program's own name, the current
              // instance counts as one, so the result is true only if another copy is running.
              if (count > 1)
              {
                  return true;
              }
              else
              {
                  return false;
              }
          }
          /// <summary>
          /// 获取当前程序名称
          /// </summary>
          /// <returns>程序名称</returns>
          public static string GetThisPro()
          {
              // Returns the name without ".exe", in the form IfProcee and KillProcee compare
              // against.
              return Process.GetCurrentProcess().ProcessName;
          }

          /// <summary>
          /// 判断是否整除
          /// </summary>
          /// <param name="BeiChuShu">被除数</param>
          /// <param name="ChuyiShu">除以数</param>
          /// <returns></returns>
          public static bool Divisible(int BeiChuShu, int ChuyiShu)
          {
              try
              {
                  // For example, 12 % 4 is 0, giving true, and 10 % 3 is 1, giving false. A
                  // ChuyiShu of 0 throws DivideByZeroException, which the catch turns into an
                  // error box and false.
                  if (BeiChuShu % ChuyiShu == 0)
                  {
                      return true;
                  }
                  else { return false; }
              }
              catch { ChangYong.MessaShowA("错误的除以数", "程序错误", 2);
              return false;
              }

          }
          /// <summary>
          /// 获取ListBox的控件信息
          /// </summary>
          /// <param name="ListItem">控件对象.items</param>
          /// <returns>返回数组string</returns>
          public static string[] GetlistBoxList(ListBox.ObjectCollection ListItem)
          {
              // The array is sized to the item count, so an empty list box gives a zero-length
              // array.
              string[] ListItemStr = new string[ListItem.Count];
              for (int i = 0; i < ListItem.Count; i++)
              {
                 // Each entry is the item's ToString text, in the list box's item order.
                 ListItemStr[i] = ListItem[i].ToString();
              }
              return ListItemStr;
          }
      }
    }
