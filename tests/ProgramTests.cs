/*
 * Runs the built program under Mono as a separate process, against the local Bing site, with a
 * fresh home folder, and checks what its first start leaves behind. The test waits for the first
 * line the program prints, which must name the wallpaper file. It then reads the registry file
 * that Mono writes, through ReadStoredValues, and checks the defaults from Main and the image
 * recorded by the first check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace Bingrounder.Tests
{
    public class ProgramTests
    {
        [Fact]
        public async Task FirstStartStoresDefaultsAndSetsTheWallpaper()
        {
            using (BingSite bing = new BingSite())
            {
                bing.AddImage("today.jpg");
                // A new home holds an empty registry, as on a first run.
                string home = BingSite.NewFolder();
                // The test needs Bingrounder.exe already built into src/bin/Debug/net48 under
                // Root.
                ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(BingSite.Root, "src", "bin", "Debug", "net48", "Bingrounder.exe") + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                // HOME decides where Mono keeps the registry read at 261, and TMPDIR is what
                // Path.GetTempPath returns, so wallpaper.bmp is expected inside home.
                start.EnvironmentVariables["HOME"] = home;
                start.EnvironmentVariables["TMPDIR"] = home;
                // BingSite sets DefaultWebProxy only in this test process, so the child process is
                // sent to the site through http_proxy instead.
                start.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + bing.Port;

                using (Process program = Process.Start(start))
                {
                    try
                    {
                        // The desktop's stand-in prints the wallpaper that it is handed.
                        Task<string> told = program.StandardOutput.ReadLineAsync();
                        // WhenAny returns whichever task ends first, so if the 60-second delay
                        // wins, the assertion fails rather than the test hanging on a silent
                        // program.
                        Assert.Same(told, await Task.WhenAny(told, Task.Delay(60000)));
                        Assert.Equal("SystemParametersInfo 20 " + Path.Combine(home, "wallpaper.bmp"), await told);

                        Dictionary<string, string> stored = ReadStoredValues(Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "bingrounder", "values.xml"));
                        Assert.Equal("1", stored["Style"]);
                        Assert.Equal("False", stored["RunAtStartup"]);
                        Assert.Equal("False", stored["SaveLocally"]);
                        Assert.Equal("", stored["BingImagePath"]);
                        Assert.Equal("/az/today.jpg", stored["CurrentBingImage"]);
                        // The program must still be running after its first check.
                        Assert.False(program.HasExited);
                    }
                    finally
                    {
                        // Kill sits in finally so a failed assertion never leaves the program
                        // running; disposing the Process only releases the handle.
                        program.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Mono writes its registry to disk a few seconds after a change, so the file is read until
        /// all five values stand in it.
        /// </summary>
        private static Dictionary<string, string> ReadStoredValues(string file)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // 150 tries of 200 ms wait about 30 seconds, and the loop stops once five values are
            // read; if they never all appear, the indexers at 262–266 throw KeyNotFoundException.
            for (int tries = 0; tries < 150 && values.Count < 5; tries++)
            {
                Thread.Sleep(200);
                // A missing file or directory raises an IOException and a half-written file raises
                // an XmlException; both just lead to another try.
                try
                {
                    values = XDocument.Load(file).Root.Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
                }
                catch (Exception e) when (e is IOException || e is XmlException)
                {
                }
            }
            return values;
        }
    }
}
