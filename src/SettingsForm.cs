/*
 * Runs from the tray, changing the desktop wallpaper to the image named on the Bing home page. The
 * designer's timer fires `CheckBingAndGetImage` every 3,600,000 ms (one hour). Each check scrapes
 * the image path from the page HTML, compares it with the last path stored under the registry key
 * `Bingrounder`, and sets the wallpaper only when it differs. The form shows the stored settings;
 * OK writes them to that key and to the Windows Run key. Minimizing hides the form, and any close
 * asks for confirmation.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Bingrounder
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// True while paused; only the pause menu item flips it, together with the timer's state
        /// and the item's text.
        /// </summary>
        private bool _bingrounderStopped = false;

        public SettingsForm()
        {
            InitializeComponent();
            Styles.Items.Add(Wallpaper.Style.Centered);
            Styles.Items.Add(Wallpaper.Style.Stretched);
            Styles.Items.Add(Wallpaper.Style.Tiled);
            // The default that Program stores is selected until loadSettings finds the stored
            // style, so OK always has a style to store.
            Styles.SelectedItem = Wallpaper.Style.Stretched;
        }

        /// <summary>
        /// Settings are reloaded on each opening, so the controls match the registry even after an
        /// earlier edit was abandoned.
        /// </summary>
        private void Systray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            loadSettings();
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Cursor = Cursors.Default;
        }

        private void BingPoller_Tick(object sender, EventArgs e)
        {
            CheckBingAndGetImage();
        }

        /// <summary>
        /// The image's `LocalPath` is compared with `CurrentBingImage`, so a page that still names
        /// the same image leaves the wallpaper alone. The style is stored as the enum's integer
        /// text, so it is parsed back and cast. Only `WebException` is caught, which also covers
        /// the page-format failures raised in `GetBingImageUrl`.
        /// </summary>
        public void CheckBingAndGetImage()
        {
            try
            {
                Uri bingImage = GetBingImageUrl();
                RegistryHelper helper = new RegistryHelper("Bingrounder");

                if (helper["CurrentBingImage"].ToString() != bingImage.LocalPath)
                {
                    helper["CurrentBingImage"] = bingImage.LocalPath;
                    Wallpaper.Set(bingImage, (Wallpaper.Style)int.Parse(helper["Style"].ToString()));
                }
            }
            catch (WebException)
            {
                Systray.ShowBalloonTip(10000, "Could Not Connect", "Could not connect to Bing. Please check your internet connection.", ToolTipIcon.Error);
            }
        }

        private Uri GetBingImageUrl()
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create("http://www.bing.com");
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // Closing the reader also when reading or parsing fails frees the connection for the
            // next check.
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string html = reader.ReadToEnd();

                // A page without the image's script, such as a network's sign-in page, fails like a
                // lost connection, so the callers show their balloon and the program goes on.
                if (html.IndexOf("g_img={url:") < 0)
                {
                    throw new WebException("The page names no image of the day.");
                }

                // The +12 skips the 11 marker characters plus the character after them. Dropping
                // backslashes turns escaped `\/` into `/`. For example,
                // `g_img={url:"\/a\/x.jpg",...` becomes `/a/x.jpg",...`.
                var img = html.Substring(html.IndexOf("g_img={url:") + 12).Replace(@"\", string.Empty);

                if (img.IndexOf(".jpg") < 0)
                {
                    throw new WebException("The page names no image of the day.");
                }

                // The +4 keeps `.jpg` itself: `/a/x.jpg",...` gives `/a/x.jpg`.
                var imgpath = img.Substring(0, img.IndexOf(".jpg") + 4);

                // The scraped path is relative to the site, so the host is put in front of it.
                return new Uri("http://www.bing.com" + imgpath);
            }
        }

        /// <summary>
        /// Checking the box opens the folder dialog at once. Cancelling it keeps the earlier text
        /// but still shows the box. Unchecking hides the box and button without clearing the text.
        /// </summary>
        private void SaveLocally_CheckedChanged(object sender, EventArgs e)
        {
            if (SaveLocally.Checked && SaveBingFolderDialog.ShowDialog(this) == DialogResult.OK)
            {
                SaveBingFolder.Text = SaveBingFolderDialog.SelectedPath;
            }
            SaveBingFolder.Visible = SaveLocally.Checked;
            FolderBrowse.Visible = SaveLocally.Checked;
        }

        /// <summary>
        /// Resuming restarts the timer and checks at once, instead of waiting up to an hour for the
        /// next tick.
        /// </summary>
        private void pauseBingrounderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_bingrounderStopped == true)
            {
                this.pauseBingrounderToolStripMenuItem.Text = "Pause &Bingrounder";
                _bingrounderStopped = false;
                this.BingPoller.Start();
                CheckBingAndGetImage();
            }
            else
            {
                this.pauseBingrounderToolStripMenuItem.Text = "Start &Bingrounder";
                _bingrounderStopped = true;
                this.BingPoller.Stop();
            }
        }

        /// <summary>
        /// The Exit menu item and the window's close button both end up here. Cancel keeps the form
        /// and tray icon alive.
        /// </summary>
        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = MessageBox.Show("Are you sure you want to exit Bingrounder?", "Are You Sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void editPreferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            loadSettings();
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        /// <summary>
        /// Minimizing hides the form, so it is left only in the tray until reopened from there.
        /// </summary>
        private void SettingsForm_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Saves every control to the registry, updates the Run key, then sets the wallpaper at
        /// once without consulting or updating `CurrentBingImage`.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                RegistryHelper helper = new RegistryHelper("Bingrounder");

                // The style is stored as the enum's integer text, the form that `loadSettings` and
                // `CheckBingAndGetImage` parse.
                helper["Style"] = ((int)(Wallpaper.Style)Styles.SelectedItem).ToString();
                helper["RunAtStartup"] = RunStartup.Checked.ToString();
                helper["SaveLocally"] = SaveLocally.Checked.ToString();
                if (SaveLocally.Checked)
                {
                    helper["BingImagePath"] = SaveBingFolder.Text;
                }
                else
                {
                    helper["BingImagePath"] = string.Empty;
                }

                if (RunStartup.Checked)
                {
                    RegistryKey runKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);

                    runKey.SetValue("Bingrounder", Application.ExecutablePath);
                    runKey.Close();
                }
                else
                {
                    RegistryKey runKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);

                    // Passing false makes deletion of a missing value a no-op instead of an
                    // exception.
                    runKey.DeleteValue("Bingrounder", false);
                    runKey.Close();
                }

                Uri bingImage = GetBingImageUrl();
                Wallpaper.Set(bingImage, (Wallpaper.Style)int.Parse(helper["Style"].ToString()));

                this.Hide();
            }
            catch (WebException)
            {
                Systray.ShowBalloonTip(10000, "Could Not Connect", "Could not connect to Bing. Please check your internet connection.", ToolTipIcon.Error);
                this.Hide();
            }

            this.Cursor = Cursors.Default;
        }

        private void loadSettings()
        {
            Cursor.Current = Cursors.WaitCursor;
            RegistryHelper helper = new RegistryHelper("Bingrounder");

            // Items are matched by their integer text. If none match, the selection made in the
            // constructor stays.
            for (int i = 0; i < this.Styles.Items.Count; i++)
            {
                if (((int)(Wallpaper.Style)Styles.Items[i]).ToString() == helper["Style"].ToString())
                {
                    this.Styles.SelectedIndex = i;
                    break;
                }
            }
            RunStartup.Checked = bool.Parse(helper["RunAtStartup"].ToString());
            // Setting `Checked` here raises `SaveLocally_CheckedChanged` when the value changes,
            // so the folder dialog can open during loading. The text is then overwritten with the
            // stored path below.
            SaveLocally.Checked = bool.Parse(helper["SaveLocally"].ToString());

            if (SaveLocally.Checked)
            {
                FolderBrowse.Visible = true;
                SaveBingFolder.Visible = true;
                SaveBingFolder.Text = helper["BingImagePath"].ToString();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lets the user change the folder without unchecking and rechecking the box. A cancelled
        /// dialog keeps the current text.
        /// </summary>
        private void FolderBrowse_Click(object sender, EventArgs e)
        {
            if (SaveBingFolderDialog.ShowDialog(this) == DialogResult.OK)
            {
                SaveBingFolder.Text = SaveBingFolderDialog.SelectedPath;
            }
        }
    }
}
