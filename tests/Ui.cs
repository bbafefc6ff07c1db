using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The windows share Application.OpenForms, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyVocabulary.Tests
{
    /// <summary>
    /// Drives the real windows: answers modal dialogs from a timer and reaches the windows' own
    /// controls and handlers by name.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Runs the action on the next visible window of type T; a modal dialog runs it from its
        /// own message loop.
        /// </summary>
        public static void WhenShown<T>(Action<T> action, Func<T, bool> match = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null)
                    return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with the named button and returns what it said.
        /// </summary>
        public static Func<string> Answer(string button)
        {
            string said = null;
            WhenShown<Popup.CustomMessageBox>(box =>
            {
                said = box.Controls.OfType<Label>().Single().Text;
                Click(box, button);
            });
            return () => said;
        }

        /// <summary>
        /// Answers the next file dialog with the path, as a user types it and confirms.
        /// </summary>
        public static void ChooseFile(string path)
        {
            WhenShown<Form>(dialog =>
            {
                dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            }, form => form.GetType().Name == "DialogForm");
        }

        public static void Click(Control parent, string text)
        {
            All(parent).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        public static string[] Words(Vocabulary vocabulary)
        {
            return Get<ListView>(vocabulary, "lvWords").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Writes a vocabulary file in a new folder with the given word=translation pairs.
        /// </summary>
        public static string WriteVocabulary(params string[] pairs)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "words.xml");
            File.WriteAllText(path, "<DocumentElement>" + string.Concat(pairs.Select(p => p.Split('=')).Select(p =>
                "<VocabularyWord><Word>" + p[0] + "</Word><Translation>" + p[1] + "</Translation></VocabularyWord>")) + "</DocumentElement>");
            return path;
        }

        public static Vocabulary Open(string path)
        {
            Vocabulary vocabulary = new Vocabulary(path);
            vocabulary.Show();
            Application.DoEvents();
            return vocabulary;
        }
    }
}
