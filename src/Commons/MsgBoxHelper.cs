/*
 * Shows an error text in a modal box with an OK button and error icon, through one shared
 * instance, MsgBox.
 */
using System.Windows.Forms;

namespace PellaRa.LineGene
{
    public class MsgBoxHelper
    {
        public static readonly MsgBoxHelper MsgBox = new MsgBoxHelper();

        public void ShowError(string text)
        {
            MessageBox.Show(text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
