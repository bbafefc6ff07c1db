/*
 * Builds a word-entry dialog in code: AddField stacks a caption and a text box per field, moving a
 * running top coordinate down, and the Save and Cancel buttons and the client height are placed
 * from where that coordinate ends. Save refuses a blank word or translation; otherwise it copies
 * the five boxes into a new VocabularyWord in VocabWord, calls the caller's handler with this form
 * as sender, and closes. Mode only picks the title here, and the handler reads the result through
 * the sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyVocabulary.Popup;

namespace MyVocabulary
{
    /// <summary>
    /// Dialog that adds a word to the vocabulary or edits one. Save hands the typed word to the
    /// caller's handler, with this window as the sender.
    /// </summary>
    public class AddWord : Form
    {
        public enum AddWordWindowMode
        {
            Add,
            Edit
        }

        private EventHandler dataSaved;
        /// <summary>
        /// Top edge for the next row; AddField advances it by the field's height plus 8, so a
        /// multiline field placed at 100 moves it to 168.
        /// </summary>
        private int nextFieldTop = 12;
        private TextBox tbWord;
        private TextBox tbTranslation;
        private TextBox tbPartOfSpeech;
        private TextBox tbExamples;
        private TextBox tbRemarks;

        public AddWordWindowMode Mode { get; private set; }

        public VocabularyWord VocabWord { get; private set; }

        public AddWord(AddWordWindowMode mode, EventHandler dataSaved)
            : this(mode, dataSaved, new VocabularyWord())
        {
        }

        public AddWord(AddWordWindowMode mode, EventHandler dataSaved, VocabularyWord word)
        {
            this.Mode = mode;
            this.dataSaved = dataSaved;
            this.Text = mode == AddWordWindowMode.Add ? "Add word" : "Edit word";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;

            // Rows appear in call order, so reordering these calls reorders the dialog.
            tbWord = AddField("Word", word.Word, false);
            tbTranslation = AddField("Translation", word.Translation, false);
            tbPartOfSpeech = AddField("Part of speech", word.PartOfSpeech, false);
            tbExamples = AddField("Examples", word.Examples, true);
            tbRemarks = AddField("Remarks", word.Remarks, true);

            // Both buttons sit just below the last field; with the default 75-pixel button width,
            // Save spans 254 to 329 and Cancel starts at 335.
            Button btnSave = new Button { Text = "Save", Location = new Point(254, nextFieldTop) };
            btnSave.Click += new EventHandler(this.btnSave_Click);
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(335, nextFieldTop), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnSave);
            this.Controls.Add(btnCancel);
            // Enter clicks Save, except inside the multiline boxes, where AcceptsReturn keeps
            // Enter as a new line.
            this.AcceptButton = btnSave;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(422, nextFieldTop + 35);
        }

        private TextBox AddField(string caption, string value, bool multiline)
        {
            this.Controls.Add(new Label { Text = caption, Location = new Point(12, nextFieldTop + 3), AutoSize = true });
            TextBox field = new TextBox { Location = new Point(110, nextFieldTop), Width = 300, Multiline = multiline, AcceptsReturn = multiline, Text = value };
            if (multiline)
            {
                field.Height = 60;
                field.ScrollBars = ScrollBars.Vertical;
            }
            this.Controls.Add(field);
            nextFieldTop += field.Height + 8;
            return field;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The vocabulary drops entries whose word or translation is blank, so they are refused here.
            if (string.IsNullOrEmpty(tbWord.Text.Trim()) || string.IsNullOrEmpty(tbTranslation.Text.Trim()))
            {
                new CustomMessageBox("Please fill in both the word and its translation.", "Missing data", CustomMessageBoxButtons.OK).ShowDialog(this);
                return;
            }

            // This is a new object, not the one given to the constructor, and it holds the texts
            // untrimmed; only the check above trims.
            this.VocabWord = new VocabularyWord
            {
                Word = tbWord.Text,
                Translation = tbTranslation.Text,
                PartOfSpeech = tbPartOfSpeech.Text,
                Examples = tbExamples.Text,
                Remarks = tbRemarks.Text
            };
            // dataSaved must not be null, and it runs before Close so it can read VocabWord from
            // the sender while the form is still open.
            dataSaved(this, EventArgs.Empty);
            this.Close();
        }
    }
}
