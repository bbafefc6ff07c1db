/*
 * Runs a quiz over a shuffled copy of the words. ShowWord shows words[current] and unlocks input,
 * Check compares the answer, counts it, then locks input and hands Enter to Next, and Next moves
 * on or, past the last word, shows the score. The current and correct counters carry the state
 * between clicks. The list must not be empty, since the constructor shows words[0] straight away.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyVocabulary.Popup;

namespace MyVocabulary
{
    /// <summary>
    /// Asks every word of the vocabulary once, in a shuffled order, and counts the translations
    /// that were typed right.
    /// </summary>
    public class VocabularyTest : Form
    {
        private List<VocabularyWord> words;
        private int current = 0;
        private int correct = 0;
        private Label lblWord;
        private Label lblResult;
        private TextBox tbAnswer;
        private Button btnCheck;
        private Button btnNext;

        public VocabularyTest(List<VocabularyWord> words, string filePath)
        {
            Random random = new Random();
            // OrderBy draws one random key per word, and ToList makes a new list, so the caller's
            // list keeps its order.
            this.words = words.OrderBy(word => random.Next()).ToList();

            this.Text = string.Format("Test - {0}", Path.GetFileName(filePath));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(400, 150);

            lblWord = new Label { Location = new Point(12, 12), Size = new Size(376, 20), Font = new Font(this.Font, FontStyle.Bold) };
            tbAnswer = new TextBox { Location = new Point(12, 40), Width = 376 };
            lblResult = new Label { Location = new Point(12, 70), Size = new Size(376, 40) };
            btnCheck = new Button { Text = "Check", Location = new Point(232, 115) };
            btnCheck.Click += new EventHandler(this.btnCheck_Click);
            btnNext = new Button { Text = "Next", Location = new Point(313, 115) };
            btnNext.Click += new EventHandler(this.btnNext_Click);
            this.Controls.AddRange(new Control[] { lblWord, tbAnswer, lblResult, btnCheck, btnNext });

            ShowWord();
        }

        private void ShowWord()
        {
            lblWord.Text = words[current].Word;
            lblResult.Text = string.Empty;
            tbAnswer.Text = string.Empty;
            tbAnswer.Enabled = btnCheck.Enabled = true;
            btnNext.Enabled = false;
            // Enter first checks the answer; the check later moves Enter to Next.
            this.AcceptButton = btnCheck;
            tbAnswer.Focus();
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            string answer = tbAnswer.Text.Trim();
            if (answer.Length == 0)
            {
                new CustomMessageBox("Please type the translation first.", "Empty answer", CustomMessageBoxButtons.OK).ShowDialog(this);
                return;
            }

            // Both sides are trimmed and compared ignoring case in the current culture, so "  DOG
            // " matches "dog".
            bool right = string.Equals(answer, words[current].Translation.Trim(), StringComparison.CurrentCultureIgnoreCase);
            if (right)
                correct++;
            lblResult.Text = string.Format("{0} The translation is: {1}", right ? "Right!" : "Wrong.", words[current].Translation);
            // Locking the box and Check stops the same word from being counted twice.
            tbAnswer.Enabled = btnCheck.Enabled = false;
            btnNext.Enabled = true;
            this.AcceptButton = btnNext;
            btnNext.Focus();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            current++;
            // After the last word current equals Count, so ShowWord is not called and words is not
            // indexed past its end; three words end with a score such as "2 of 3 correct".
            if (current < words.Count)
            {
                ShowWord();
                return;
            }

            lblWord.Text = "The test is over.";
            lblResult.Text = string.Format("{0} of {1} correct", correct, words.Count);
            btnNext.Enabled = false;
        }
    }
}
