/*
 * Shows a Windows Forms open or save dialog with a fixed filter and returns the chosen path. Open
 * builds an open helper directly. Save builds a save helper and runs the caller's configure
 * callback on it, for example to set DefaultFileName, before returning it.
 */
using System;
using System.Windows.Forms;

namespace PellaRa.LineGene
{
    public class FileDlgHelper
    {
        private readonly string filter;
        private readonly bool save;

        private FileDlgHelper(string filter, bool save)
        {
            this.filter = filter;
            this.save = save;
        }

        public string DefaultFileName { get; set; }

        public static FileDlgHelper Open(string filter)
        {
            return new FileDlgHelper(filter, false);
        }

        public static FileDlgHelper Save(string filter, Action<FileDlgHelper> configure)
        {
            var helper = new FileDlgHelper(filter, true);
            configure(helper);
            return helper;
        }

        /// <summary>
        /// 显示打开或保存对话框。
        /// </summary>
        /// <returns>选择的文件路径；取消时为null</returns>
        public string GetFilename()
        {
            // The dialog is disposed on every return path, and FileName is read before that
            // happens.
            using (FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = filter;
                dialog.FileName = DefaultFileName;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
