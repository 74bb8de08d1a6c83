/*
 * Runs LaDataProvider and LtsDataProvider against the StandInServer held in _server, reached over
 * loopback HTTP at /la and /lts. xUnit creates a new instance for each test, so the constructor
 * starts a server on a fresh port and points the shared Application.Instance at it. The
 * constructor also swaps in a notification provider that records warnings into _warnings and hooks
 * Quitting, which counts quits in _quits. The LA tests keep a connection id in LogOnManager, and
 * the provider reads it on each call. The LTS tests instead pass an Authentication on every call.
 * Setup drives SetupProvider through a local settings file and reads the outcome from _warnings
 * and _quits.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Leap.Timesheet.ObjectModel;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using ServerStandIn;
using Xunit;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// The jobs of the two web-service data providers, each against a stand-in server of its own.
    /// </summary>
    public class WebServiceTests : IDisposable
    {
        /// <summary>
        /// Tests change this server's store (MaxConcurrentUsers, IsLockOut, VersionDate, Portable)
        /// or stop it, and each test sees only its own server.
        /// </summary>
        readonly StandInServer _server = new StandInServer();
        readonly string _la;
        readonly string _lts;
        /// <summary>
        /// Application.Instance is shared by every test, so each setting it depends on is written
        /// again in the constructor.
        /// </summary>
        readonly Application _app = Application.Instance;
        readonly Authentication _auth = new Authentication { FirmCode = 1001, UserName = "firm1001", Password = "ts-1001" };
        /// <summary>
        /// Filled by the Warnings provider and cleared by Setup, so Single() in the setup test
        /// checks for exactly one warning per run.
        /// </summary>
        readonly List<string> _warnings = new List<string>();
        int _quits;

        public WebServiceTests()
        {
            Ui.ReadAppConfigAgain();
            Ui.NewDataFolder();
            // Port 0 makes the OS choose a free loopback port; the probe reads that number and
            // stops, so the server can bind the same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server.Start(port);
            _la = "http://127.0.0.1:" + port + "/la";
            _lts = "http://127.0.0.1:" + port + "/lts";
            // Both service addresses share one port and differ only by path; the /la address is
            // also what the LTS server-setting lookup is expected to return.
            _app.ServerSettings = new ServerSettings { Address = _la, FirmCode = "1001", TimesheetServer = new TimesheetServer { Address = _lts } };
            // Zero means no LA connection yet; LogOnLa or the test itself sets a real id before
            // any call that needs one.
            _app.LogOnManager.ConnectionId = 0;
            // Zero here sets the baseline; LtsSavesEntriesAndAnswersWithAResponseMessage raises it
            // to 1 before listing the time entry it just saved.
            _app.UserSettings = new UserSettings { DownloadDays = 0 };
            // Warnings go into _warnings instead of a message box, so setup failures can be
            // asserted without user input.
            _app.NotificationProvider = new Warnings(_warnings);
            _app.Quitting += OnQuitting;
        }

        /// <summary>
        /// Removing the handler stops the shared Application from calling back into a finished test
        /// instance, and stopping the server releases its port.
        /// </summary>
        public void Dispose()
        {
            _app.Quitting -= OnQuitting;
            _server.Stop();
        }

        /// <summary>
        /// Quit ends the program after this; the exception stops the setup flow here instead.
        /// </summary>
        void OnQuitting(object sender, EventArgs e)
        {
            // The count lets tests tell a warning that quits (firm mismatch, incompatible version)
            // from one that only warns.
            _quits++;
            throw new OperationCanceledException();
        }

        /// <summary>
        /// GiveWarning appends only the message to the list owned by the test instance; the title
        /// is dropped because the tests assert on message text alone.
        /// </summary>
        class Warnings : MessageBoxNotificationProvider
        {
            readonly List<string> _list;
            public Warnings(List<string> list) { _list = list; }
            public override void GiveWarning(string message, string title) { _list.Add(message); }
        }

        /// <summary>
        /// Registers the provider on the application and stores the connection id from LogOn in
        /// LogOnManager; later LA calls use that stored id, which is why replacing it with 4242
        /// makes them throw.
        /// </summary>
        LaDataProvider LogOnLa()
        {
            var provider = new LaDataProvider();
            _app.LaDataProvider = provider;
            _app.LogOnManager.ConnectionId = provider.LogOn("abrown", "brown7", "PC1").ConnectionId;
            return provider;
        }

        /// <summary>
        /// Keeps the server's order, so each Equal on ids checks order as well as membership.
        /// </summary>
        static int[] Ids(LaListItem[] items)
        {
            return items.Select(i => i.Id).ToArray();
        }

        [Fact]
        public void LaLogOnChecksThePasswordAndLogOffEndsTheConnection()
        {
            var provider = new LaDataProvider();
            // A bad password gives null rather than an exception, and the reason is left in
            // ErrorMessage.
            Assert.Null(provider.LogOn("abrown", "wrong", "PC1"));
            Assert.Equal("ERROR: Invalid User Name or Password.", provider.ErrorMessage);

            // Upper-case "ABROWN" still logs on, so user-name matching ignores case.
            LaLogOnResponse response = provider.LogOn("ABROWN", "brown7", "PC1");
            Assert.Equal(7, response.Staff.Id);
            Assert.Equal("Anne Brown", response.Staff.Name);
            Assert.True(_server.Store.Connections.ContainsKey(response.ConnectionId));

            // LogOff(7) fails while LogOnManager still holds 0, and LogOff(0) fails once the id is
            // set; only the right argument with a live stored connection returns true.
            Assert.False(provider.LogOff(7));
            _app.LogOnManager.ConnectionId = response.ConnectionId;
            Assert.False(provider.LogOff(0));
            Assert.True(provider.LogOff(7));
            // Removal on the server may lag behind LogOff returning, so the loop polls up to 100
            // times at 50 ms, about five seconds, before the check.
            for (int i = 0; i < 100 && _server.Store.Connections.ContainsKey(response.ConnectionId); i++) Thread.Sleep(50);
            Assert.False(_server.Store.Connections.ContainsKey(response.ConnectionId));
            // The stored id belongs to a closed connection, so the next call throws instead of
            // returning null.
            Assert.Throws<InvalidConnectionIdException>(() => provider.FetchClientList(0));

            // A timeout missing from the settings is the default one.
            var timeout = typeof(LaDataProvider).GetMethod("GetTimeout", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(4000, timeout.Invoke(null, new object[] { "LacMissingTimeoutInMs", 4000 }));

            // With a cap of one user, the same user logging on again from the same machine is
            // still accepted and gets a new id, while a different user is refused with
            // LicenseException.
            _server.Store.Data.MaxConcurrentUsers = 1;
            int first = provider.LogOn("efox", "fox9", "PC3").ConnectionId;
            Assert.NotEqual(first, provider.LogOn("efox", "fox9", "PC3").ConnectionId);
            Assert.Throws<LicenseException>(() => provider.LogOn("abrown", "brown7", "PC1"));
        }

        [Fact]
        public void LaFetchesListsAfterASequenceNumberAndRecordsById()
        {
            LaDataProvider la = LogOnLa();
            // List fetches take a sequence number; FetchClientList(4) returns only clients 2 and
            // 3, in server order.
            Assert.Equal(new[] { 2, 3 }, Ids(la.FetchClientList(4).Items));
            // Multiple fetches return records in the order the ids were asked for: ids 3 then 1
            // give JONESP then SMITHJ.
            Assert.Equal(new[] { "JONESP", "SMITHJ" }, la.FetchClientMultiple(new[] { 3, 1 }).Clients.Select(c => c.Code));
            Assert.Equal(new[] { 1, 3 }, Ids(la.FetchMatterList(7, 10).Items));
            Assert.Equal(new[] { "2024/002", "2019/117" }, la.FetchMatterMultiple(new[] { 2, 3 }).Matters.Select(m => m.Number));
            Assert.Equal("Lease review", la.FetchMatter(2).Description);
            Assert.Equal(new[] { 2, 3 }, Ids(la.FetchMatterTypes(10).Items));
            Assert.Equal("Estates", la.FetchMatterType(3).Description);
            Assert.Equal("Leasing", la.FetchMatterTypeMultiple(new[] { 2 }).MatterTypes.Single().Description);
            Assert.Equal(new[] { 2 }, Ids(la.FetchMatterCategories(1).Items));
            Assert.Equal("Commercial", la.FetchMatterCategory(2).Description);
            Assert.Equal(2, la.FetchMatterCategoryMultiple(new[] { 1, 2 }).MatterCategories.Length);
            Assert.Equal(new[] { 8, 9 }, Ids(la.FetchStaffList(2).Items));
            Assert.Equal("Emma Fox", la.FetchStaffMultiple(new[] { 9 }).Staff.Single().Name);
            Assert.Equal(new[] { "ATT", "CORR", "PERU" }, la.FetchTasks().Tasks.Select(t => t.Code));
            Assert.Equal(new[] { 2 }, Ids(la.FetchProfiles(3).Items));
            Assert.Equal("Litigation tasks", la.FetchProfile(2).Description);
            Assert.Equal(new[] { 1, 2 }, Ids(la.FetchPaymentMethodList(0).Items));
            Assert.Equal("Credit Card", la.FetchPaymentMethodMultiple(new[] { 2 }).PaymentMethods.Single().Description);
            Assert.Equal(new[] { 2 }, Ids(la.FetchOfficeLedgerList(2).Items));
            Assert.Equal("Petty cash", la.FetchOfficeLedgerMultiple(new[] { 2 }).OfficeLedgers.Single().Name);
            Assert.Equal(new[] { 1 }, Ids(la.FetchTrustAccountList(0).Items));
            Assert.Equal("General trust", la.FetchTrustAccountMultiple(new[] { 1 }).TrustAccounts.Single().Name);
            Assert.Equal(new[] { 2 }, Ids(la.FetchTrustLedgerList(3).Items));
            Assert.Equal("ACME bond", la.FetchTrustLedgerMultiple(new[] { 2 }).TrustLedgers.Single().Name);
            Assert.Equal(new[] { 2 }, Ids(la.FetchSpecialFees(4).Items));
            Assert.Equal("Scale fees", la.FetchSpecialFeesMultiple(new[] { 1 }).SpecialFeeSchedules.Single().Description);
            Assert.Equal(new[] { 1, 2 }, Ids(la.FetchClientSpecialFees(0).Items));
            Assert.Equal(2, la.FetchClientSpecialFeesMultiple(new[] { 1 }).ClientSpecialFees.Single().SpecialFeeScheduleId);
            Assert.Equal(6, la.FetchPreferences().MinutesPerUnit);
            // A missing single record gives null, and the server's reason is left in ErrorMessage.
            Assert.Null(la.FetchMatter(99));
            Assert.Equal("ERROR: Matter not found.", la.ErrorMessage);

            // 4242 matches no connection on the server, so list and single-record fetches both
            // throw InvalidConnectionIdException.
            _app.LogOnManager.ConnectionId = 4242;
            Assert.Throws<InvalidConnectionIdException>(() => la.FetchClientList(0));
            Assert.Throws<InvalidConnectionIdException>(() => la.FetchMatterType(1));
            // An address with no service makes FetchNewServerSetting return null instead of
            // throwing.
            Assert.Null(la.FetchNewServerSetting(new LaTerminal { MachineName = "PC9" }, _la.Replace("/la", "/nowhere")));
        }

        [Fact]
        public void LaFetchesEntriesSequenceNumbersAndTerminalSettings()
        {
            LaDataProvider la = LogOnLa();
            LaSequenceNumbers seq = la.FetchSequenceNumbers(7, 7);
            // The sequence numbers are compared as one array in the order Client, Matter, Staff,
            // TimeEntry, CostRecovery.
            Assert.Equal(new[] { 8, 10, 9, 24, 25 }, new[] { seq.Client, seq.Matter, seq.Staff, seq.TimeEntry, seq.CostRecovery });
            // The overload taking an explicit connection id gives a per-staff answer: staff 8 has
            // time-entry sequence 23, and staff 7 has 24.
            Assert.Equal(23, la.FetchSequenceNumbers(8, 8, _app.LogOnManager.ConnectionId).TimeEntry);

            Assert.Equal(new[] { 1, 3 }, Ids(la.FetchTimeEntryList(7, 0, 0, 0).Items));
            Assert.Equal(new[] { 2 }, Ids(la.FetchTimeEntryList(8, 23, 29, 0).Items));
            // A last argument of 30 leaves nothing for staff 7, while the later save test gets
            // today's entry back with 1.
            Assert.Empty(la.FetchTimeEntryList(7, 0, 0, 30).Items);
            Assert.Equal("Perusing lease", la.FetchTimeEntryMultiple(new[] { 2 }).TimeEntries.Single().Description);
            Assert.Equal(new[] { 3 }, Ids(la.FetchMatterTimeEntryList(1, 1).Items));
            // The second argument caps the count and the newest entry comes first: limit 1 gives
            // entry 3, and limit 5 gives 3 then 1.
            Assert.Equal(new[] { 3, 1 }, Ids(la.FetchMatterTimeEntryList(1, 5).Items));
            Assert.Equal(new[] { 2 }, Ids(la.FetchCostRecoveryList(0, 25, 0, 0).Items));
            Assert.Equal(18m, la.FetchCostRecoveryMultiple(new[] { 2 }).CostRecoveries.Single().Amount);
            Assert.Equal(new[] { 1 }, Ids(la.FetchMatterCostRecoveryList(1, 3).Items));

            LaNewServerSetting terminal = la.FetchNewServerSetting(new LaTerminal { MachineName = "PC9" }, _la);
            // A new machine is registered with a fresh terminal id, and asking again as "pc9"
            // returns the same id, so machine names match without regard to case.
            Assert.True(terminal.TerminalId > 1);
            Assert.Equal(terminal.TerminalId, la.FetchNewServerSetting(new LaTerminal { MachineName = "pc9" }, _la).TerminalId);
        }

        [Fact]
        public void LaSavesRaiseTheSavedEventOrTheFailedOne()
        {
            LaDataProvider la = LogOnLa();
            var saved = new List<object>();
            var failed = new List<LaSaveEventArgs>();
            // Handlers record e.Record so that Assert.Same can later show the events hand back the
            // caller's own objects.
            la.TimeEntrySaved += (s, e) => saved.Add(e.Record);
            la.CostRecoverySaved += (s, e) => saved.Add(e.Record);
            la.TimeEntrySaveFailed += (s, e) => failed.Add(e);
            la.CostRecoverySaveFailed += (s, e) => failed.Add(e);

            var entry = new LaTimeEntry { MatterId = 2, TaskId = 1, Date = DateTime.Today, Units = 4, Description = "Call with tenant", Comments = "Re rent review" };
            // CodeUnique is the new record id: three time entries already exist, so this one is 4.
            FirmCodeUniquePair pair = la.SaveTimeEntry(entry);
            Assert.Equal(4, pair.CodeUnique);
            Assert.True(pair.LacSeqNumber > 31);
            LaTimeEntry back = la.FetchTimeEntryMultiple(new[] { 4 }).TimeEntries.Single();
            // StaffId was not set on the entry; the server fills in 7, the staff of the connection
            // used for the save.
            Assert.Equal(new object[] { "Call with tenant", "Re rent review", 7 }, new object[] { back.Description, back.Comments, back.StaffId });
            Assert.Equal(new[] { 4 }, Ids(la.FetchTimeEntryList(7, 0, 0, 1).Items));

            // A second logon gives another connection id while LogOnManager keeps the first; the
            // backup saves below pass it explicitly.
            int other = la.LogOn("cdavis", "davis8", "PC2").ConnectionId;
            // The backup save uses the connection id it is given, so the entry belongs to staff 8
            // and not to the logged-on staff 7.
            Assert.Equal(5, la.SaveTimeEntryForBackup(other, new LaTimeEntry { MatterId = 1, Description = "Backup" }).CodeUnique);
            Assert.Equal(8, la.FetchTimeEntryMultiple(new[] { 5 }).TimeEntries.Single().StaffId);

            var cost = new LaCostRecovery { MatterId = 1, PaymentMethodId = 2, Amount = 12.5m, Description = "Search" };
            pair = la.SaveCostRecovery(cost);
            Assert.Equal(3, pair.CodeUnique);
            Assert.Equal(4, la.SaveCostRecoveryForBackup(other, new LaCostRecovery { MatterId = 2, Description = "Parking" }).CodeUnique);
            Assert.Equal(new[] { 3, 4 }, Ids(la.FetchCostRecoveryList(0, 26, 31, 0).Items));
            // Index 0 is the first time entry and index 2 the first cost recovery, with the backup
            // entry between them; backup saves raise Saved events too.
            Assert.Same(entry, saved[0]);
            Assert.Same(cost, saved[2]);

            // Matter 99 does not exist: the save returns a pair with CodeUnique 0 and raises
            // TimeEntrySaveFailed with the server's message, not an exception.
            pair = la.SaveTimeEntry(new LaTimeEntry { MatterId = 99 });
            Assert.Equal(0, pair.CodeUnique);
            Assert.Equal("ERROR: Matter 99 not found.", failed.Single().ErrorDescription);
            Assert.Equal(0, la.SaveCostRecovery(new LaCostRecovery { MatterId = 98 }).CodeUnique);
            Assert.Equal(2, failed.Count);
            // Four successful saves and two failures in all, so each save raised exactly one of
            // the two events.
            Assert.Equal(4, saved.Count);
            // Backup saves also check the connection they are given and throw on an unknown one.
            Assert.Throws<InvalidConnectionIdException>(() => la.SaveCostRecoveryForBackup(4242, cost));
        }

        [Fact]
        public void LaConnectionInfoAndLockoutFollowTheServer()
        {
            var la = new LaDataProvider();
            _app.LaDataProvider = la;
            // These calls take the address directly, so they work before any logon.
            Assert.True(la.TestConnection(_la));
            LaInfo info = la.FetchInfo(_la);
            Assert.Equal("1001", info.FirmCode);
            Assert.Equal(new DateTime(2014, 6, 30), info.VersionDate);
            Assert.False(la.FetchLockoutMode());
            _server.Store.Data.Firm.IsLockOut = true;
            Assert.True(la.FetchLockoutMode());

            // Once the server is down, each call reports failure with false or null rather than
            // throwing.
            _server.Stop();
            Assert.False(la.TestConnection(_la));
            Assert.Null(la.FetchInfo(_la));
            Assert.False(la.FetchLockoutMode());
        }

        /// <summary>
        /// Writes the LA local settings file, or deletes it when localSettings is null. It then
        /// resets firm code, warnings and quit count and runs SetupLaServerSettings. The
        /// OperationCanceledException raised by OnQuitting is caught here, so one test can run
        /// several setups.
        /// </summary>
        void Setup(string localSettings, string firmCode = null)
        {
            string path = _app.LaLocalSettingsPath;
            if (localSettings == null) File.Delete(path);
            else File.WriteAllText(path, localSettings);
            // Fresh ServerSettings carry no address, so setup must take it from the local file;
            // firmCode, when given, is the firm already stored.
            _app.ServerSettings = new ServerSettings { FirmCode = firmCode };
            _warnings.Clear();
            _quits = 0;
            try { new SetupProvider().SetupLaServerSettings(); }
            catch (OperationCanceledException) { }
        }

        static string LocalSettings(string address)
        {
            // Builds the smallest settings XML that holds only the web service address.
            return "<LaLocalSettings><WebserviceAddress>" + address + "</WebserviceAddress></LaLocalSettings>";
        }

        [Fact]
        public void SetupStoresTheServersFirmAndVersionOrWarnsAndQuits()
        {
            _app.LaDataProvider = new LaDataProvider();
            // A good address and no stored firm: setup stores the address, the server's firm code
            // and version, and gives no warning and no quit.
            Setup(LocalSettings(_la));
            Assert.Equal(new object[] { _la, "1001", new DateTime(2014, 6, 30), 0, 0 },
                         new object[] { _app.ServerSettings.Address, _app.ServerSettings.FirmCode, _app.ServerSettings.CurrentVersion, _warnings.Count, _quits });

            // A stored firm code that differs from the server's is kept as it was, and setup warns
            // and quits.
            Setup(LocalSettings(_la), "2002");
            Assert.Contains("Different Firm Code Detected", _warnings.Single());
            Assert.Equal("2002", _app.ServerSettings.FirmCode);
            Assert.Equal(1, _quits);

            // A missing settings file only warns; no quit count is checked for this case.
            Setup(null);
            Assert.Contains("location file not found", _warnings.Single());
            // An empty address and text that is not XML both end in the same "not setup properly"
            // warning.
            Setup("<LaLocalSettings><WebserviceAddress></WebserviceAddress></LaLocalSettings>");
            Assert.Contains("not setup properly", _warnings.Single());
            Setup("not xml");
            Assert.Contains("not setup properly", _warnings.Single());

            // An older server version date gives an "incompatible" warning and a quit.
            _server.Store.Data.VersionDate = new DateTime(2010, 5, 1);
            Setup(LocalSettings(_la));
            Assert.Contains("incompatible", _warnings.Single());
            Assert.Equal(1, _quits);

            _server.Stop();
            Setup(LocalSettings(_la));
            Assert.Contains("cannot connect", _warnings.Single());
        }

        [Fact]
        public void LtsAuthenticatesAndLogsOn()
        {
            var lts = new LtsDataProvider();
            // Authenticate succeeds only when firm code, user name and password all match; a null
            // argument gives false.
            Assert.True(lts.Authenticate(_auth));
            Assert.False(lts.Authenticate(new Authentication { FirmCode = 1001, UserName = "firm1001", Password = "x" }));
            Assert.False(lts.Authenticate(new Authentication { FirmCode = 1002, UserName = "firm1001", Password = "ts-1001" }));
            Assert.False(lts.Authenticate(null));

            LaLogOnResponse response = lts.LogOn(_auth, "efox", "fox9", "PC5");
            Assert.Equal(9, response.Staff.Id);
            Assert.True(response.ConnectionId > 0);
            Assert.Null(lts.LogOn(_auth, "efox", "wrong", "PC5"));
            // The machine-name overload finds the staff for PC5 and FRONTDESK and gives null for a
            // machine it does not know.
            Assert.Equal(9, lts.LogOn(_auth, "PC5").Staff.Id);
            Assert.Equal(8, lts.LogOn(_auth, "FRONTDESK").Staff.Id);
            Assert.Null(lts.LogOn(_auth, "NEWPC"));
        }

        [Fact]
        public void LtsFetchesListsRecordsAndLookups()
        {
            var lts = new LtsDataProvider();
            // Each LTS lookup is a pair of calls: a list call after a sequence number, then a
            // fetch of the records in that list.
            LaGenericList clients = lts.GetClientList(_auth, 4);
            Assert.Equal(new[] { 2, 3 }, Ids(clients.Items));
            Assert.Equal(new[] { "ACME", "JONESP" }, lts.GetClients(_auth, clients).Clients.Select(c => c.Code));
            LaGenericList fees = lts.GetClientSpecialFeeList(_auth, 5);
            Assert.Equal(1, lts.GetClientSpecialFees(_auth, fees).ClientSpecialFees.Single().SpecialFeeScheduleId);
            LaGenericList schedules = lts.GetSpecialFeeScheduleList(_auth, 0);
            Assert.Equal(2, lts.GetSpecialFeeSchedules(_auth, schedules).SpecialFeeSchedules.Length);
            Assert.Equal(new[] { 3 }, Ids(lts.GetMatterList(_auth, 7).Items));
            LaMatterList matters = lts.GetMatterList(_auth, 7, 10);
            Assert.Equal(new[] { 1, 3 }, Ids(matters.Items));
            // GetMatters takes a LaGenericList, so the matter list's items are wrapped in a new
            // one.
            Assert.Equal("2024/001", lts.GetMatters(_auth, new LaGenericList { Items = matters.Items }).Matters[0].Number);
            LaGenericList types = lts.GetMatterTypeList(_auth, 11);
            Assert.Equal("Estates", lts.GetMatterTypes(_auth, types).MatterTypes.Single().Description);
            LaGenericList categories = lts.GetMatterCategroyList(_auth, 0);
            Assert.Equal(2, lts.GetMatterCategories(_auth, categories).MatterCategories.Length);
            LaGenericList methods = lts.GetPaymentMethodList(_auth, 1);
            Assert.Equal("Credit Card", lts.GetPaymentMethods(_auth, methods).PaymentMethods.Single().Description);
            LaGenericList staff = lts.GetStaffList(_auth, 4);
            Assert.Equal("Emma Fox", lts.GetStaffs(_auth, staff).Staff.Single().Name);
            LaGenericList tasks = lts.GetTaskList(_auth, 2);
            Assert.Equal("PERU", lts.GetTasks(_auth, tasks).Tasks.Single().Code);

            LaTimeEntryList entries = lts.GetTimeEntryList(_auth, 7, 0, 0);
            Assert.Equal(new[] { 1, 3 }, Ids(entries.Items));
            Assert.Equal(2, lts.GetTimeEntries(_auth, new LaGenericList { Items = entries.Items }).TimeEntries.Length);
            LaCostRecoveryList costs = lts.GetCostRecoveriesList(_auth, 0, 25, 30);
            Assert.Equal(new[] { 2 }, Ids(costs.Items));
            Assert.Equal("Courier", lts.GetCostRecoveries(_auth, new LaGenericList { Items = costs.Items }).CostRecoveries.Single().Description);
            // The newest entry comes first, capped at the given count: for matter 1 with limit 2,
            // the entries are 3 then 1.
            Assert.Equal(new[] { 3, 1 }, lts.GetLastMatterTimeEntries(_auth, 1, 2).TimeEntries.Select(t => t.Id));
            Assert.Equal(new[] { 1 }, lts.GetLastMatterCostRecoveries(_auth, 1, 2).CostRecoveries.Select(c => c.Id));
            Assert.Equal(2, lts.GetTimeEntryByUUID(_auth, "6f1c2a9e-0002-4c1e-9a00-000000000002").Id);
            // An unknown UUID gives null, not an exception.
            Assert.Null(lts.GetTimeEntryByUUID(_auth, "none"));
            Assert.Equal(1, lts.GetCostRecoveryByUUID(_auth, "9b7e4d10-0001-4f2a-8b00-000000000001").Id);
            // The LTS server returns the LA address and firm code that SetupProvider would
            // otherwise read from the local file.
            LaServerSetting setting = lts.GetLacServerSetting(_auth);
            Assert.Equal(new object[] { _la, "1001" }, new object[] { setting.Address, setting.FirmCode });
            SequenceNumbers seq = lts.GetMaxSeqNumbers(_auth);
            Assert.Equal(new[] { 8, 10, 9, 24, 26 }, new[] { seq.Client, seq.Matter, seq.Staff, seq.TimeEntry, seq.CostRecovery });

            var stranger = new Authentication { FirmCode = 1001, UserName = "firm1001", Password = "guess" };
            // Bad credentials give a list with null Items for client lists, but null for the
            // time-entry list and the sequence numbers.
            Assert.Null(lts.GetClientList(stranger, 0).Items);
            Assert.Null(lts.GetTimeEntryList(stranger, 7, 0, 0));
            Assert.Null(lts.GetMaxSeqNumbers(stranger));
        }

        [Fact]
        public void LtsSavesEntriesAndAnswersWithAResponseMessage()
        {
            var lts = new LtsDataProvider();
            var entry = new LaTimeEntry { Uuid = Guid.NewGuid().ToString(), MatterId = 3, StaffId = 9, Date = DateTime.Today, Units = 2, Description = "Probate forms" };
            ResponseMessage response = lts.SaveTimeEntries(_auth, new LaTimeEntryMultiple { TimeEntries = new[] { entry } });
            Assert.True(response.Success);
            Assert.Equal(new[] { 4 }, response.Ids);
            entry.Units = 3;
            // A second save with the same UUID updates the existing record, id 4, instead of
            // adding a new one.
            Assert.Equal(new[] { 4 }, lts.SaveTimeEntries(_auth, new LaTimeEntryMultiple { TimeEntries = new[] { entry } }).Ids);
            Assert.Equal(3, lts.GetTimeEntryByUUID(_auth, entry.Uuid).Units);
            // With DownloadDays raised from 0 to 1, the time entry saved today for staff 9 appears
            // in the list.
            _app.UserSettings.DownloadDays = 1;
            Assert.Equal(new[] { 4 }, Ids(lts.GetTimeEntryList(_auth, 9, 0, 0).Items));

            var cost = new LaCostRecovery { Uuid = Guid.NewGuid().ToString(), MatterId = 2, Amount = 7m, Description = "Copies" };
            // The ids come back in request order, and the record without a UUID is stored too.
            response = lts.SaveCostRecoveries(_auth, new LaCostRecoveryMultiple { CostRecoveries = new[] { cost, new LaCostRecovery { MatterId = 1 } } });
            Assert.Equal(new[] { 3, 4 }, response.Ids);
            Assert.Equal("Copies", lts.GetCostRecoveryByUUID(_auth, cost.Uuid).Description);

            // One unknown matter fails the whole batch: Success is false and the message names
            // matter 42.
            response = lts.SaveTimeEntries(_auth, new LaTimeEntryMultiple { TimeEntries = new[] { new LaTimeEntry { MatterId = 1 }, new LaTimeEntry { MatterId = 42 } } });
            Assert.False(response.Success);
            Assert.Equal("Matter 42 not found.", response.Message);
            // The count stays at four, three existing entries plus the one saved above, so the
            // valid entry in the failed batch was not stored either.
            Assert.Equal(4, _server.Store.Data.TimeEntries.Count);
            // Credentials without user name and password are rejected with a message instead of an
            // exception.
            response = lts.SaveCostRecoveries(new Authentication { FirmCode = 1001 }, new LaCostRecoveryMultiple { CostRecoveries = new[] { cost } });
            Assert.Equal("Authentication failed.", response.Message);
        }

        [Fact]
        public void LtsFirmDetailsLockoutPortabilityAndConnection()
        {
            // FetchFirmDetails and FetchLockoutMode read and write the local database, so a firm
            // row is saved before they are called.
            var database = new SqlCeDataProvider();
            database.InitialiseDatabase();
            _app.DataProvider = database;
            database.Save(new Firm { FirmCode = 1001 });

            var lts = new LtsDataProvider();
            Firm firm = lts.FetchFirmDetails(_auth);
            // The details join the server's flags with the local firm row; IsResynch comes back
            // true.
            Assert.Equal(new object[] { 1, 1001, false, true }, new object[] { firm.Id, firm.FirmCode, firm.IsLockOut, firm.IsResynch });
            Assert.Null(lts.FetchFirmDetails(new Authentication()));
            _server.Store.Data.Firm.IsLockOut = true;
            Assert.True(lts.FetchLockoutMode(_auth));
            // The lockout flag read from the server is also written into the local Firm row.
            Assert.True(database.Fetch<Firm>().Single().IsLockOut);
            // Empty credentials still return true once the local row holds the lockout.
            Assert.True(lts.FetchLockoutMode(new Authentication()));

            Assert.True(lts.GetFirmPortability(_auth));
            // Portability can be asked for by credentials or by firm code alone; an unknown firm
            // code gives false.
            Assert.True(lts.GetFirmPortability(1001));
            Assert.False(lts.GetFirmPortability(1002));
            _server.Store.Data.Portable = false;
            Assert.False(lts.GetFirmPortability(_auth));
            Assert.False(lts.GetFirmPortability(1001));

            // The firm's service credentials come back for code 1001, and an unknown firm code
            // gives null.
            Authentication credentials = lts.GetFirmUsernamePassword(0, 1001);
            Assert.Equal(new object[] { 1001, "firm1001", "ts-1001" }, new object[] { credentials.FirmCode, credentials.UserName, credentials.Password });
            Assert.Null(lts.GetFirmUsernamePassword(0, 1002));

            Assert.True(lts.TestConnection(_lts));
            // After the server stops, TestConnection and the firm-code portability check both give
            // false instead of throwing.
            _server.Stop();
            Assert.False(lts.TestConnection(_lts));
            Assert.False(lts.GetFirmPortability(1001));
        }
    }
}
