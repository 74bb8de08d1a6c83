using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

namespace Leap.Timesheet.SqlCeDataAccess
{
    public static class SqlCeHelper
    {
        public static SqlCeConnection CreateConnection(string connectionString) { throw new NotImplementedException("gaps.md section C"); }
        public static List<T> Select<T>(SqlCeConnection connection) where T : new() { throw new NotImplementedException("gaps.md section C"); }
        public static int Insert<T>(T obj, SqlCeConnection connection) { throw new NotImplementedException("gaps.md section C"); }
        public static void Update<T>(T obj, SqlCeConnection connection) { throw new NotImplementedException("gaps.md section C"); }
        public static void Delete<T>(T obj, SqlCeConnection connection) { throw new NotImplementedException("gaps.md section C"); }
        public static void ExecuteSqlCommands(string[] commands, SqlCeConnection connection) { throw new NotImplementedException("gaps.md section C"); }
        public static DataTable ExecuteSelectQuery(string connectionString, string query) { throw new NotImplementedException("gaps.md section C"); }
    }
}
