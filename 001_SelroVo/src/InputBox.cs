using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelroVo
{
    /// <summary>
    /// Asks for one line of text.
    /// </summary>
    public static class InputBox
    {
        public static DialogResult ShowDialog(string title, string prompt, out string value)
        {
            return ShowDialog(title, prompt, string.Empty, out value);
        }

        public static DialogResult ShowDialog(string title, string prompt, string defaultValue, out string value)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                TextBox textBox = new TextBox();
                Button buttonOk = new Button();
                Button buttonCancel = new Button();

                form.Text = title;
                label.Text = prompt;
                textBox.Text = defaultValue;

                buttonOk.Text = "OK";
                buttonCancel.Text = "Cancel";
                buttonOk.DialogResult = DialogResult.OK;
                buttonCancel.DialogResult = DialogResult.Cancel;

                label.SetBounds(9, 12, 372, 13);
                label.AutoSize = true;
                textBox.SetBounds(12, 32, 372, 20);
                textBox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                buttonOk.SetBounds(228, 68, 75, 23);
                buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                buttonCancel.SetBounds(309, 68, 75, 23);
                buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

                form.ClientSize = new Size(396, 103);
                form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                DialogResult result = form.ShowDialog();
                value = textBox.Text;
                return result;
            }
        }
    }
}
