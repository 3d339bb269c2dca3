using System;
using System.IO;
using EvolutionMailMigrator;
using Xunit;

namespace Migrator.Tests
{
    public class MainWindowTests : IDisposable
    {
        // Test folders lie under the home folder: a path part named cur, new or tmp, as the
        // temporary folder is, would make the scan read every folder as a maildir part.
        private readonly string root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
            "migrator-test-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Write(string relativePath, string text)
        {
            string path = Path.Combine(root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void IsFormatSupportedTakesMboxAndSingleMessagesOnly()
        {
            using (MainWindow window = new MainWindow())
            {
                Assert.True(window.IsFormatSupported(Write("a.mbox", "From someone@example.org Mon Jan 1 00:00:00 2024\nSubject: a\n")));
                Assert.True(window.IsFormatSupported(Write("b.eml", "Return-Path: <someone@example.org>\nSubject: b\n")));
                Assert.False(window.IsFormatSupported(Write("c.txt", "Dear reader: hello\n")));
                Assert.False(window.IsFormatSupported(Write("d.msf", "")));
            }
        }
    }
}
