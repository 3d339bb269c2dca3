/*
 * Exercises MainWindow's tree fill on folders that each test writes under a fresh directory in the
 * user profile and deletes afterwards. Most tests start a fill through StartFill, pump messages
 * until the scan button is enabled again, and then read the machine node and its single source
 * node. One test calls FillTree directly instead. Label texts come from StringTable.Get, which
 * returns an entry's number as text, so the mode test compares numbers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvolutionMailMigrator;
using Xunit;

namespace Migrator.Tests
{
    public class MainWindowTests : IDisposable
    {
        // Test folders lie in one whose name begins with "tmp", which the scan must not read as a
        // maildir part.
        private readonly string root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            "tmp-migrator-test-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(root);
        }

        /// <summary>
        /// The recursive delete removes every file the test wrote; xUnit calls this after each
        /// test.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Creates any missing parent folders first, so a path like ".Sent/cur/5" needs no setup,
        /// and returns the full path for use as dialog input.
        /// </summary>
        private string Write(string relativePath, string text)
        {
            string path = Path.Combine(root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private static MainWindow Open()
        {
            MainWindow window = new MainWindow();
            // The handle lets the fill's Invoke calls run on this thread.
            Assert.NotEqual(IntPtr.Zero, window.Handle);
            return window;
        }

        // Starts a fill as the window's buttons do and pumps messages until TreeFillCompleted
        // enables the buttons again.
        private static TreeNode Fill(MainWindow window, bool fromMboxFiles)
        {
            window.StartFill(fromMboxFiles);
            Stopwatch clock = Stopwatch.StartNew();
            // The buttons are off while a fill runs, so the loop ends once the fill has completed
            // or fails after 30 seconds; DoEvents lets the fill's Invoke calls run.
            while (!window.scanButton.Enabled)
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "the fill did not complete");
                Application.DoEvents();
            }
            // The expected shape is one machine node named after this computer, holding one source
            // node, which is returned.
            TreeNode machine = Assert.Single(window.treeView1.Nodes.Cast<TreeNode>());
            Assert.Equal(Environment.MachineName, machine.Text);
            return Assert.Single(machine.Nodes.Cast<TreeNode>());
        }

        private static string[] Texts(TreeNode node)
        {
            // The ordinal sort makes the result independent of insertion order; "ALL  4 items"
            // sorts before "All Mail" because 'L' comes before 'l'.
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void ScanShowsMaildirFoldersWithTheirCounts()
        {
            Write("cur/1", "Subject: 1\n");
            Write("cur/2", "Subject: 2\n");
            Write("new/3", "Subject: 3\n");
            Write("tmp/4", "Subject: 4\n");
            Write(".Sent/cur/5", "Subject: 5\n");
            Write("Plain/notes.txt", "notes\n");
            Write("All Mail/cur/6", "Subject: 6\n");
            using (MainWindow window = Open())
            {
                window.textBox1.Text = root;
                TreeNode source = Fill(window, false);

                // The root's files count under ALL, where cur/1, cur/2, new/3 and tmp/4 make 4
                // items, while the root line itself shows 0. ".Sent" loses its dot, and Plain,
                // with no maildir part, shows 0.
                Assert.Equal(root + " 0 items", source.Text);
                Assert.Equal(new[] { "ALL  4 items", "All Mail 1 items", "Plain 0 items", "Sent 1 items" }, Texts(source));
            }
        }

        [Fact]
        public void ScanSplitByFolderShowsEachFolderWithItsAllNode()
        {
            Write("Inbox/cur/1", "Subject: 1\n");
            Write("Inbox/new/2", "Subject: 2\n");
            Write("mbox/Archive/cur/3", "Subject: 3\n");
            Write("Work/backup/cur/4", "Subject: 4\n");
            Write("Workshop/cur/5", "Subject: 5\n");
            using (MainWindow window = Open())
            {
                window.textBox1.Text = root;
                window.splitByFolderCheckBox.Checked = true;
                TreeNode source = Fill(window, false);

                // Split mode drops the mbox level, names Work/backup after Work and keeps Workshop
                // apart from Work; each folder holds only an ALL node, where Inbox's cur plus new
                // give 2.
                Assert.Equal(new[] { "Archive", "Inbox", "Work", "Workshop" }, Texts(source));
                foreach (TreeNode folder in source.Nodes)
                {
                    string expected = folder.Text == "Inbox" ? "ALL  2 items" : "ALL  1 items";
                    Assert.Equal(new[] { expected }, Texts(folder));
                }
            }
        }

        [Fact]
        public void ChosenMboxFilesBecomeNodesUnderTheirFolder()
        {
            string inbox = Write("Inbox.mbox", "From someone@example.org Mon Jan 1 00:00:00 2024\n");
            string index = Write("Inbox.msf", "// index\n");
            using (MainWindow window = Open())
            {
                window.openMBOXFileDialog1.FileName = inbox;
                TreeNode source = Fill(window, true);

                // The source node shows the chosen file's folder with backslashes, and the mbox
                // node shows its base name and is tagged with its full path.
                Assert.Equal(root.Replace('/', '\\'), source.Text);
                TreeNode node = Assert.Single(source.Nodes.Cast<TreeNode>());
                Assert.Equal("Inbox", node.Text);
                Assert.Equal(inbox.Replace('/', '\\'), node.Tag);

                // An .msf index chosen alone yields no nodes.
                window.openMBOXFileDialog1.FileName = index;
                Assert.Empty(Fill(window, true).Nodes);
            }
        }

        [Fact]
        public void ScanOfAMissingFolderShowsTheBarePath()
        {
            string missing = Path.Combine(root, "missing");
            using (MainWindow window = Open())
            {
                window.textBox1.Text = missing;
                TreeNode source = Fill(window, false);

                // A missing folder still gives a source node, which shows the path unchanged and
                // has no children.
                Assert.Equal(missing, source.Text);
                Assert.Empty(source.Nodes);
            }
        }

        [Fact]
        public void StopEndsTheScanBeforeAnyFolder()
        {
            Write("Inbox/cur/1", "Subject: 1\n");
            using (MainWindow window = Open())
            {
                window.textBox1.Text = root;
                // FillTree runs on this thread with the flag already set, so it must return before
                // adding any folder.
                window.strSourceDirectory = root;
                window.stopMigration = true;
                window.FillTree();

                TreeNode source = window.treeView1.Nodes[0].Nodes[0];
                Assert.Empty(source.Nodes);
            }
        }

        [Fact]
        public void ModeShowsItsTexts()
        {
            using (MainWindow window = new MainWindow())
            {
                Label[] labels = { window.modeLabel1, window.modeLabel2, window.modeLabel3, window.modeLabel4, window.modeLabel5 };
                Assert.Equal(new[] { "29278", "29313", "29334", "29357", "29376" }, labels.Select(l => l.Text));

                // Six is the control's maximum; at 6 the first four labels change and the fifth
                // keeps its entry.
                window.modeUpDown.Value = 6;
                Assert.Equal(new[] { "29895", "29910", "29941", "29972", "29376" }, labels.Select(l => l.Text));
            }
        }

        [Fact]
        public void IsFormatSupportedTakesMboxAndSingleMessagesOnly()
        {
            using (MainWindow window = new MainWindow())
            {
                // A file starting with an mbox From line or a Return-Path header is accepted; an
                // ordinary text line or an empty index file is not.
                Assert.True(window.IsFormatSupported(Write("a.mbox", "From someone@example.org Mon Jan 1 00:00:00 2024\nSubject: a\n")));
                Assert.True(window.IsFormatSupported(Write("b.eml", "Return-Path: <someone@example.org>\nSubject: b\n")));
                Assert.False(window.IsFormatSupported(Write("c.txt", "Dear reader: hello\n")));
                Assert.False(window.IsFormatSupported(Write("d.msf", "")));
            }
        }
    }
}
