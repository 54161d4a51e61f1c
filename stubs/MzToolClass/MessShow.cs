// Stand-in for the outside library MzToolClass (its MessShow class), which can't be had here:
// message boxes with the error or the asterisk icon.
using System.Windows.Forms;

namespace MzToolClass
{
    public static class MessShow
    {
        public static void Error(string text)
        {
            MessageBox.Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Asterisk(string text)
        {
            MessageBox.Show(text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void MSError(string text)
        {
            Error(text);
        }
    }
}
