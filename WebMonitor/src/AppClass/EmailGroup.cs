/*
 * Plain mutable holder for one outgoing mail's account, password, subject, recipients, body and
 * host. Every property is an unchecked get/set over its own field, so all values start null until
 * assigned.
 */
namespace WebMonitor.AppClass
{
    /// <summary>
    /// 系统邮件对象
    /// </summary>
    public class EmailGroup
    {
        private string user;

        private string pass;

        private string title;

        /// <summary>
        /// Holds the whole recipient list in a single string, so the code that fills it and the
        /// code that reads it must agree on the separator.
        /// </summary>
        private string receiveuser;

        private string bodyinfo;

        /// <summary>
        /// No default host is supplied, so a Host that was never set is read back as null.
        /// </summary>
        private string host;

        #region 属性
        /// <summary>
        /// 账号
        /// </summary>
        public string User
        {
            get { return user; }
            set { user = value; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string Pass
        {
            set { pass = value; }
            get { return pass; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 接收人列表
        /// </summary>
        public string ReceiveUser
        {
            get { return receiveuser; }
            set { receiveuser = value; }
        }
        /// <summary>
        /// 邮件内容
        /// </summary>
        public string BodyInfo
        {
            get { return bodyinfo; }
            set { bodyinfo = value; }
        }
        /// <summary>
        /// 邮件域名
        /// </summary>
        public string Host
        {
            get { return host; }
            set { host = value; }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 系统通讯组
        /// </summary>
        public EmailGroup()
        { }
        #endregion
    }
}
