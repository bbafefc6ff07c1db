/*
 * Calls the list's drop handler directly, at a point inside a target row, after selecting the
 * dragged rows, and checks both the list and the saved file. The cases show the dragged rows
 * taking the target's place: B dropped on D in A B C D gives A C D B, while D dropped on B gives A
 * D B C.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace MyVocabulary.Tests
{
    public class DragTests
    {
        [Theory]
        [InlineData("B", "D", "A C D B")]
        [InlineData("D", "B", "A D B C")]
        [InlineData("B C", "A", "B C A D")]
        public void DroppingSelectedRowsOnARowMovesThemThere(string dragged, string target, string expected)
        {
            string path = Ui.WriteVocabulary("A=a", "B=b", "C=c", "D=d");
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
                foreach (ListViewItem item in list.Items)
                    item.Selected = dragged.Split(' ').Contains(item.Text);
                Rectangle bounds = list.Items.Cast<ListViewItem>().Single(i => i.Text == target).Bounds;
                // The screen point is 5 pixels into the target row at its vertical middle.
                Point drop = list.PointToScreen(new Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
                Ui.Call(vocabulary, "lvWords_DragDrop", list, new DragEventArgs(new DataObject("lvWords"), 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));

                Assert.Equal(expected.Split(' '), Ui.Words(vocabulary));
                Ui.Answer("OK");
                Ui.Get<ToolStripButton>(vocabulary, "btnSave").PerformClick();
                Assert.Equal(expected.Split(' '), XDocument.Load(path).Root.Elements("VocabularyWord").Select(w => (string)w.Element("Word")));
            }
        }
    }
}
