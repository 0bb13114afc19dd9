using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace Bingrounder
{
    public static class Wallpaper
    {
        private const int SPI_SETDESKWALLPAPER = 20;
        private const int SPIF_UPDATEINIFILE = 0x01;
        private const int SPIF_SENDWININICHANGE = 0x02;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);

        /// <summary>
        /// The order matches the settings window's list, and the integer value is what is stored.
        /// </summary>
        public enum Style
        {
            Centered,
            Stretched,
            Tiled
        }

        public static void Set(Uri uri, Style style)
        {
            // WebClient closes the response once the bytes are read; a stream left open would make
            // a later check wait for one of the host's two connections. A failed connection raises
            // the WebException that the form catches.
            byte[] data;
            using (WebClient client = new WebClient())
            {
                data = client.DownloadData(uri);
            }

            string tempPath = Path.Combine(Path.GetTempPath(), "wallpaper.bmp");
            using (MemoryStream stream = new MemoryStream(data))
            using (Image img = Image.FromStream(stream))
            {
                img.Save(tempPath, ImageFormat.Bmp);
            }

            // The image in hand is also kept in the chosen folder when the user asked for it.
            RegistryHelper helper = new RegistryHelper("Bingrounder");
            if (helper["SaveLocally"].ToString() == "True")
            {
                File.WriteAllBytes(Path.Combine(helper["BingImagePath"].ToString(), Path.GetFileName(uri.LocalPath)), data);
            }

            // Windows reads the style from these two values when the wallpaper is set.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");
            key.SetValue("WallpaperStyle", style == Style.Stretched ? "2" : "0");
            key.SetValue("TileWallpaper", style == Style.Tiled ? "1" : "0");
            key.Close();

            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, tempPath, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
        }
    }
}
