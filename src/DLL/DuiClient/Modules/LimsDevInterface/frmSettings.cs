/*
 * Settings window that loads the stored settings when it is constructed and shows the
 * multi-instance flag in a check box. On Save it writes the check box state back to the file and
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LimsDev.Base;

namespace LimsDevInterface
{
    /// <summary>
    /// 本地设置窗口
    /// </summary>
    public class frmSettings : Form
    {
        /// <summary>
        /// Loaded once, when the window is constructed, so file changes made while the window is
        /// open are not reflected.
        /// </summary>
        private LimsDevLocalSettings settings = LimsDevLocalSettings.Current;
        private CheckBox chkIsAllowMutApp = new CheckBox();
        private Button btnSave = new Button();

        public frmSettings()
        {
            Text = "本地设置";
            chkIsAllowMutApp.Text = "允许启动多个接口实例";
            chkIsAllowMutApp.AutoSize = true;
            chkIsAllowMutApp.Location = new Point(12, 12);
            // The initial state mirrors the stored value, which is false when no file exists.
            chkIsAllowMutApp.Checked = settings.BaseIsAllowMutApp;
            btnSave.Text = "保存";
            btnSave.Location = new Point(12, 44);
            btnSave.Click += btnSave_Click;
            Controls.Add(chkIsAllowMutApp);
            Controls.Add(btnSave);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            settings.BaseIsAllowMutApp = chkIsAllowMutApp.Checked;
            // Overwrites the whole file with this object, so other stored properties are written
            // back as they were loaded.
            settings.Save();
            Close();
        }
    }
}
