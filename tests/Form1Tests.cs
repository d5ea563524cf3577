/*
 * Tests Form1, whose construction runs a zip-file, zip-folder or unzip operation and then shows a
 * modal box whose caption reports the outcome. Each test builds inputs in its own temporary folder
 * and runs an operation through Caption, which closes the box and returns its caption. The test
 * then checks that caption and the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono crashes when driven from two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Unzip.Tests
{
    public class Form1Tests : IDisposable
    {
        const string Failed = "فشلت العملية";
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own empty random
        /// folder, which Dispose removes recursively.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // Starts the work, dismisses the modal box it shows and returns that box's caption.
        static string Caption(Action start)
        {
            string caption = null;
            using (var timer = new Timer { Interval = 100 })
            {
                // The modal box runs its own message loop, so this Tick still fires every 100 ms
                // while start is blocked. It takes the first open form that is not a Form1. If no
                // box ever opens, caption stays null.
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => !(form is Form1));
                    if (box == null) return;
                    caption = box.Text;
                    box.Close();
                };
                timer.Start();
                start();
            }
            return caption;
        }

        static string Run(string operation, string source, string dest, string pwd)
        {
            return Caption(() => new Form1(operation, source, dest, pwd).Dispose());
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void StartRunsTheOperationAndReturnsWhenTheFormCloses()
        {
            string zip = Path.Combine(dir, "a.zip");
            string[] args = { "ZipFile", Write("a.txt", "a"), zip, "pw" };
            // Goes through Main, whose Application.Run returns only after the form closes. The
            // ZipFile caption is expected to carry a leading space, unlike the ZipFolder one.
            Assert.Equal(" تم الضغط", Caption(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args })));
            Assert.True(File.Exists(zip));
        }

        [Fact]
        public void ZipFolderThenUnZipGivesBackNamesAndContents()
        {
            Write("src/ملف.txt", "نص");
            Write("src/sub/b.txt", "b");
            string zip = Path.Combine(dir, "src.zip");
            Assert.Equal("تم الضغط", Run("ZipFolder", Path.Combine(dir, "src"), zip, "pw"));
            Assert.Equal("تم الفك", Run("UnZip", zip, Path.Combine(dir, "out"), "pw"));
            Assert.Equal("نص", File.ReadAllText(Path.Combine(dir, "out", "ملف.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(dir, "out", "sub", "b.txt")));
        }

        [Fact]
        public void ZipFilePutsTheEntryAtTheRoot()
        {
            string zip = Path.Combine(dir, "b.zip");
            Assert.Equal(" تم الضغط", Run("ZipFile", Write("src/sub/b.txt", "b"), zip, "pw"));
            // Reads the archive back to check that the entry keeps no source folder path.
            using (var archive = Ionic.Zip.ZipFile.Read(zip))
                Assert.Equal(new[] { "b.txt" }, archive.EntryFileNames.ToArray());
        }

        [Fact]
        public void FailuresShowTheFailureBox()
        {
            string zip = Path.Combine(dir, "a.zip");
            Assert.Equal(" تم الضغط", Run("ZipFile", Write("a.txt", "a"), zip, "pw"));
            Assert.Equal(Failed, Run("ZipFolder", Path.Combine(dir, "missing"), Path.Combine(dir, "b.zip"), "pw"));
            Assert.Equal(Failed, Run("ZipFile", Path.Combine(dir, "missing.txt"), Path.Combine(dir, "c.zip"), "pw"));
            // The archive's only entry, a.txt, already exists in dir, and this extraction is
            // expected to fail.
            Assert.Equal(Failed, Run("UnZip", zip, dir, "pw"));
            // The same archive with the wrong password must also fail.
            Assert.Equal(Failed, Run("UnZip", zip, Path.Combine(dir, "wrong"), "bad"));
        }
    }
}
