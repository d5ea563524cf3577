/*
 * Runs one archive operation chosen by the caller's arguments with the Ionic.Zip library, then
 * closes its window. All the work happens in the constructor, before the form is shown.
 * "ZipFolder" and "ZipFile" build a new archive at Dest from Source, and any other Operation value
 * extracts the Source archive into Dest. Pwd is applied in every case, and each outcome is
 * reported in a message box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;


namespace Unzip
{
    public partial class Form1 : Form
    {
        
        
        public Form1(string Operation,string Source,string Dest,string Pwd)
        {
            InitializeComponent();
            // Operation names must match exactly; any other string, including null, falls through
            // to extraction.
            switch (Operation)
            {
                case "ZipFolder":
                    try
                    {
                        ZipFolder(Source, Dest, Pwd);
                    }
                    catch (Exception ex)
                    {

                        // Exceptions are shown by their message and not rethrown, so the form is
                        // still created and then closed on Load.
                        MessageBox.Show(ex.Message.ToString(), "فشلت العملية", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    break;
                case "ZipFile":

                    try
                    {
                        ZipFile(Source, Dest, Pwd);
                    }
                    catch (Exception ex)
                    {

                        MessageBox.Show(ex.Message.ToString(), "فشلت العملية", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    
                    break;
                default:
                    try
                    {
                        UnZipMe(Source, Dest, Pwd);
                    }
                    catch (Exception ex)
                    {

                        MessageBox.Show(ex.Message.ToString(), "فشلت العملية", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
            }
           
        }
        private void CloseAll()
        {
            this.Close();

        }
        void ZipFolder(string srcPath, string dst, string pwd)
        {
            using (var zip = new Ionic.Zip.ZipFile(System.Text.Encoding.UTF8))
            {
                
                zip.Password = pwd;
                // Entry names are always written as UTF-8 rather than only when needed.
                zip.AlternateEncoding = System.Text.Encoding.UTF8;
                zip.AlternateEncodingUsage = ZipOption.Always;
                
                zip.AddDirectory(srcPath);
                zip.Save(dst);
                MessageBox.Show("تم ضغط المجلد المطلوب بنجاح", "تم الضغط", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        void ZipFile(string srcPath, string dst, string pwd)
        {
             
            using (var zip = new Ionic.Zip.ZipFile(System.Text.Encoding.UTF8))
            {
                zip.Password = pwd;
                zip.AlternateEncoding = System.Text.Encoding.UTF8;
                zip.AlternateEncodingUsage = ZipOption.Always;
                // Renaming the entry puts it at the archive root, so C:\data\a.txt is stored as
                // a.txt.
                zip.AddFile(srcPath).FileName = Path.GetFileName(srcPath);

                zip.Save(dst);
                MessageBox.Show("تم ضغط الملف المطلوب بنجاح", " تم الضغط", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        void UnZipMe(string zipPath, string extractPath, string pwd)
        {
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(zipPath))
            {
                zip.Password = pwd;
                zip.Encryption = Ionic.Zip.EncryptionAlgorithm.PkzipWeak;
                zip.StatusMessageTextWriter = System.Console.Out;
                // Throw makes extraction fail if a target file already exists, and the
                // constructor's catch reports it.
                zip.ExtractAll(extractPath, ExtractExistingFileAction.Throw);
            }
            // Shown after the archive is disposed, and skipped if extraction threw.
            MessageBox.Show("تم فك ضغط الملف المطلوب بنجاح", "تم الفك", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Closing during Load ends the form right after the constructor's work, so only the
            // message boxes are seen.
            CloseAll();
            
        }

    }
}
