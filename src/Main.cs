using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MyVocabulary
{
    /// <summary>
    /// The start window: an MDI container whose one command opens a vocabulary file in a
    /// Vocabulary window.
    /// </summary>
    public class Main : Form
    {
        private OpenFileDialog openFileDialog1 = new OpenFileDialog { Filter = "Vocabulary files|*.xml", Title = "Open a vocabulary file" };

        public Main()
        {
            this.Text = "My Vocabulary";
            this.IsMdiContainer = true;
            this.ClientSize = new Size(800, 600);

            MenuStrip msMain = new MenuStrip();
            msMain.Items.Add(new ToolStripMenuItem("&Open...", null, this.openFile_Click, Keys.Control | Keys.O));
            this.MainMenuStrip = msMain;
            this.Controls.Add(msMain);
        }

        private void openFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;

            // The Vocabulary window loads the file, and shows its own message when that fails.
            Vocabulary vocabulary = new Vocabulary(openFileDialog1.FileName);
            if (vocabulary.ErrorLoadingFile)
            {
                vocabulary.Dispose();
                return;
            }

            vocabulary.FileName = Path.GetFileName(openFileDialog1.FileName);
            vocabulary.MdiParent = this;
            vocabulary.Show();
        }
    }
}
