/*
 * Lays out a fixed-size modal box with the message filling the top and a bottom strip of buttons
 * chosen by the enum. Each button carries a DialogResult, so clicking it closes the dialog and
 * ShowDialog returns that value, while AcceptButton and CancelButton tie Enter and Escape to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyVocabulary.Popup
{
    public enum CustomMessageBoxButtons
    {
        OK,
        Cancel,
        YesNo
    }

    /// <summary>
    /// Modal message window. ShowDialog returns the DialogResult of the button that was clicked.
    /// </summary>
    public class CustomMessageBox : Form
    {
        public CustomMessageBox(string message, string title, CustomMessageBoxButtons buttons)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 130);

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // The fill label goes in before the docked panel so the panel claims its bottom strip
            // first and the label takes what is left.
            this.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, Padding = new Padding(10) });
            this.Controls.Add(pnlButtons);

            switch (buttons)
            {
                case CustomMessageBoxButtons.YesNo:
                    // The panel flows right to left, so the first button added, No, ends up
                    // rightmost with Yes to its left.
                    this.CancelButton = AddButton(pnlButtons, "No", DialogResult.No);
                    this.AcceptButton = AddButton(pnlButtons, "Yes", DialogResult.Yes);
                    break;
                case CustomMessageBoxButtons.Cancel:
                    this.CancelButton = AddButton(pnlButtons, "Cancel", DialogResult.Cancel);
                    break;
                default:
                    this.AcceptButton = AddButton(pnlButtons, "OK", DialogResult.OK);
                    break;
            }
        }

        private static Button AddButton(Control parent, string text, DialogResult result)
        {
            Button button = new Button { Text = text, DialogResult = result };
            parent.Controls.Add(button);
            return button;
        }
    }
}
