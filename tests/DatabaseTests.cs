/*
 * Gives each test its own database folder and provider, because xUnit builds a new DatabaseTests
 * for every test and calls Dispose after it. The constructor also makes this provider the
 * application's data provider, since the tests save entities through their own Save method as well
 * as through the provider and expect both to reach the same database. Dispose clears the
 * LEAP_TIMESHEET_DATA environment variable and deletes the folder recursively, backup folders
 * included.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using Leap.Timesheet.SqlCeDataAccess;
using Xunit;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Providers.Tests
{
    /// <summary>
    /// The local database jobs, each through SqlCeDataProvider on a database in a new folder.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        readonly string _folder;
        readonly SqlCeDataProvider _provider;

        public DatabaseTests()
        {
            _folder = Ui.NewDataFolder();
            _provider = new SqlCeDataProvider();
            Application.Instance.DataProvider = _provider;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("LEAP_TIMESHEET_DATA", null);
            Directory.Delete(_folder, true);
        }

        string DatabaseFile
        {
            get { return Path.Combine(_folder, "LEAP_Timesheet.sdf"); }
        }

        [Fact]
        public void InitialiseDatabaseWritesANewDatabaseThenFindsIt()
        {
            // Starts from a stale tune-up version and a not-ready flag so both changes are seen.
            // The first call writes a new database, records the product version and reports the
            // file as not found at start, leaving an empty Firm table; the second call finds the
            // file.
            Application.Instance.ServerSettings.LastTuneUpVersion = "1.0";
            Application.Instance.IsDatabaseReady = false;

            _provider.InitialiseDatabase();
            Assert.True(File.Exists(DatabaseFile));
            Assert.Equal(System.Windows.Forms.Application.ProductVersion, Application.Instance.ServerSettings.LastTuneUpVersion);
            Assert.False(_provider.WasDatabaseFoundAtStart);
            Assert.Empty(_provider.Fetch<Firm>());

            _provider.InitialiseDatabase();
            Assert.True(_provider.WasDatabaseFoundAtStart);
            Assert.True(Application.Instance.IsDatabaseReady);
        }

        [Fact]
        public void SaveInsertsThenUpdatesFetchReadsAllDeleteRemovesOne()
        {
            _provider.InitialiseDatabase();
            // FirmCode 101 and 202, with a flag set only on the second; Ids are handed out on
            // insert, in increasing order.
            var first = new Firm { FirmCode = 101 };
            var second = new Firm { FirmCode = 202, IsLockOut = true };
            first.Save();
            _provider.Save(second);
            Assert.True(first.Id > 0);
            Assert.True(second.Id > first.Id);

            // Saving an entity that already has an Id updates its row, so two rows remain and each
            // keeps its own flags.
            first.IsResynch = true;
            first.Save();
            var firms = _provider.Fetch<Firm>().OrderBy(f => f.Id).ToList();
            Assert.Equal(2, firms.Count);
            Assert.Equal(new[] { 101, 202 }, firms.Select(f => f.FirmCode));
            Assert.Equal(new[] { first.Id, second.Id }, firms.Select(f => f.Id));
            Assert.True(firms[0].IsResynch && !firms[0].IsLockOut);
            Assert.True(firms[1].IsLockOut && !firms[1].IsResynch);

            _provider.Delete(second);
            // Deleting a Firm that was never saved removes nothing and does not throw.
            _provider.Delete(new Firm());
            Assert.Equal(first.Id, Assert.Single(_provider.Fetch<Firm>()).Id);

            // A deleted Id is not handed out again.
            var third = new Firm { FirmCode = 303 };
            third.Save();
            Assert.True(third.Id > second.Id);
        }

        [Fact]
        public void BackupCopiesIntoANewFolderAndClearBacksUpThenDeletes()
        {
            // With no database file yet, clear and backup make no backup folder.
            _provider.ClearDatabase();
            _provider.BackupDatabase();
            Assert.Empty(Directory.GetDirectories(_folder));

            _provider.InitialiseDatabase();
            new Firm { FirmCode = 7 }.Save();
            // The backup is a byte-for-byte copy of the database file, placed in a new folder
            // whose name starts with Backup.
            _provider.BackupDatabase();
            string backup = Assert.Single(Directory.GetDirectories(_folder, "Backup*"));
            Assert.Equal(File.ReadAllBytes(DatabaseFile), File.ReadAllBytes(Path.Combine(backup, "LEAP_Timesheet.sdf")));

            // Clearing first makes a second backup folder, then deletes the file.
            _provider.ClearDatabase();
            Assert.False(File.Exists(DatabaseFile));
            string cleared = Assert.Single(Directory.GetDirectories(_folder, "Backup*"), d => d != backup);

            // The data analyser reads a backup by its folder.
            DataTable table = SqlCeHelper.ExecuteSelectQuery("Data Source='" + cleared + "\\LEAP_Timesheet.sdf'", "SELECT FirmCode FROM Firm");
            Assert.Equal(7, Convert.ToInt32(Assert.Single(table.Rows.Cast<DataRow>())[0]));
            // Querying the deleted file throws, and no new file is made at that path.
            Assert.ThrowsAny<Exception>(() => SqlCeHelper.ExecuteSelectQuery("Data Source='" + _folder + "\\LEAP_Timesheet.sdf'", "SELECT * FROM Firm"));
            Assert.False(File.Exists(DatabaseFile));
        }

        [Fact]
        public void ChangeDatabaseSchemaScriptsBringAnOldDatabaseUpToDate()
        {
            _provider.InitialiseDatabase();
            // A database from before the Firm table.
            _provider.ExecuteSqlCommands(new[] { "DROP TABLE Firm" });

            // The newest script splits into two commands.
            Assert.Equal(2, _provider.GetSqlCommands("_20118_ChangeDatabaseSchema").Length);
            // Run from oldest to newest, the scripts bring back Firm with the FirmCode, IsLockOut
            // and IsResynch columns checked below.
            foreach (string name in new[] { "_1357_ChangeDatabaseSchema", "_20113_ChangeDatabaseSchema", "_20118_ChangeDatabaseSchema" })
                _provider.ExecuteSqlCommands(_provider.GetSqlCommands(name));

            new Firm { FirmCode = 5, IsLockOut = true, IsResynch = true }.Save();
            Firm saved = Assert.Single(_provider.Fetch<Firm>());
            Assert.True(saved.FirmCode == 5 && saved.IsLockOut && saved.IsResynch);

            // A missing script is one empty command, which runs as nothing; a failing piece is reported.
            Assert.Equal(new[] { string.Empty }, _provider.GetSqlCommands("NoSuchScript"));
            _provider.ExecuteSqlCommands(_provider.GetSqlCommands("NoSuchScript"));
            // Running the 20113 script a second time, after it has already been applied, is the
            // failing case.
            Assert.ThrowsAny<Exception>(() => _provider.ExecuteSqlCommands(_provider.GetSqlCommands("_20113_ChangeDatabaseSchema")));
        }
    }
}
