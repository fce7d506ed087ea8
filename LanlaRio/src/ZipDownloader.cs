/*
 * Downloads a zip from a URL to upd.zip in the working directory, unpacks it into a target folder,
 * deletes the archive, then starts IxvatroIPProvet.exe and exits this process. The constructor
 * starts the download, so creating an instance is the whole call, and the rest runs from the
 * WebClient completion callback.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace LanlaRio
{
    class ZipDownloader
    {
        private string current_url = "";

        private string current_file = "";

        private string extract_Path = "";

        public bool updateComplete = true;

        public ZipDownloader(string url, string extractPath)
        {
            string[] urlparts = url.Split('/');
            current_file = urlparts[urlparts.Length - 1];
            current_url = url.Replace(current_file, "");
            extract_Path = extractPath;
            downloadUpdate();
        }

        // download and save
        private void downloadUpdate()
        {
            try
            {
                WebClient downloader = new WebClient();
                downloader.DownloadProgressChanged += DownloadProgressCallback;
                downloader.DownloadFileCompleted += DownloadFileCallBack;
                downloader.DownloadFileAsync(new Uri(current_url + current_file), "upd.zip");
            }
            catch (Exception) { }
        }

        private void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e) { }

        // download completed
        private void DownloadFileCallBack(object sender, AsyncCompletedEventArgs c)
        {
            extractUpdate(c.Error);
        }

        // extract zip, delete it and restart the application; a failed download or unpacking is
        // shown before the restart
        private void extractUpdate(Exception downloadError)
        {
            try
            {
                // Rethrowing the download error sends it to the same message as an extraction
                // failure, and the restart step below still runs either way.
                if (downloadError != null)
                    throw downloadError;
                FastZip zip = new FastZip();
                zip.ExtractZip("upd.zip", extract_Path, "");

                FileInfo file = new FileInfo("upd.zip");
                if ((file.Attributes & FileAttributes.ReadOnly) > 0)
                {
                    // A read-only file cannot be deleted, so the flag is cleared first;
                    // subtracting the flag is correct only because the check above shows the bit
                    // is set.
                    file.Attributes -= FileAttributes.ReadOnly;
                }
                file.Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Update failed: " + ex.Message);
            }

            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "IxvatroIPProvet.exe";
                p.StartInfo.Arguments = "";
                p.Start();
                // Exit is reached only if Start succeeded; if launching fails, the exception is
                // swallowed and this process keeps running.
                Environment.Exit(0);
            }
            catch (Exception)
            { }
        }        
    }

}
