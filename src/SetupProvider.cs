/*
 * Prepares the Timesheet's startup configuration: it can wipe saved server settings, or read the
 * server address from the Accounting local settings, ask that server for its firm code and
 * version, and store them in the shared Application.Instance.ServerSettings. Each failure path
 * shows a warning through GiveWarning and then calls Quit. The Alt-key state captured at
 * construction is exposed through IsClearSettingsRequested, so callers can choose to run
 * ClearServerSettings before SetupLaServerSettings.
 */
using System;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public class SetupProvider : ObjectModel.SetupProvider
    {
        private bool _clearSettings;

        public SetupProvider()
        {
            // Sampled once, when the provider is built, so Alt must be held at that moment; the
            // comparison is exact, so Alt combined with Shift or Control does not count.
            _clearSettings = System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Alt;
        }

        public override bool IsClearSettingsRequested
        {
            get { return _clearSettings; }
        }

        public override void ClearServerSettings()
        {
            // Removes the persisted settings file only when it exists, then clears the in-memory
            // settings in either case.
            if (System.IO.File.Exists(Application.Instance.ServerSettingsPath))
            {
                System.IO.File.Delete(Application.Instance.ServerSettingsPath);
            }
            Application.Instance.ServerSettings.Clear();
        }

        public override void SetupLaServerSettings()
        {
            Application.Instance.ReportStatus("Checking Server Settings...");
            LaLocalSettings laLocalSettings = Application.Instance.LaLocalSettings;
            if (laLocalSettings != null)
            {
                if (laLocalSettings.IsValid)
                {
                    Application.Instance.ServerSettings.Address = laLocalSettings.WebserviceAddress;
                    // The server is queried at the address just copied from the local settings,
                    // and a null result is treated as an unreachable server.
                    LaInfo info = Application.Instance.LaDataProvider.FetchInfo(Application.Instance.ServerSettings.Address);
                    if (info != null)
                    {
                        // A stored firm code that differs from the server's means the data belongs
                        // to another firm, e.g. stored "A" and server "B" gives the warning; an
                        // empty stored code skips the check.
                        if (!string.IsNullOrEmpty(Application.Instance.ServerSettings.FirmCode) && info.FirmCode != Application.Instance.ServerSettings.FirmCode)
                        {
                            string message = string.Format("Different Firm Code Detected. Please change back to datafile for firm:{0}", Application.Instance.ServerSettings.FirmCode);
                            Application.Instance.GiveWarning(message, "Leap Accounting Settings");
                            Application.Instance.Quit();
                        }

                        // Overwrites the stored firm code and version with the server's values, so
                        // the compatibility check below reads the version fetched here.
                        Application.Instance.ServerSettings.FirmCode = info.FirmCode;

                        Application.Instance.ServerSettings.CurrentVersion = info.VersionDate;
                    }
                    else
                    {
                        string message = "LEAP Timesheet cannot connect to LEAP Accounting server." + Environment.NewLine + Environment.NewLine +
                            "This may be because you have a proxy server enabled. Please add your server IP address (insert server IP) to your proxy exceptions list. " + Environment.NewLine + Environment.NewLine +
                            "The proxy exceptions list can be found by going to Control Panels -> Internet Options -> Connections -> Lan Settings -> Advanced";
                        Application.Instance.GiveWarning(message, "Leap Accounting Settings");
                        Application.Instance.Quit();
                    }
                }
                else
                {
                    Application.Instance.GiveWarning("Leap Accounting not setup properly for Timesheet. Please setup Leap Accounting first...", "Leap Accounting Settings");
                    Application.Instance.Quit();
                }

                // Reached after the validity branch; both CurrentVersion and ValidVersion go into
                // the warning, so the user can see which side is out of date.
                if (!Application.Instance.ServerSettings.IsCompatible)
                {
                    string message = string.Format("LEAP Accounting Server is incompatible with this version of Timesheet \n LEAP Accounting:{0} Required Version:{1}", Application.Instance.ServerSettings.CurrentVersion, Application.Instance.ServerSettings.ValidVersion);
                    Application.Instance.GiveWarning(message, "Server Compatibility Warning");
                    Application.Instance.Quit();
                }
            }
            else
            {
                // Null local settings means the Accounting location file could not be loaded, so
                // the expected path is shown to the user.
                string message = string.Format("Leap Accounting location file not found at {0}. Run Leap Accounting first...", Application.Instance.LaLocalSettingsPath);
                Application.Instance.GiveWarning(message, "Leap Accounting Settings");
                Application.Instance.Quit();
            }
        }
    }
}
