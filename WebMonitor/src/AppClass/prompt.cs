/*
 * Holds user-facing message strings as public static fields, which callers read directly without
 * creating an instance.
 */
namespace WebMonitor.AppClass
{
    /// <summary>
    /// 程序提示语
    /// </summary>
    public class prompt
    {
        #region 提示语句
        /// <summary>
        /// These fields are public and not readonly, so any code can overwrite a message at run
        /// time, and every later reader sees the change.
        /// </summary>
        public static string prono1 = "您已经运行一个程序";
        public static string prono2 = "您需要运行管理员模式";
        public static string prone3 = "您需要授权后才能继续使用！";
        public static string prone4 = "您软件授权时间已到期，请续费后继续使用！";
        public static string prone5 = "正在准备监控网站请稍后...";
        public static string prone6 = "请先添加监控的网站！";
        public static string prone7 = "设置好网站后单击【启动监控】";
        public static string prone8 = "您没有选中一栏,无法复制";
        public static string prone9 = "程序重启后生效";
        public static string prone10 = "程序属于监控状态";
        public static string prone11 = "程序处于取消状态!!!";
        public static string prone12 = "您真的要重置程序配置吗？";
        public static string prone13 = "您确定要重置网站列表吗？";


        #endregion
        #region 构造函数
        public prompt(){}
        #endregion
    }
}
