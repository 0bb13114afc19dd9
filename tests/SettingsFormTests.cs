/*
 * Drives SettingsForm inside the test process. Each test gets a new instance, and with it a new
 * local site, default settings written to the shared registry, the temporary wallpaper removed and
 * a shown form. Controls are found by name, private fields are reached by reflection, and buttons
 * and menu items are pressed with PerformClick. Assertions read back the program's registry
 * values, the desktop style values and the wallpaper file.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

// The tests share one registry, one wallpaper file and the default proxy.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bingrounder.Tests
{
    public class SettingsFormTests : IDisposable
    {
        /// <summary>
        /// This is the path Wallpaper.Set writes, so whether the file exists shows whether a
        /// wallpaper was set.
        /// </summary>
        private static readonly string WallpaperFile = Path.Combine(Path.GetTempPath(), "wallpaper.bmp");

        /// <summary>
        /// Field initializers run before the constructor body, so the site is listening and the
        /// proxy points at it before the form exists.
        /// </summary>
        private readonly BingSite _bing = new BingSite();
        private readonly RegistryHelper _settings = new RegistryHelper("Bingrounder");
        private readonly SettingsForm _form;

        public SettingsFormTests()
        {
            // Windows always has the Run key; the form opens it without creating it.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
            // "1" is Stretched, by enum order Centered 0, Stretched 1, Tiled 2. Every value is
            // reset because an earlier test may have changed it.
            this._settings["Style"] = "1";
            this._settings["RunAtStartup"] = "False";
            this._settings["SaveLocally"] = "False";
            this._settings["BingImagePath"] = string.Empty;
            // An empty current image makes the first check treat any named image as new.
            this._settings["CurrentBingImage"] = string.Empty;
            File.Delete(WallpaperFile);
            this._form = new SettingsForm();
            // As Application.Run does in the program, the form is shown; it starts minimized and
            // hides itself.
            this._form.Show();
        }

        public void Dispose()
        {
            this._form.Dispose();
            this._bing.Dispose();
        }

        [Fact]
        public void HourlyCheckSetsOnlyANewImage()
        {
            // "2" is Tiled, so Set writes WallpaperStyle "0" and TileWallpaper "1", as asserted at
            // 353.
            this._settings["Style"] = "2";
            this._bing.AddImage("first.jpg");
            this._form.CheckBingAndGetImage();
            Assert.Equal("/az/first.jpg", this._settings["CurrentBingImage"]);
            // A BMP file begins with the bytes 'B' 'M', which shows that the downloaded JPEG was
            // converted.
            Assert.Equal("BM", new string(File.ReadAllBytes(WallpaperFile).Take(2).Select(b => (char)b).ToArray()));
            Assert.Equal(new[] { "0", "1" }, this.DesktopStyle());

            File.Delete(WallpaperFile);
            // The same image is still named, so no wallpaper file appearing shows that an
            // unchanged image is not set again.
            this._form.CheckBingAndGetImage();
            Assert.False(File.Exists(WallpaperFile));

            this._bing.AddImage("second.jpg");
            this._form.CheckBingAndGetImage();
            Assert.Equal("/az/second.jpg", this._settings["CurrentBingImage"]);
            Assert.True(File.Exists(WallpaperFile));
        }

        [Fact]
        public void NoConnectionLeavesTheProgramRunning()
        {
            // FreePort returns a port that was just closed, so the connection is refused.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", BingSite.FreePort());
            this._form.CheckBingAndGetImage();
            this.OpenSettings();
            ((Button)this._form.Controls["button1"]).PerformClick();
            // The OK button still hides the form, and it is not disposed, so the failed check was
            // handled.
            Assert.False(this._form.Visible);
            Assert.False(this._form.IsDisposed);
            Assert.Equal(string.Empty, this._settings["CurrentBingImage"]);

            // A network's sign-in page answers in the site's place and names no image.
            int port = BingSite.FreePort();
            // The listener answers any path with the same HTML page; the thread serves two
            // requests and then ends.
            HttpListener portal = new HttpListener();
            portal.Prefixes.Add("http://*:" + port + "/");
            portal.Start();
            // IsBackground keeps this thread from holding the process open if fewer than two
            // requests arrive.
            new System.Threading.Thread(() =>
            {
                byte[] page = Encoding.UTF8.GetBytes("<html>Sign in to use this network.</html>");
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerResponse response = portal.GetContext().Response;
                    response.OutputStream.Write(page, 0, page.Length);
                    response.Close();
                }
            }) { IsBackground = true }.Start();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            this._form.CheckBingAndGetImage();
            this.OpenSettings();
            ((Button)this._form.Controls["button1"]).PerformClick();
            portal.Close();
            Assert.False(this._form.Visible);
            Assert.Equal(string.Empty, this._settings["CurrentBingImage"]);
        }

        [Fact]
        public void OpenSettingsShowsStoredValues()
        {
            this._settings["Style"] = "2";
            this._settings["RunAtStartup"] = "True";
            this.OpenSettings();
            Assert.True(this._form.Visible);
            Assert.Equal(Wallpaper.Style.Tiled, ((ComboBox)this._form.Controls["Styles"]).SelectedItem);
            Assert.True(((CheckBox)this._form.Controls["RunStartup"]).Checked);
            Assert.False(((CheckBox)this._form.Controls["SaveLocally"]).Checked);
        }

        [Fact]
        public void SaveSettingsStoresAppliesAndHides()
        {
            this._bing.AddImage("saved.jpg");
            // With no style stored, OK stores the default one.
            this._settings["Style"] = string.Empty;
            this.OpenSettings();
            ((Button)this._form.Controls["button1"]).PerformClick();
            Assert.Equal("1", this._settings["Style"]);

            this.OpenSettings();
            ((ComboBox)this._form.Controls["Styles"]).SelectedItem = Wallpaper.Style.Centered;
            ((CheckBox)this._form.Controls["RunStartup"]).Checked = true;
            ((Button)this._form.Controls["button1"]).PerformClick();
            Assert.Equal("0", this._settings["Style"]);
            Assert.Equal("True", this._settings["RunAtStartup"]);
            Assert.Equal("False", this._settings["SaveLocally"]);
            Assert.Equal(string.Empty, this._settings["BingImagePath"]);
            // With RunStartup checked, the executable path is stored under the name Bingrounder in
            // the Run key.
            Assert.Equal(Application.ExecutablePath, RunKey().GetValue("Bingrounder"));
            Assert.True(File.Exists(WallpaperFile));
            // Centered is neither Stretched nor Tiled, so both desktop values are "0".
            Assert.Equal(new[] { "0", "0" }, this.DesktopStyle());
            // OK sets the wallpaper, yet the current image stays unrecorded.
            Assert.Equal(string.Empty, this._settings["CurrentBingImage"]);
            Assert.False(this._form.Visible);

            this.OpenSettings();
            ((CheckBox)this._form.Controls["RunStartup"]).Checked = false;
            ((Button)this._form.Controls["button1"]).PerformClick();
            // Unchecking RunStartup removes the value from the Run key.
            Assert.Null(RunKey().GetValue("Bingrounder"));
        }

        [Fact]
        public void SaveLocallyKeepsEachImageInTheFolder()
        {
            // The folder starts empty, so the list at 455 holds exactly the files that were saved.
            string folder = BingSite.NewFolder();
            this._settings["SaveLocally"] = "True";
            this._settings["BingImagePath"] = folder;
            this._bing.AddImage("kept.jpg");
            this._form.CheckBingAndGetImage();
            Assert.True(File.Exists(Path.Combine(folder, "kept.jpg")));

            // Once SaveLocally is off, passed.jpg is set as wallpaper but not kept.
            this._settings["SaveLocally"] = "False";
            this._bing.AddImage("passed.jpg");
            this._form.CheckBingAndGetImage();
            Assert.Equal(new[] { "kept.jpg" }, Directory.GetFiles(folder).Select(Path.GetFileName));
        }

        [Fact]
        public void PauseStopsTheTimerAndResumeChecksAtOnce()
        {
            ToolStripItem pause = this.MenuItem("pauseBingrounderToolStripMenuItem");
            // This is the System.Windows.Forms Timer, so Enabled shows whether hourly checks are
            // running.
            Timer poller = (Timer)this.Field("BingPoller");
            pause.PerformClick();
            Assert.Equal("Start &Bingrounder", pause.Text);
            Assert.False(poller.Enabled);

            this._bing.AddImage("resumed.jpg");
            pause.PerformClick();
            Assert.Equal("Pause &Bingrounder", pause.Text);
            Assert.True(poller.Enabled);
            // The new image is recorded without a tick, so resuming checks at once.
            Assert.Equal("/az/resumed.jpg", this._settings["CurrentBingImage"]);
        }

        [Fact]
        public void ExitAsksAndCancelKeepsTheProgram()
        {
            this.OpenSettings();
            string asked = null;
            // The box is modal, so a timer running inside its loop answers it.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == "Are You Sure?")
                    {
                        answer.Stop();
                        asked = open.Text;
                        // Setting DialogResult on a modal form closes it and returns that result.
                        open.DialogResult = DialogResult.Cancel;
                        return;
                    }
                }
            };
            answer.Start();
            this.MenuItem("exitToolStripMenuItem").PerformClick();
            Assert.NotNull(asked);
            Assert.False(this._form.IsDisposed);
        }

        [Fact]
        public void MinimizeHidesTheWindow()
        {
            this.OpenSettings();
            Assert.True(this._form.Visible);
            this._form.WindowState = FormWindowState.Minimized;
            // DoEvents processes the resize messages, so the form's minimize handling runs before
            // the check.
            Application.DoEvents();
            Assert.False(this._form.Visible);
        }

        /// <summary>
        /// Under Mono the first "Edit Preferences" of a run leaves the window hidden, since the
        /// form starts minimized; a second try shows it, as a user would try.
        /// </summary>
        private void OpenSettings()
        {
            this.MenuItem("editPreferencesToolStripMenuItem").PerformClick();
            this.MenuItem("editPreferencesToolStripMenuItem").PerformClick();
        }

        private string[] DesktopStyle()
        {
            // OpenSubKey returns null for a missing key; Wallpaper.Set creates this one before any
            // test reads it.
            RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop");
            return new[] { (string)desktop.GetValue("WallpaperStyle"), (string)desktop.GetValue("TileWallpaper") };
        }

        private static RegistryKey RunKey()
        {
            return Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
        }

        private object Field(string name)
        {
            // If a private field is renamed, GetField returns null and the test fails with a
            // NullReferenceException.
            return typeof(SettingsForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this._form);
        }

        private ToolStripItem MenuItem(string name)
        {
            // Items[name] matches each item's Name, not its Text, and gives null when no item has
            // that name.
            return ((ContextMenuStrip)this.Field("RightClickMenu")).Items[name];
        }
    }
}
