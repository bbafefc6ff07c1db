/*
 * Drives the Add and Edit commands of a loaded Vocabulary window through its private toolbar
 * buttons and the AddWord dialog's private boxes. Dialog and message-box answers are registered
 * with Ui.WhenShown or Ui.Answer before the click that opens them, because PerformClick blocks
 * until a modal dialog closes and the timer then acts from inside that dialog's loop. Saves are
 * checked by reading the XML file back.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace MyVocabulary.Tests
{
    public class AddWordTests
    {
        /// <summary>
        /// Reaches the dialog's private text boxes by field name through reflection.
        /// </summary>
        private static void Fill(AddWord dialog, string word, string translation)
        {
            Ui.Get<TextBox>(dialog, "tbWord").Text = word;
            Ui.Get<TextBox>(dialog, "tbTranslation").Text = translation;
        }

        [Fact]
        public void AddPutsTheWordBelowTheSelectionAndSaveWritesIt()
        {
            string path = Ui.WriteVocabulary("a=1", "c=3");
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                // With the first row selected, the new word is expected right after it, giving a,
                // b, c.
                Ui.Get<ListView>(vocabulary, "lvWords").Items[0].Selected = true;
                Ui.WhenShown<AddWord>(dialog =>
                {
                    Fill(dialog, "b", "2");
                    Ui.Get<TextBox>(dialog, "tbPartOfSpeech").Text = "noun";
                    Ui.Click(dialog, "Save");
                });
                Ui.Get<ToolStripButton>(vocabulary, "btnAdd").PerformClick();
                Assert.Equal(new[] { "a", "b", "c" }, Ui.Words(vocabulary));

                // The save shows a message box, which has to be answered or the click would not
                // return.
                Ui.Answer("OK");
                Ui.Get<ToolStripButton>(vocabulary, "btnSave").PerformClick();
                XElement added = XDocument.Load(path).Root.Elements("VocabularyWord").ElementAt(1);
                Assert.Equal(new[] { "b", "2", "noun" }, new[] { "Word", "Translation", "PartOfSpeech" }.Select(n => (string)added.Element(n)));
            }
        }

        [Fact]
        public void EditShowsTheWordAndChangesTheSelectedRow()
        {
            string path = Ui.WriteVocabulary("a=1", "b=2");
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
                list.Items[1].Selected = true;
                // Captured inside the dialog before Fill overwrites the boxes, so it holds what
                // Edit loaded from the second row.
                string shown = null;
                Ui.WhenShown<AddWord>(dialog =>
                {
                    shown = Ui.Get<TextBox>(dialog, "tbWord").Text + "=" + Ui.Get<TextBox>(dialog, "tbTranslation").Text;
                    Fill(dialog, "bee", "two");
                    Ui.Get<TextBox>(dialog, "tbRemarks").Text = "edited";
                    Ui.Click(dialog, "Save");
                });
                Ui.Get<ToolStripButton>(vocabulary, "btnEdit").PerformClick();

                Assert.Equal("b=2", shown);
                Assert.Equal(new[] { "bee", "two" }, new[] { list.Items[1].SubItems[0].Text, list.Items[1].SubItems[1].Text });
                Ui.Answer("OK");
                Ui.Get<ToolStripButton>(vocabulary, "btnSave").PerformClick();
                XElement edited = XDocument.Load(path).Root.Elements("VocabularyWord").ElementAt(1);
                Assert.Equal(new[] { "bee", "two", "edited" }, new[] { "Word", "Translation", "Remarks" }.Select(n => (string)edited.Element(n)));
            }
        }

        [Fact]
        public void ABlankTranslationOrSeveralSelectedRowsAreRefused()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("a=1", "b=2")))
            {
                ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
                list.Items[0].Selected = list.Items[1].Selected = true;
                // Two selected rows make Edit refuse with a message instead of opening the dialog.
                var severalRows = Ui.Answer("Cancel");
                Ui.Get<ToolStripButton>(vocabulary, "btnEdit").PerformClick();
                Assert.Equal("Please select only one word to edit", severalRows());

                list.Items[1].Selected = false;
                string blank = null;
                bool stayedOpen = false;
                Ui.WhenShown<AddWord>(dialog =>
                {
                    // Three spaces trim to nothing, so Save is refused.
                    Fill(dialog, "new", "   ");
                    // Registered inside the dialog's action so the refusal box is caught while the
                    // dialog is still open.
                    var said = Ui.Answer("OK");
                    Ui.Click(dialog, "Save");
                    blank = said();
                    stayedOpen = dialog.Visible;
                    // Cancel closes the still-open dialog, which lets the Add click return.
                    Ui.Click(dialog, "Cancel");
                });
                Ui.Get<ToolStripButton>(vocabulary, "btnAdd").PerformClick();

                Assert.Equal("Please fill in both the word and its translation.", blank);
                Assert.True(stayedOpen);
                // Nothing was added, since Save never got past the check.
                Assert.Equal(new[] { "a", "b" }, Ui.Words(vocabulary));
            }
        }
    }
}
