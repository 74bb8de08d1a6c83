/*
 * Stores and fetches objects in a local SQL Server Compact file in the application data directory,
 * passing the SQL work to SqlCeHelper. The constructor points the AppDomain's DataDirectory at
 * that folder, so the |DataDirectory| connection string resolves to the same file as DatabasePath.
 * Each operation gets its own connection through the Connection property. InitialiseDatabase
 * creates the file from an embedded template when it is missing, BackupDatabase copies it into a
 * backup folder, and ClearDatabase backs it up before deleting it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using Leap.Timesheet.Common;
using Leap.Timesheet.SqlCeDataAccess;
using Leap.Timesheet.ObjectModel;

namespace Leap.Timesheet.Providers
{
    public class SqlCeDataProvider : DataProvider
    {
        public SqlCeDataProvider()
        {
            // This must run before any connection is opened, or the |DataDirectory| token in
            // ConnectionString would not resolve to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", this.ApplicationDataDirectory);
        }
        SqlCeConnection Connection
        {
            get
            {
                // Returns a new connection on every read, so calls share no connection.
                return SqlCeHelper.CreateConnection(ConnectionString);
            }
        }

        public override string DatabasePath
        {
            get { return GeneralUtilities.ApplicationDataDirectory + "\\LEAP_Timesheet.sdf"; }
        }

        string ApplicationDataDirectory
        {
            get
            {
                return GeneralUtilities.ApplicationDataDirectory;
            }
        }

        public override List<T> Fetch<T>()
        {
            return SqlCeHelper.Select<T>(Connection);
        }

        public override void Save<T>(T obj)
        {
            IPrimaryKey objId = (IPrimaryKey)obj;

            // If id is positive, then update, otherwise insert
            if (objId.Id > 0)
            {
                SqlCeHelper.Update<T>(obj, Connection);
                Console.WriteLine("Saved " + objId.Id);
                LogHelper.LogInfo("SqlCeDataProvider.Save<T>() - Saved - " + typeof(T).Name + " ObjID:" + objId.Id);
            }
            else
            {
                // The value returned by Insert becomes the object's Id, so a later Save of the
                // same object takes the update branch; e.g. an object with Id 0 is inserted and
                // gets, say, 12, and its next Save updates row 12.
                objId.Id = SqlCeHelper.Insert<T>(obj, Connection);
                Console.WriteLine("Inserted " + objId.Id);
                LogHelper.LogInfo("SqlCeDataProvider.Save<T>() - Inserted - " + typeof(T).Name + " ObjID:" + objId.Id);
            }
        }

        public override void Delete<T>(T obj)
        {
            IPrimaryKey objId = (IPrimaryKey)obj;

            // Only delete items with a positive Id
            if (objId.Id > 0)
            {
                // An object that was never inserted (Id 0 or less) has no row, so the call does
                // nothing for it.
                SqlCeHelper.Delete<T>(obj, Connection);
            }
        }

        public override void ClearDatabase()
        {
            if (!File.Exists(DatabasePath))
                return;

            // The current file is copied to the backup folder before deletion, so clearing leaves
            // a copy behind.
            BackupDatabase();
            File.Delete(DatabasePath);
        }

        public override void InitialiseDatabase()
        {
            // If the db doesn't exist create it...
            if (!File.Exists(DatabasePath))
            {
                // A freshly written template is recorded as tuned up to the running product
                // version, and this path returns without setting IsDatabaseReady or
                // WasDatabaseFoundAtStart.
                CreateDatabase(DatabasePath);
                Application.Instance.ServerSettings.LastTuneUpVersion = System.Windows.Forms.Application.ProductVersion;
                return;
            }

            Application.Instance.IsDatabaseReady = true;
            WasDatabaseFoundAtStart = true;
        }

        public bool WasDatabaseFoundAtStart
        {
            get;
            private set;
        }

        private void CreateDatabase(string filename)
        {
            File.WriteAllBytes(filename, Properties.Resources.LEAP_Timesheet);
        }

        static string ConnectionString
        {
            get
            {
                return "Data Source='|DataDirectory|\\LEAP_Timesheet.sdf'";
            }
        }

        public override void BackupDatabase()
        {
            if (!File.Exists(DatabasePath))
                return;

            var backupPath = GeneralUtilities.GetBackupPath(ApplicationDataDirectory);
            var destPath = Path.Combine(backupPath, Path.GetFileName(DatabasePath));

            // File.Copy is called without overwrite, so it throws if the backup folder already
            // holds a file with this name.
            File.Copy(DatabasePath, destPath);
        }

        public override string[] GetSqlCommands(string resourceName)
        {
            // Scripts are split on the literal text [GO] and empty pieces are dropped; an empty or
            // missing script yields one empty command rather than an empty array.
            string[] commandSeparators = new string[] { @"[GO]" };
            var helper = new ResourceHelper<SqlCeDataProvider>(@"Leap.Timesheet.Providers.Properties.Resources");
            string sqlScript = helper.FetchResource(resourceName);
            if (String.IsNullOrEmpty(sqlScript))
                return new string[] { string.Empty };
            return sqlScript.Split(commandSeparators, StringSplitOptions.RemoveEmptyEntries);
        }

        public override void ExecuteSqlCommands(string[] commands)
        {
            SqlCeHelper.ExecuteSqlCommands(commands, SqlCeHelper.CreateConnection(ConnectionString));
        }
    }
}
