/*
 * Top-level interface window; the constructor sets only its caption.
 */
using System.Windows.Forms;

namespace LimsDevInterface
{
    /// <summary>
    /// 接口主窗口
    /// </summary>
    public class frmDuiClent : Form
    {
        public frmDuiClent()
        {
            Text = "LIMS仪器接口";
        }
    }
}
