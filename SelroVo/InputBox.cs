/*
 * Builds modal dialogs in code. ShowDialog lays out a label, a text box and OK/Cancel buttons and
 * returns the result with the text; AskName uses it and checks the trimmed answer against a
 * collection by name; ConfirmDelete is a Yes/No message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LORDotNetShared;
using ZenteTro;

namespace SelroVo
{
    /// <summary>
    /// Asks for one line of text, a name, or a yes to a deletion.
    /// </summary>
    public static class InputBox
    {
        public static DialogResult ShowDialog(string title, string prompt, out string value)
        {
            // Same as the four-argument overload with an empty starting text.
            return ShowDialog(title, prompt, string.Empty, out value);
        }

        public static DialogResult ShowDialog(string title, string prompt, string defaultValue, out string value)
        {
            // Disposing the form at the end of the using block also disposes its child controls.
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
                // Enter presses OK and Escape presses Cancel, and each button's DialogResult
                // closes the form with that result.
                form.AcceptButton = buttonOk;
                form.CancelButton = buttonCancel;

                DialogResult result = form.ShowDialog();
                // The text is read even when cancelled, so value is set on every path; only the
                // returned result tells whether to use it.
                value = textBox.Text;
                return result;
            }
        }

        /// <summary>
        /// Asks for a name that no other object of the collection has (current keeps its own); false when cancelled, empty or in use.
        /// </summary>
        public static bool AskName<T>(string title, string prompt, string defaultValue, SharedObjectCollection<T> collection, T current, out string name) where T : SharedObjectBase, new()
        {
            // On cancel, name still holds the typed text, but false is returned.
            if (ShowDialog(title, prompt, defaultValue, out name) != DialogResult.OK)
            {
                return false;
            }
            // Leading and trailing spaces are dropped before both checks, and name returns the
            // trimmed text.
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show("Name cannot be empty!", "Error");
                return false;
            }
            // Finding current itself is allowed, so renaming an object to its own name passes;
            // e.g. a prop "Tree" renamed to " Tree " trims to "Tree" and is accepted.
            T existing = collection.FindByName(name);
            if (existing != null && existing != current)
            {
                MessageBox.Show("That name is already in use.", title);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks whether to delete the kind (e.g. "Prop") of that name.
        /// </summary>
        public static bool ConfirmDelete(string kind, string name)
        {
            // The kind is lowercased in the question and kept as given in the title; e.g. "Prop"
            // and "Star" ask: Delete the prop "Star"?
            return MessageBox.Show("Delete the " + kind.ToLower() + " \"" + name + "\"?", "Delete " + kind, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }
    }
}
