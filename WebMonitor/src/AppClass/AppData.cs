/*
 * Holds process-wide state in static fields behind plain static get/set properties, so every part
 * of the program shares one copy without creating an instance. serverinfo.lodingData sets
 * LicenseState by comparing SQID with a hash it computes, so SQID must be assigned before that
 * call for the result to be true.
 */
namespace WebMonitor.AppClass
{
    /// <summary>
    /// 程序进程上的数据
    /// </summary>
    class appdata
    {
        #region 变量字段
        /// <summary>
        /// Starts false, so License reads false until a caller assigns it.
        /// </summary>
        private static bool license = false;

        private static string edition;

        private static bool islodingstate;

        /// <summary>
        /// Starts at 0; any other values are assigned by callers, not here.
        /// </summary>
        private static int thisappstate = 0;

        private static bool ischeckfinish;

        /// <summary>
        /// Starts true, unlike IsCheckFinish, which defaults to false.
        /// </summary>
        private static bool allischeckfinish = true;

        private static string sqid;

        /// <summary>
        /// serverinfo.lodingData sets this to whether SQID equals its computed hash; until that
        /// call succeeds it stays false.
        /// </summary>
        private static bool licensestate;
        #endregion

        #region 属性
        public static bool License
        {
            get { return license; }
            set { license = value; }
        }
        /// <summary>
        /// 程序版本
        /// </summary>
        public static string Edition
        {
            get { return edition; }
            set { edition = value; }
        }
        /// <summary>
        /// 程序是否为加载状态
        /// </summary>
        public static bool IsLodingState
        {
            get { return islodingstate; }
            set { islodingstate = value; }
        }
        /// <summary>
        /// 授权ID
        /// </summary>
        public static string SQID
        {
            get { return sqid; }
            set { sqid = value; }
        }
        /// <summary>
        /// 授权状态
        /// </summary>
        public static bool LicenseState
        {
            get { return licensestate; }
            set { licensestate = value; }
        }
        public static int ThisAppState
        {
            get { return thisappstate; }
            set { thisappstate = value; }
        }
        public static bool IsCheckFinish
        {
            get { return ischeckfinish; }
            set { ischeckfinish = value; }
        }
        public static bool AllIsCheckFinish
        {
            get { return allischeckfinish; }
            set { allischeckfinish = value; }
        }
        #endregion

        #region 构造函数

        #endregion
    }
}
