/*
 * Runs the jobs of the accounting data provider, reached through La, and of the portable timesheet
 * provider, reached through Lts; both properties read the provider Main registered on the
 * Application singleton at each use. Accounting jobs first call LaLogOn, which may fill in the
 * firm code and stores the connection id before any other call. Portable timesheet jobs build an
 * Authentication from the firm code through LtsAuth and pass it to every request. Output is one
 * console line or, through Show, the returned object as XML; Number, IdList and ToLa turn
 * arguments and host entries into request values.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using Application = Leap.Timesheet.ObjectModel.Application;
using SetupProvider = Leap.Timesheet.Providers.SetupProvider;

namespace Leap.Timesheet.Example
{
    /// <summary>
    /// The jobs of the two web-service data providers. The accounting jobs log on first with the
    /// user name and password given; the portable timesheet jobs take the firm code first.
    /// </summary>
    static partial class Program
    {
        static ObjectModel.LaDataProvider La
        {
            get { return Application.Instance.LaDataProvider; }
        }

        static ObjectModel.DataObjects.Server.LtsDataProvider Lts
        {
            get { return Application.Instance.LtsDataProvider; }
        }

        static void Show(object result)
        {
            // A null result prints "(nothing)"; any other is serialized by its runtime type with
            // XmlSerializer, which throws InvalidOperationException for a type it cannot
            // serialize.
            if (result == null)
                Console.WriteLine("(nothing)");
            else
                new XmlSerializer(result.GetType()).Serialize(Console.Out, result);
            // Serialize ends right after the closing tag, so a line break follows before the next
            // output.
            Console.WriteLine();
        }

        static int[] IdList(string csv)
        {
            // Splits on commas and drops empty pieces, so "3,,7" gives {3, 7} and an empty string
            // gives an empty array; a piece that is not an integer makes int.Parse throw
            // FormatException.
            return csv.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        static int Number(string[] args, int index)
        {
            int value;
            // A missing or non-numeric argument gives 0, so "12" becomes 12 and "x" becomes 0.
            return int.TryParse(Arg(args, index), out value) ? value : 0;
        }

        /// <summary>
        /// Logs on with USER PASSWORD and keeps the connection id; null when refused. Without a
        /// stored firm code the server's own is taken, as the setup job would store it.
        /// </summary>
        static LaLogOnResponse LaLogOn(string[] args)
        {
            ServerSettings settings = Application.Instance.ServerSettings;
            // Only an empty firm code triggers the info request; when the server returns no info
            // the code is set to null and the log-on still goes ahead.
            if (string.IsNullOrEmpty(settings.FirmCode))
            {
                LaInfo info = La.FetchInfo(settings.Address);
                settings.FirmCode = info != null ? info.FirmCode : null;
            }
            // User name and password are args[0] and args[1], sent with this machine's name.
            LaLogOnResponse response = La.LogOn(Arg(args, 0), Arg(args, 1), Environment.MachineName);
            if (response == null)
            {
                Console.WriteLine("Log on refused: " + La.ErrorMessage);
                return null;
            }
            // The connection id is stored on LogOnManager before the response is returned, so
            // every job that logs on leaves it set.
            Application.Instance.LogOnManager.ConnectionId = response.ConnectionId;
            return response;
        }

        /// <summary>la-logon USER PASSWORD</summary>
        static void la_logon(string[] args)
        {
            LaLogOnResponse response = LaLogOn(args);
            if (response != null)
                Console.WriteLine("Logged on as " + response.Staff.Name + " (staff " + response.Staff.Id + "), connection " + response.ConnectionId);
        }

        /// <summary>la-logoff USER PASSWORD: logs on, then off again.</summary>
        static void la_logoff(string[] args)
        {
            LaLogOnResponse response = LaLogOn(args);
            if (response != null)
            {
                // The staff id from the log-on response is what LogOff is given.
                Console.WriteLine("Log off sent: " + La.LogOff(response.Staff.Id));
                // The log off goes out in the background; give it time before the program ends.
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// la-fetch USER PASSWORD WHAT [NUMBER|IDS] [NUMBER]: WHAT is clients, client-records,
        /// matters, matter-records, matter, matter-types, matter-type-records, matter-categories,
        /// matter-category-records, staff, staff-records, tasks, profiles, profile, payment-methods,
        /// payment-method-records, office-ledgers, trust-accounts, trust-ledgers, special-fees,
        /// client-special-fees, preferences, sequence-numbers, time-entries, time-entry-records,
        /// last-time-entries, cost-recoveries, cost-recovery-records, last-cost-recoveries, terminal.
        /// </summary>
        static void la_fetch(string[] args)
        {
            // A refused log-on has already printed its reason, so the job just stops.
            if (LaLogOn(args) == null) return;
            string what = Arg(args, 2);
            // args[3] is read both as a number and as an id list, so it must be a comma-separated
            // list of integers or absent for every WHAT, else IdList throws; args[4] is the second
            // number, 0 when missing.
            int n = Number(args, 3);
            int m = Number(args, 4);
            int[] ids = IdList(Arg(args, 3));
            int staffId = Application.Instance.ActiveUser != null ? Application.Instance.ActiveUser.Id : 0;
            try
            {
                // Each WHAT maps to one provider call, using n as the single number, m as the
                // second and ids as the comma list.
                switch (what)
                {
                    case "clients": Show(La.FetchClientList(n)); break;
                    case "client-records": Show(La.FetchClientMultiple(ids)); break;
                    case "matters": Show(La.FetchMatterList(n, m)); break;
                    case "matter-records": Show(La.FetchMatterMultiple(ids)); break;
                    case "matter": Show(La.FetchMatter(n)); break;
                    case "matter-types": Show(La.FetchMatterTypes(n)); break;
                    case "matter-type-records": Show(La.FetchMatterTypeMultiple(ids)); break;
                    case "matter-categories": Show(La.FetchMatterCategories(n)); break;
                    case "matter-category-records": Show(La.FetchMatterCategoryMultiple(ids)); break;
                    case "staff": Show(La.FetchStaffList(n)); break;
                    case "staff-records": Show(La.FetchStaffMultiple(ids)); break;
                    case "tasks": Show(La.FetchTasks()); break;
                    case "profiles": Show(La.FetchProfiles(n)); break;
                    case "profile": Show(La.FetchProfile(n)); break;
                    case "payment-methods": Show(La.FetchPaymentMethodList(n)); break;
                    case "payment-method-records": Show(La.FetchPaymentMethodMultiple(ids)); break;
                    // These five cases take two requests: the list call with n gives items whose
                    // ids are then fetched in full through the matching Multiple call.
                    case "office-ledgers": Show(La.FetchOfficeLedgerMultiple(La.FetchOfficeLedgerList(n).Items.Select(i => i.Id).ToArray())); break;
                    case "trust-accounts": Show(La.FetchTrustAccountMultiple(La.FetchTrustAccountList(n).Items.Select(i => i.Id).ToArray())); break;
                    case "trust-ledgers": Show(La.FetchTrustLedgerMultiple(La.FetchTrustLedgerList(n).Items.Select(i => i.Id).ToArray())); break;
                    case "special-fees": Show(La.FetchSpecialFeesMultiple(La.FetchSpecialFees(n).Items.Select(i => i.Id).ToArray())); break;
                    case "client-special-fees": Show(La.FetchClientSpecialFeesMultiple(La.FetchClientSpecialFees(n).Items.Select(i => i.Id).ToArray())); break;
                    case "preferences": Show(La.FetchPreferences()); break;
                    // The same number is passed as both arguments.
                    case "sequence-numbers": Show(La.FetchSequenceNumbers(n, n)); break;
                    // The list calls for time entries and cost recoveries take n and m, with 0 for
                    // their last two arguments.
                    case "time-entries": Show(La.FetchTimeEntryList(n, m, 0, 0)); break;
                    case "time-entry-records": Show(La.FetchTimeEntryMultiple(ids)); break;
                    case "last-time-entries": Show(La.FetchMatterTimeEntryList(n, m)); break;
                    case "cost-recoveries": Show(La.FetchCostRecoveryList(n, m, 0, 0)); break;
                    case "cost-recovery-records": Show(La.FetchCostRecoveryMultiple(ids)); break;
                    case "last-cost-recoveries": Show(La.FetchMatterCostRecoveryList(n, m)); break;
                    // Asks for a new server setting for this machine at the provider's current
                    // address.
                    case "terminal": Show(La.FetchNewServerSetting(new LaTerminal { MachineName = Environment.MachineName }, La.Address)); break;
                    default: Console.WriteLine("Unknown: " + what); break;
                }
            }
            catch (InvalidConnectionIdException)
            {
                // Only InvalidConnectionIdException is handled; any other failure of these calls
                // propagates out of Main.
                Console.WriteLine("The server no longer knows this connection.");
            }
        }

        /// <summary>
        /// A missing task or staff member becomes id 0, and the matter id comes from the caller so
        /// a command-line matter can replace the entry's own.
        /// </summary>
        static LaTimeEntry ToLa(TimeEntry entry, int matterId)
        {
            return new LaTimeEntry
            {
                MatterId = matterId, TaskId = entry.Task != null ? entry.Task.Id : 0, StaffId = entry.Staff != null ? entry.Staff.Id : 0,
                Date = entry.DateStart, Units = entry.Units, Description = entry.Description, Comments = entry.Comments
            };
        }

        /// <summary>
        /// The same mapping for a cost recovery: Total becomes Amount and a missing payment method
        /// becomes id 0.
        /// </summary>
        static LaCostRecovery ToLa(CostRecovery entry, int matterId)
        {
            return new LaCostRecovery
            {
                MatterId = matterId, PaymentMethodId = entry.PaymentMethod != null ? entry.PaymentMethod.Id : 0, StaffId = entry.Staff != null ? entry.Staff.Id : 0,
                Date = entry.DateStart, Amount = entry.Total, Description = entry.Description, Comments = entry.Comments
            };
        }

        /// <summary>
        /// Handler for the provider's saved events; the save jobs attach it before sending.
        /// </summary>
        static void OnSaved(object sender, LaSaveEventArgs e)
        {
            Console.WriteLine("Saved event");
        }

        static void OnSaveFailed(object sender, LaSaveEventArgs e)
        {
            Console.WriteLine("Save failed event: " + e.ErrorDescription);
        }

        /// <summary>la-save-time USER PASSWORD [MATTER] [backup]: sends the host's first time entry.</summary>
        static void la_save_time(string[] args)
        {
            LaLogOnResponse logOn = LaLogOn(args);
            if (logOn == null) return;
            TimeEntry entry = Data.TimeEntries.First();
            // The handlers are attached before the save call, so events raised during it reach the
            // console.
            La.TimeEntrySaved += OnSaved;
            La.TimeEntrySaveFailed += OnSaveFailed;
            // Any third argument selects the matter through Number, so "la-save-time u p 42" sends
            // matter 42 and a non-numeric one sends 0; without it the entry's own matter is used.
            LaTimeEntry laEntry = ToLa(entry, args.Length > 2 ? Number(args, 2) : entry.Matter.Id);
            // The backup path is chosen by args[3], so a matter must be given to reach it; it also
            // sends this log-on's connection id, while the plain save sends only the entry.
            FirmCodeUniquePair pair = Arg(args, 3) == "backup" ? La.SaveTimeEntryForBackup(logOn.ConnectionId, laEntry) : La.SaveTimeEntry(laEntry);
            Console.WriteLine("Code unique " + pair.CodeUnique + ", sequence " + pair.LacSeqNumber + ", invoice status sequence " + pair.InvStatusSeqNumber);
        }

        /// <summary>la-save-cost USER PASSWORD [MATTER] [backup]: sends the host's first cost recovery.</summary>
        static void la_save_cost(string[] args)
        {
            LaLogOnResponse logOn = LaLogOn(args);
            if (logOn == null) return;
            CostRecovery entry = Data.CostRecoveries.First();
            La.CostRecoverySaved += OnSaved;
            La.CostRecoverySaveFailed += OnSaveFailed;
            // Matter and backup choice follow the same argument rules as la-save-time.
            LaCostRecovery laEntry = ToLa(entry, args.Length > 2 ? Number(args, 2) : entry.Matter.Id);
            FirmCodeUniquePair pair = Arg(args, 3) == "backup" ? La.SaveCostRecoveryForBackup(logOn.ConnectionId, laEntry) : La.SaveCostRecovery(laEntry);
            Console.WriteLine("Code unique " + pair.CodeUnique + ", sequence " + pair.LacSeqNumber + ", invoice status sequence " + pair.InvStatusSeqNumber);
        }

        /// <summary>la-connection [ADDRESS]: connection test, server info and lockout mode.</summary>
        static void la_connection(string[] args)
        {
            // Without an argument the provider's current address is tested.
            string address = args.Length > 0 ? args[0] : La.Address;
            Console.WriteLine("Connection: " + La.TestConnection(address));
            LaInfo info = La.FetchInfo(address);
            // A missing info reply prints "(none)"; the version date is shown as year, month and
            // day.
            Console.WriteLine(info == null ? "Info: (none)" : "Info: firm " + info.FirmCode + ", version " + info.VersionDate.ToString("yyyy-MM-dd"));
            Console.WriteLine("Lockout: " + La.FetchLockoutMode());
        }

        /// <summary>la-setup: reads the accounting program's local settings file and checks the server.</summary>
        static void la_setup(string[] args)
        {
            // The Quitting handler is attached before setup so a quit request raised during it is
            // printed.
            Application.Instance.Quitting += (s, e) => Console.WriteLine("Quit requested");
            new SetupProvider().SetupLaServerSettings();
            ServerSettings settings = Application.Instance.ServerSettings;
            // The settings are read back from the Application after setup, showing what it stored
            // there.
            Console.WriteLine("Address " + settings.Address + ", firm " + settings.FirmCode + ", version " + settings.CurrentVersion.ToString("yyyy-MM-dd") + ", compatible " + settings.IsCompatible);
        }

        /// <summary>The firm's credentials for the portable timesheet server, by the firm code in args[0].</summary>
        static Authentication LtsAuth(string[] args)
        {
            // The first argument to GetFirmUsernamePassword is a fixed number and the second the
            // firm code from args[0], 0 when missing; a null reply falls back to an Authentication
            // with only the firm code set.
            return Lts.GetFirmUsernamePassword(123456789, Number(args, 0)) ?? new Authentication { FirmCode = Number(args, 0) };
        }

        /// <summary>lts-authenticate FIRM [USER PASSWORD]: the firm's own credentials, or those given.</summary>
        static void lts_authenticate(string[] args)
        {
            // Three or more arguments build the credentials from the command line; fewer use those
            // from LtsAuth.
            Authentication auth = args.Length > 2 ? new Authentication { FirmCode = Number(args, 0), UserName = args[1], Password = args[2] } : LtsAuth(args);
            Console.WriteLine("Authenticated: " + Lts.Authenticate(auth));
        }

        /// <summary>lts-logon FIRM USER PASSWORD, or lts-logon FIRM MACHINE</summary>
        static void lts_logon(string[] args)
        {
            // With more than two arguments args[1] and args[2] are user and password; otherwise
            // args[1], or an empty string, is the machine given to the other LogOn overload.
            LaLogOnResponse response = args.Length > 2 ? Lts.LogOn(LtsAuth(args), args[1], args[2], Environment.MachineName) : Lts.LogOn(LtsAuth(args), Arg(args, 1));
            Console.WriteLine(response == null ? "Log on refused" : "Logged on as " + response.Staff.Name + " (staff " + response.Staff.Id + "), connection " + response.ConnectionId);
        }

        /// <summary>
        /// lts-fetch FIRM WHAT [NUMBER|UUID] [NUMBER]: WHAT is clients, client-special-fees,
        /// special-fees, matters, matter-list, matter-types, matter-categories, payment-methods,
        /// staff, tasks, time-entries, cost-recoveries, last-time-entries, last-cost-recoveries,
        /// time-entry, cost-recovery, server-settings, sequence-numbers.
        /// </summary>
        static void lts_fetch(string[] args)
        {
            Authentication auth = LtsAuth(args);
            string what = Arg(args, 1);
            int n = Number(args, 2);
            int m = Number(args, 3);
            // Most cases fetch a list with n and then the full records for that list; matter-list
            // shows the list itself, taking n and m.
            switch (what)
            {
                case "clients": Show(Lts.GetClients(auth, Lts.GetClientList(auth, n))); break;
                case "client-special-fees": Show(Lts.GetClientSpecialFees(auth, Lts.GetClientSpecialFeeList(auth, n))); break;
                case "special-fees": Show(Lts.GetSpecialFeeSchedules(auth, Lts.GetSpecialFeeScheduleList(auth, n))); break;
                case "matters": Show(Lts.GetMatters(auth, Lts.GetMatterList(auth, n))); break;
                case "matter-list": Show(Lts.GetMatterList(auth, n, m)); break;
                case "matter-types": Show(Lts.GetMatterTypes(auth, Lts.GetMatterTypeList(auth, n))); break;
                case "matter-categories": Show(Lts.GetMatterCategories(auth, Lts.GetMatterCategroyList(auth, n))); break;
                case "payment-methods": Show(Lts.GetPaymentMethods(auth, Lts.GetPaymentMethodList(auth, n))); break;
                case "staff": Show(Lts.GetStaffs(auth, Lts.GetStaffList(auth, n))); break;
                case "tasks": Show(Lts.GetTasks(auth, Lts.GetTaskList(auth, n))); break;
                case "time-entries":
                    // A null list prints "(nothing)" without a second request; otherwise its items
                    // are wrapped in an LaGenericList for the record call.
                    LaTimeEntryList entries = Lts.GetTimeEntryList(auth, n, m, 0);
                    Show(entries == null ? null : Lts.GetTimeEntries(auth, new LaGenericList { Items = entries.Items }));
                    break;
                case "cost-recoveries": Show(Lts.GetCostRecoveries(auth, new LaGenericList { Items = Lts.GetCostRecoveriesList(auth, n, m, 0).Items })); break;
                case "last-time-entries": Show(Lts.GetLastMatterTimeEntries(auth, n, m)); break;
                case "last-cost-recoveries": Show(Lts.GetLastMatterCostRecoveries(auth, n, m)); break;
                // These two take args[2] as a UUID string, not as a number.
                case "time-entry": Show(Lts.GetTimeEntryByUUID(auth, Arg(args, 2))); break;
                case "cost-recovery": Show(Lts.GetCostRecoveryByUUID(auth, Arg(args, 2))); break;
                case "server-settings": Show(Lts.GetLacServerSetting(auth)); break;
                case "sequence-numbers": Show(Lts.GetMaxSeqNumbers(auth)); break;
                default: Console.WriteLine("Unknown: " + what); break;
            }
        }

        /// <summary>lts-save FIRM time|cost [MATTER]: sends the host's time entries or cost recoveries.</summary>
        static void lts_save(string[] args)
        {
            Authentication auth = LtsAuth(args);
            ResponseMessage response;
            if (Arg(args, 1) == "cost")
            {
                // As in la-save-time, any third argument, read through Number, replaces the matter
                // id of every entry sent.
                LaCostRecovery[] costs = Data.CostRecoveries.Select(c => ToLa(c, args.Length > 2 ? Number(args, 2) : c.Matter.Id)).ToArray();
                // Each record gets a fresh GUID as its Uuid, so every run sends new ids even for
                // the same host entries.
                foreach (LaCostRecovery cost in costs) cost.Uuid = Guid.NewGuid().ToString();
                response = Lts.SaveCostRecoveries(auth, new LaCostRecoveryMultiple { CostRecoveries = costs });
            }
            else
            {
                LaTimeEntry[] entries = Data.TimeEntries.Select(t => ToLa(t, args.Length > 2 ? Number(args, 2) : t.Matter.Id)).ToArray();
                foreach (LaTimeEntry entry in entries) entry.Uuid = Guid.NewGuid().ToString();
                response = Lts.SaveTimeEntries(auth, new LaTimeEntryMultiple { TimeEntries = entries });
            }
            // Returned ids are listed, comma-separated, only when the response carries them.
            Console.WriteLine((response.Success ? "Saved: " : "Not saved: ") + response.Message + (response.Ids == null ? "" : " Ids " + string.Join(",", response.Ids)));
        }

        /// <summary>lts-firm FIRM: firm details, lockout mode (saving the firm locally), portability and credentials.</summary>
        static void lts_firm(string[] args)
        {
            Authentication auth = LtsAuth(args);
            Show(Lts.FetchFirmDetails(auth));
            Application.Instance.DataProvider.InitialiseDatabase();
            Console.WriteLine("Locked out: " + Lts.FetchLockoutMode(auth));
            // Portability is asked twice, once with the credentials and once with the bare firm
            // code, so both answers show side by side.
            Console.WriteLine("Portable: " + Lts.GetFirmPortability(auth) + " (by firm code: " + Lts.GetFirmPortability(Number(args, 0)) + ")");
            // UserName is unset when LtsAuth fell back to the firm code alone, and a null prints
            // as nothing.
            Console.WriteLine("User name: " + auth.UserName);
        }

        /// <summary>lts-connection [ADDRESS]</summary>
        static void lts_connection(string[] args)
        {
            // Without an argument the portable timesheet server address from the server settings
            // is tested.
            Console.WriteLine("Connection: " + Lts.TestConnection(args.Length > 0 ? args[0] : Application.Instance.ServerSettings.TimesheetServer.Address));
        }
    }
}
