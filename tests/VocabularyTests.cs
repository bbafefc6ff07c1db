/*
 * Checks the Vocabulary window end to end on temporary XML files written by Ui.WriteVocabulary:
 * opening from Main, load failures, saving by key and button, closing and reloading with unsaved
 * changes, export, delete, sort, search and the context menu. Private controls and handlers are
 * reached by name, and every message box or file dialog is answered by a handler registered before
 * the action that opens it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace MyVocabulary.Tests
{
    public class VocabularyTests
    {
        [Fact]
        public void OpenFromMainListsTheWordsWithoutBlankEntries()
        {
            // The middle entry has a translation of one space and is expected to be left out of
            // the list.
            string path = Ui.WriteVocabulary("chien=dog", "vide= ", "chat=cat");
            using (Main main = new Main())
            {
                main.Show();
                // Answers the open-file dialog that the menu command shows.
                Ui.ChooseFile(path);
                main.MainMenuStrip.Items[0].PerformClick();

                Vocabulary vocabulary = (Vocabulary)main.MdiChildren.Single();
                // The window title carries only the file name, not the folder.
                Assert.Equal("Vocabulary File - words.xml", vocabulary.Text);
                Assert.Equal(new[] { "chien", "chat" }, Ui.Words(vocabulary));
            }
        }

        [Fact]
        public void MalformedFileShowsTheErrorAndOpensNoWindow()
        {
            string path = Ui.WriteVocabulary();
            // An unclosed element makes the file unreadable as XML.
            File.WriteAllText(path, "<DocumentElement><VocabularyWord>");
            using (Main main = new Main())
            {
                main.Show();
                Ui.ChooseFile(path);
                // The load error box is answered, and Main then disposes the window instead of
                // adding it as an MDI child.
                var said = Ui.Answer("Cancel");
                main.MainMenuStrip.Items[0].PerformClick();

                Assert.StartsWith("An error occured while loading the vocabulary file.", said());
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void MissingFileShowsTheErrorAndFailsTheLoad()
        {
            // Registered first because the constructor itself shows the error box.
            var said = Ui.Answer("Cancel");
            using (Vocabulary vocabulary = new Vocabulary(Path.Combine(Path.GetTempPath(), "no-such-vocabulary.xml")))
            {
                Assert.Equal("The vocabulary file could not be fould", said());
                Assert.True(vocabulary.ErrorLoadingFile);
            }
        }

        [Fact]
        public void CtrlSWritesTheListInListOrderAndSaysSo()
        {
            string path = Ui.WriteVocabulary("a=1", "c=3", "b=2");
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                // Sorting descending first shows that the file follows the list's order, not the
                // file's old order.
                Ui.Get<ToolStripButton>(vocabulary, "btnSortDesc").PerformClick();
                var said = Ui.Answer("OK");
                // Calls the window's key handler with Ctrl+S directly, as if the keys were
                // pressed.
                Ui.Call(vocabulary, "Vocabulary_KeyDown", vocabulary, new KeyEventArgs(Keys.Control | Keys.S));

                Assert.Equal("The vocabulary was saved successfully.", said());
                Assert.Equal(new[] { "c", "b", "a" }, XDocument.Load(path).Root.Elements("VocabularyWord").Select(w => (string)w.Element("Word")));
            }
        }

        [Fact]
        public void AFailedSaveKeepsTheChangesAndClosingAsks()
        {
            string path = Ui.WriteVocabulary("a=1", "b=2");
            // Not in a using block, because the test closes the window itself and checks that it
            // was disposed.
            Vocabulary vocabulary = Ui.Open(path);
            ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
            list.Items[0].Selected = true;
            Ui.Answer("Yes");
            Ui.Get<ToolStripButton>(vocabulary, "btnDelete").PerformClick();
            // With the file deleted, the save is expected to fail while the deletion stays
            // unsaved.
            File.Delete(path);

            var saveError = Ui.Answer("Cancel");
            Ui.Get<ToolStripButton>(vocabulary, "btnSave").PerformClick();
            Assert.StartsWith("An error occured while saving the vocabulary file.", saveError());

            // No keeps the window open; the Yes answer below lets it close and be disposed.
            var closeQuestion = Ui.Answer("No");
            vocabulary.Close();
            Assert.StartsWith("There are unsaved modifications", closeQuestion());
            Assert.True(vocabulary.Visible);

            Ui.Answer("Yes");
            vocabulary.Close();
            Assert.True(vocabulary.IsDisposed);
        }

        [Fact]
        public void ReloadAsksOnlyWithUnsavedChanges()
        {
            string path = Ui.WriteVocabulary("a=1", "b=2");
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                ToolStripButton btnReload = Ui.Get<ToolStripButton>(vocabulary, "btnReload");
                Ui.Get<ListView>(vocabulary, "lvWords").Items[0].Selected = true;
                Ui.Answer("Yes");
                Ui.Get<ToolStripButton>(vocabulary, "btnDelete").PerformClick();

                // After an unsaved delete, reload asks first, and No keeps the list as it is.
                var said = Ui.Answer("No");
                btnReload.PerformClick();
                Assert.StartsWith("Doing a reload", said());
                Assert.Equal(new[] { "b" }, Ui.Words(vocabulary));

                // Yes reloads the file, bringing back a.
                Ui.Answer("Yes");
                btnReload.PerformClick();
                Assert.Equal(new[] { "a", "b" }, Ui.Words(vocabulary));

                // Now nothing is unsaved, so no answer is registered and the reload reads the
                // rewritten file at once.
                File.WriteAllText(path, "<DocumentElement><VocabularyWord><Word>z</Word><Translation>26</Translation></VocabularyWord></DocumentElement>");
                btnReload.PerformClick();
                Assert.Equal(new[] { "z" }, Ui.Words(vocabulary));
            }
        }

        /// <summary>
        /// HTML output escapes the apostrophe and turns the example's line break into &lt;br /&gt;;
        /// text output writes word = translation followed by labelled lines.
        /// </summary>
        [Theory]
        [InlineData("out.html", "<td rowspan=\"3\" class=\"highlightedText\">l&#39;arbre</td>", "<tr><td>Examples:</td><td>un arbre<br />deux arbres</td></tr>")]
        [InlineData("out.txt", "l'arbre = tree", "Examples: un arbre\ndeux arbres\nRemarks: m.")]
        public void ExportWritesTheChosenFormat(string fileName, string head, string details)
        {
            string path = Ui.WriteVocabulary();
            File.WriteAllText(path, "<DocumentElement><VocabularyWord><Word>l'arbre</Word><Translation>tree</Translation>"
                + "<Examples>un arbre\ndeux arbres</Examples><Remarks>m.</Remarks></VocabularyWord></DocumentElement>");
            string exported = Path.Combine(Path.GetDirectoryName(path), fileName);
            using (Vocabulary vocabulary = Ui.Open(path))
            {
                // Answers the save-file dialog that Export shows with the target path.
                Ui.ChooseFile(exported);
                Ui.Get<ToolStripButton>(vocabulary, "btnExport").PerformClick();
            }

            // Line endings are normalised so the expected text can use bare newlines.
            string text = File.ReadAllText(exported).Replace("\r\n", "\n");
            Assert.Contains(head, text);
            Assert.Contains(details, text);
        }

        [Fact]
        public void DeleteRemovesTheSelectedWordsOnlyWhenConfirmed()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("a=1", "b=2", "c=3")))
            {
                ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
                // Rows a and c are selected; No leaves all three, and Yes removes both.
                list.Items[0].Selected = list.Items[2].Selected = true;
                ToolStripButton btnDelete = Ui.Get<ToolStripButton>(vocabulary, "btnDelete");

                Ui.Answer("No");
                btnDelete.PerformClick();
                Assert.Equal(new[] { "a", "b", "c" }, Ui.Words(vocabulary));

                Ui.Answer("Yes");
                btnDelete.PerformClick();
                Assert.Equal(new[] { "b" }, Ui.Words(vocabulary));
            }
        }

        [Fact]
        public void SortOrdersByWordBothWays()
        {
            // Starts unsorted so both sort directions change the order.
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("b=2", "c=3", "a=1")))
            {
                Ui.Get<ToolStripButton>(vocabulary, "btnSort").PerformClick();
                Assert.Equal(new[] { "a", "b", "c" }, Ui.Words(vocabulary));

                Ui.Get<ToolStripButton>(vocabulary, "btnSortDesc").PerformClick();
                Assert.Equal(new[] { "c", "b", "a" }, Ui.Words(vocabulary));
            }
        }

        [Fact]
        public void EnterInTheSearchBoxSelectsEveryMatch()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("chien=dog", "chat=cat", "oiseau=bird", "Dogue=mastiff")))
            {
                ListView list = Ui.Get<ListView>(vocabulary, "lvWords");
                // The preselected oiseau row is expected to lose its selection; DOG matches chien
                // through its translation and Dogue through its word, ignoring case.
                list.Items[2].Selected = true;
                Ui.Get<ToolStripTextBox>(vocabulary, "tbSearch").Text = "DOG";
                Ui.Call(vocabulary, "tbSearch_KeyDown", vocabulary, new KeyEventArgs(Keys.Return));

                Assert.Equal(new[] { "chien", "Dogue" }, list.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void ContextMenuOffersEditAndDeleteOnlyWithASelection()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("a=1")))
            {
                ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(vocabulary, "cvWords");
                // Calls the menu's Opening handler directly; with no row selected, the test and
                // sort items show and edit and delete are hidden.
                Ui.Call(vocabulary, "cvWords_Opening", menu, new System.ComponentModel.CancelEventArgs());
                Assert.True(menu.Items["testVocabulary"].Available && menu.Items["sortWords"].Available);
                Assert.False(menu.Items["editWord"].Available || menu.Items["deleteWord"].Available);

                Ui.Get<ListView>(vocabulary, "lvWords").Items[0].Selected = true;
                Ui.Call(vocabulary, "cvWords_Opening", menu, new System.ComponentModel.CancelEventArgs());
                Assert.True(menu.Items["editWord"].Available && menu.Items["deleteWord"].Available);
                // With a row selected the menu switches: edit and delete show, and test and
                // descending sort are hidden.
                Assert.False(menu.Items["testVocabulary"].Available || menu.Items["sortWordsDesc"].Available);
            }
        }
    }
}
