using System;
using System.Windows.Forms;

namespace Bingrounder
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            // loadSettings and CheckBingAndGetImage parse these values, so a first run stores the
            // defaults before the form can read them.
            RegistryHelper helper = new RegistryHelper("Bingrounder");
            if (helper["Style"].ToString() == string.Empty)
            {
                helper["Style"] = ((int)Wallpaper.Style.Stretched).ToString();
                helper["RunAtStartup"] = "False";
                helper["SaveLocally"] = "False";
                helper["BingImagePath"] = string.Empty;
            }

            SettingsForm form = new SettingsForm();
            // The timer's first tick is an hour away, so the image of the day is set at start.
            form.CheckBingAndGetImage();
            Application.Run(form);
        }
    }
}
