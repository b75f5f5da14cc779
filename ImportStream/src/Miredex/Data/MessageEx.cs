/*
 * Static helpers showing a modal OK-only message box, titled and iconed as information or warning;
 * each call blocks until dismissed.
 */
using System.Windows.Forms;

namespace Miredex.Data
{
    /// <summary>
    /// 消息提示框
    /// </summary>
    public class MessageEx
    {
        public static void ShowInfo(string strInfo)
        {
            MessageBox.Show(strInfo, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string strWarning)
        {
            MessageBox.Show(strWarning, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
