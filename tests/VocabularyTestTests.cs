/*
 * Opens the quiz from a loaded vocabulary and answers it from inside its window, then closes it
 * and checks the title and the final score.
 */
using System.Windows.Forms;
using Xunit;

namespace MyVocabulary.Tests
{
    public class VocabularyTestTests
    {
        [Fact]
        public void ATestOfEveryWordEndsWithTheScore()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("chien=dog", "chat=cat", "oiseau=bird")))
            {
                string title = null, score = null;
                Ui.WhenShown<VocabularyTest>(test =>
                {
                    title = test.Text;
                    for (int i = 0; i < 3; i++)
                    {
                        string word = Ui.Get<Label>(test, "lblWord").Text;
                        // The order is shuffled, so each answer is picked by the word shown; "
                        // DOG " and "cat" count and "fish" does not, giving 2 of 3.
                        Ui.Get<TextBox>(test, "tbAnswer").Text = word == "chien" ? "  DOG " : word == "chat" ? "cat" : "fish";
                        Ui.Click(test, "Check");
                        Ui.Click(test, "Next");
                    }
                    score = Ui.Get<Label>(test, "lblResult").Text;
                    test.Close();
                });
                Ui.Get<ToolStripButton>(vocabulary, "btnTest").PerformClick();

                Assert.Contains("words.xml", title);
                Assert.Equal("2 of 3 correct", score);
            }
        }

        [Fact]
        public void AnEmptyAnswerIsRefusedAndCountsForNothing()
        {
            using (Vocabulary vocabulary = Ui.Open(Ui.WriteVocabulary("chien=dog")))
            {
                string refused = null, score = null;
                Ui.WhenShown<VocabularyTest>(test =>
                {
                    // An empty box makes Check show a message; answering it with OK leaves the
                    // word unanswered and uncounted, so the later right answer yields 1 of 1.
                    var said = Ui.Answer("OK");
                    Ui.Click(test, "Check");
                    refused = said();
                    Ui.Get<TextBox>(test, "tbAnswer").Text = "dog";
                    Ui.Click(test, "Check");
                    // With one word, the first Next goes past the end and shows the score.
                    Ui.Click(test, "Next");
                    score = Ui.Get<Label>(test, "lblResult").Text;
                    test.Close();
                });
                Ui.Get<ToolStripButton>(vocabulary, "btnTest").PerformClick();

                Assert.Equal("Please type the translation first.", refused);
                Assert.Equal("1 of 1 correct", score);
            }
        }
    }
}
