using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// A small modal prompt: a label, a text box holding value, and OK/Cancel. On OK value is set
    /// to the typed text, even an empty one; on Cancel it is left as it was.
    /// </summary>
    public static class InputDialog
    {
        public static DialogResult ShowInputDialog(string prompt, string title, ref string value)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                TextBox textBox = new TextBox();
                Button okButton = new Button();
                Button cancelButton = new Button();

                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(360, 110);

                label.Text = prompt;
                label.SetBounds(10, 10, 340, 34);
                textBox.Text = value;
                textBox.SetBounds(10, 46, 340, 20);
                okButton.Text = "OK";
                okButton.DialogResult = DialogResult.OK;
                okButton.SetBounds(194, 76, 75, 24);
                cancelButton.Text = "Cancel";
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.SetBounds(275, 76, 75, 24);

                form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    value = textBox.Text;
                }
                return result;
            }
        }
    }
}
