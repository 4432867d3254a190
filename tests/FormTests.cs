/*
 * Drives the form in-process through its buttons, drag events and close event, and as a child
 * process, checking the files under a fresh temporary folder after each spill or undo. Each test
 * builds its tree with Make, shows the form so Load runs, acts through Spill or other controls,
 * and compares the sorted listing from Tree; Dispose then removes the folder.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ぶちまける.Tests
{
    public class FormTests : System.IDisposable
    {
        /// <summary>
        /// A new random folder under the temp path for each test instance, so tests never share
        /// files.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            if (Directory.Exists(root)) Directory.Delete(root, true);
        }

        // Makes folders (names ending in /) and files under root; returns the full path of the first.
        string Make(params string[] names)
        {
            foreach (var name in names)
            {
                var path = Path.Combine(root, name);
                if (name.EndsWith("/")) Directory.CreateDirectory(path);
                else { Directory.CreateDirectory(Path.GetDirectoryName(path)); File.WriteAllText(path, name); }
            }
            // Trimming the slash lets a folder given first come back as a plain path, so "p/b/"
            // gives root/p/b.
            return Path.Combine(root, names[0]).TrimEnd('/');
        }

        string[] Tree()
        {
            // Paths are cut to start below root, as in "/p/f.txt", and sorted ordinally so
            // listings compare in a fixed order.
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories).Select(p => p.Substring(root.Length)).OrderBy(p => p, System.StringComparer.Ordinal).ToArray();
        }

        static T Shown<T>(T form) where T : Form
        {
            // Showing raises Load, which sets ComboBox1 to index 1, so spills put the text in
            // front of names unless a test changes it.
            form.Show();
            return form;
        }

        static void Spill(ぶちまける form, string path)
        {
            form.TextBox1.Text = path;
            // Going through Button1 keeps its Directory.Exists check and its new undo step, as for
            // a user click.
            form.Button1.PerformClick();
        }

        [Fact]
        public void SpillByPathAndButton()
        {
            var a = Make("p/a/f.txt", "p/a/b/", "p/f.txt");
            using (var form = Shown(new ぶちまける()))
            {
                Spill(form, Path.GetDirectoryName(a));
                Assert.Equal(new[] { "/p", "/p/If.txt", "/p/b", "/p/f.txt" }, Tree());
                Assert.Equal("aをぶちまけました。", form.Label3.Text);
                Assert.True(form.Button2.Enabled);
            }
        }

        [Fact]
        public void UndoRestoresEachSpillInTurn()
        {
            var a = Path.GetDirectoryName(Make("p/a/f.txt", "p/a/b/", "p/f.txt", "p/c/f.txt", "p/d/e/", "p/d/f.txt"));
            var first = Tree();
            using (var form = Shown(new ぶちまける()))
            using (var okMessages = new Timer { Interval = 100, Enabled = true })
            {
                var messages = 0;
                // Every 100 ms any open form other than the main one, such as the error box from a
                // failed move, is counted and closed, so the modal box cannot stall the test.
                okMessages.Tick += (s, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray()) { messages++; box.Close(); } };
                Spill(form, a);
                var second = Tree();
                // Here f.txt clashes with both p/f.txt and p/If.txt, so the prefix grows to II and
                // the file becomes p/IIf.txt.
                Spill(form, Path.Combine(root, "p", "c"));
                var third = Tree();
                // With no suffix, f.txt can't be renamed: its move fails after e/ has moved, and undo takes back e/ alone.
                form.TextBox2.Text = "";
                Spill(form, Path.Combine(root, "p", "d"));
                Assert.Equal(1, messages);
                form.Button2.PerformClick();
                Assert.Equal(third, Tree());
                // Undo takes the newest step and replays its records backwards, so restoring c
                // recreates the deleted folder before IIf.txt moves back into it.
                form.Button2.PerformClick();
                Assert.Equal(second, Tree());
                Assert.True(form.Button2.Enabled);
                form.Button2.PerformClick();
                Assert.Equal(first, Tree());
                // Removing the last step leaves the undo list empty, which disables the button.
                Assert.False(form.Button2.Enabled);
            }
        }

        /// <summary>
        /// Exposes the protected OnDragEnter and OnDragDrop so drag events can be raised without a
        /// real drag.
        /// </summary>
        class DropForm : ぶちまける
        {
            public DragDropEffects EnterEffect(IDataObject data)
            {
                // The effect starts as None and the form's DragEnter handler sets All only when
                // file-drop data is present.
                var e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                OnDragEnter(e);
                return e.Effect;
            }

            public void Drop(IDataObject data)
            {
                OnDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
            }
        }

        [Fact]
        public void DropSpillsEachFolderAsItsOwnUndoStep()
        {
            var a = Path.GetDirectoryName(Make("p/a/f.txt", "q/c/g.txt"));
            var c = Path.Combine(root, "q", "c");
            var files = new DataObject(DataFormats.FileDrop, new[] { a, c });
            using (var form = Shown(new DropForm()))
            {
                Assert.Equal(DragDropEffects.All, form.EnterEffect(files));
                Assert.Equal(DragDropEffects.None, form.EnterEffect(new DataObject(DataFormats.Text, "x")));
                // Each dropped folder gets its own undo list, so one undo restores only q/c and
                // the button stays enabled for p/a.
                form.Drop(files);
                Assert.Equal(new[] { "/p", "/p/f.txt", "/q", "/q/g.txt" }, Tree());
                form.Button2.PerformClick();
                Assert.Equal(new[] { "/p", "/p/f.txt", "/q", "/q/c", "/q/c/g.txt" }, Tree());
                Assert.True(form.Button2.Enabled);
            }
        }

        [Fact]
        public void CommandLineFolderIsSpilledOnYes()
        {
            var a = Path.GetDirectoryName(Make("p/a/f.txt"));
            var exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ぶちまける.exe");
            // Runs the built program as a separate process, because Load reads folders from the
            // real command line and asks with a modal Yes/No box.
            using (var app = System.Diagnostics.Process.Start("mono", "\"" + exe + "\" \"" + a + "\""))
            {
                try
                {
                    // xdotool blocks until a visible window named exactly Yes appears, then
                    // focuses it and presses Return; the test allows this 60 s.
                    using (var yes = System.Diagnostics.Process.Start("xdotool", "search --sync --onlyvisible --name ^Yes$ windowfocus %1 key Return"))
                        Assert.True(yes.WaitForExit(60000), "no confirmation dialog");
                    // Polls up to 100 times at 100 ms, about 10 s, for the spill to remove a.
                    for (int i = 0; i < 100 && Directory.Exists(a); i++) System.Threading.Thread.Sleep(100);
                    Assert.Equal(new[] { "/p", "/p/f.txt" }, Tree());
                }
                finally
                {
                    // The form stays open after spilling, so the process is killed in every case.
                    app.Kill();
                }
            }
        }

        [Fact]
        public void ClosingWritesOrRemovesTheRightClickEntry()
        {
            // Any existing command value is kept so the finally block can write it back.
            var command = Registry.ClassesRoot.OpenSubKey(@"Directory\shell\ぶちまける\command");
            var before = command?.GetValue("");
            command?.Close();
            try
            {
                using (var form = Shown(new ぶちまける()))
                {
                    form.RadioButton1.Checked = true;
                    // Closing raises FormClosed, which writes the key because RadioButton1 is
                    // checked.
                    form.Close();
                }
                using (var key = Registry.ClassesRoot.OpenSubKey(@"Directory\shell\ぶちまける\command"))
                    Assert.Equal("\"" + Application.ExecutablePath + "\" %1", key.GetValue(""));
                using (var form = Shown(new ぶちまける()))
                {
                    form.RadioButton2.Checked = true;
                    form.Close();
                }
                Assert.Null(Registry.ClassesRoot.OpenSubKey(@"Directory\shell\ぶちまける"));
            }
            finally
            {
                // The entry is removed whatever the outcome, and the earlier command value, if
                // there was one, is written back.
                Registry.ClassesRoot.DeleteSubKeyTree(@"Directory\shell\ぶちまける", false);
                if (before != null)
                    using (var key = Registry.ClassesRoot.CreateSubKey(@"Directory\shell\ぶちまける\command"))
                        key.SetValue("", before);
            }
        }

        [Fact]
        public void SuffixTextTakesFolderNameAndRepeatsOnSecondCollision()
        {
            var a = Path.GetDirectoryName(Make("p/a/f.txt", "p/a/b/", "p/b/", "p/f.txt", "p/f_a.txt"));
            using (var form = Shown(new ぶちまける()))
            {
                form.ComboBox1.SelectedIndex = 0;
                form.TextBox2.Text = "_#DIR#";
                Spill(form, a);
                // Index 0 appends the text and #DIR# becomes the spilled folder's name, so the
                // suffix is _a: b becomes b_a, while f.txt clashes with f.txt and then f_a.txt, so
                // the suffix doubles to _a_a before the extension.
                Assert.Equal(new[] { "/p", "/p/b", "/p/b_a", "/p/f.txt", "/p/f_a.txt", "/p/f_a_a.txt" }, Tree());
            }
        }

        [Fact]
        public void CheckBoxesKeepEmptiedFolderOrSpillAllContents()
        {
            var a = Path.GetDirectoryName(Make("p/a/f.txt", "q/a/b/g.txt", "q/a/f.txt"));
            using (var form = Shown(new ぶちまける()))
            {
                form.CheckBox1.Checked = false;
                // With CheckBox1 off, p/a stays behind empty.
                Spill(form, a);
                form.CheckBox1.Checked = true;
                form.CheckBox2.Checked = true;
                // With CheckBox2 on, b is opened first, moving g.txt up into q/a and deleting b;
                // q/a's files are listed only after that, so g.txt goes on to q along with f.txt.
                Spill(form, Path.Combine(root, "q", "a"));
                Assert.Equal(new[] { "/p", "/p/a", "/p/f.txt", "/q", "/q/f.txt", "/q/g.txt" }, Tree());
            }
        }

        [Fact]
        public void MissingPathChangesNothing()
        {
            Make("p/a/f.txt");
            using (var form = Shown(new ぶちまける()))
            {
                // Button1 ignores a path that is not an existing folder, so no undo step is added
                // and the button stays disabled.
                Spill(form, Path.Combine(root, "p", "none"));
                Assert.Equal(new[] { "/p", "/p/a", "/p/a/f.txt" }, Tree());
                Assert.False(form.Button2.Enabled);
            }
        }
    }
}
