using System;
using System.IO;
using Leap.Timesheet.Common;
using Leap.Timesheet.ObjectModel.DataObjects.Server;
using Leap.Timesheet.Providers;
using Application = Leap.Timesheet.ObjectModel.Application;

namespace Leap.Timesheet.Example
{
    // The local database jobs. The database lives in the application data folder
    // (LEAP_TIMESHEET_DATA names another one).
    static partial class Program
    {
        static SqlCeDataProvider Database
        {
            get { return (SqlCeDataProvider)Application.Instance.DataProvider; }
        }

        // db-init: writes a new database, or finds the one already there.
        static void db_init(string[] args)
        {
            Database.InitialiseDatabase();
            if (Database.WasDatabaseFoundAtStart)
                Console.WriteLine("Found " + Database.DatabasePath + " (database ready: " + Application.Instance.IsDatabaseReady + ")");
            else
                Console.WriteLine("Created " + Database.DatabasePath + " (last tune-up version " + Application.Instance.ServerSettings.LastTuneUpVersion + ")");
        }

        // db-save FIRMCODE [ID] [lockout] [resynch]: inserts a firm, or updates the one with ID.
        static void db_save(string[] args)
        {
            Database.InitialiseDatabase();
            var firm = new Firm { FirmCode = int.Parse(Arg(args, 0)) };
            firm.Id = Number(args, 1);
            firm.IsLockOut = Array.IndexOf(args, "lockout") >= 0;
            firm.IsResynch = Array.IndexOf(args, "resynch") >= 0;
            firm.Save();
            db_list(args);
        }

        // db-list: prints every firm in the database.
        static void db_list(string[] args)
        {
            Database.InitialiseDatabase();
            foreach (Firm firm in Database.Fetch<Firm>())
                Console.WriteLine("Firm " + firm.Id + ": code " + firm.FirmCode + ", lockout " + firm.IsLockOut + ", resynch " + firm.IsResynch);
        }

        // db-delete ID: removes the firm with ID.
        static void db_delete(string[] args)
        {
            Database.InitialiseDatabase();
            Database.Delete(new Firm { Id = int.Parse(Arg(args, 0)) });
            db_list(args);
        }

        // db-backup: copies the database into a new Backup folder.
        static void db_backup(string[] args)
        {
            Database.BackupDatabase();
            PrintBackups();
        }

        // db-clear: backs the database up, then deletes it.
        static void db_clear(string[] args)
        {
            Database.ClearDatabase();
            Console.WriteLine(Database.DatabasePath + (File.Exists(Database.DatabasePath) ? " is still there" : " is gone"));
            PrintBackups();
        }

        // db-script NAME...: runs schema change scripts (e.g. _20118_ChangeDatabaseSchema) piece by piece,
        // as a database from before that version needs them.
        static void db_script(string[] args)
        {
            Database.InitialiseDatabase();
            foreach (string name in args)
            {
                string[] commands = Database.GetSqlCommands(name);
                foreach (string command in commands)
                    Console.WriteLine(name + ": " + command.Trim());
                try
                {
                    Database.ExecuteSqlCommands(commands);
                    Console.WriteLine(name + ": ran " + commands.Length + " command(s)");
                }
                catch (Exception ex)
                {
                    Console.WriteLine(name + ": failed: " + ex.Message);
                }
            }
            db_list(args);
        }

        static void PrintBackups()
        {
            foreach (string folder in Directory.GetDirectories(GeneralUtilities.ApplicationDataDirectory, "Backup*"))
                Console.WriteLine("Backup: " + folder + (File.Exists(Path.Combine(folder, "LEAP_Timesheet.sdf")) ? " (holds LEAP_Timesheet.sdf)" : ""));
        }
    }
}
