using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanlaRio
{
    /// <summary>
    /// Says that the update is under way while ZipDownloader downloads the zip into the current
    /// folder, unpacks it there and starts the program again.
    /// </summary>
    class frmMain : Form
    {
        private ZipDownloader downloader;

        public frmMain(string url)
        {
            this.Text = "Provet integration Updater";
            this.ClientSize = new Size(320, 80);
            Label label = new Label();
            label.Text = "Updating, please wait...";
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(label);
            downloader = new ZipDownloader(url, Directory.GetCurrentDirectory());
        }
    }
}
