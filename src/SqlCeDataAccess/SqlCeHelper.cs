/*
 * Maps plain objects to rows of the local SQL Server Compact database by reflection. Select,
 * Insert, Update and Delete build their SQL from T's name and its readable, writable, non-indexed
 * public properties. They pass property values as named parameters and run through the shared
 * Fill, Command and Execute helpers. Every method that takes a connection opens and disposes it,
 * so each connection serves one call; CreateConnection makes a fresh one each time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Leap.Timesheet.SqlCeDataAccess
{
    /// <summary>
    /// Reads and writes records in the local database. A record of type T is a row of the table
    /// named after T; its public read/write properties are the columns and Id is the key.
    /// Each call opens the connection it is given and disposes it when done.
    /// </summary>
    public static class SqlCeHelper
    {
        const string KeyName = "Id";

        public static SqlCeConnection CreateConnection(string connectionString)
        {
            return new SqlCeConnection(connectionString);
        }

        public static List<T> Select<T>(SqlCeConnection connection) where T : new()
        {
            var result = new List<T>();
            var properties = Columns<T>();
            using (connection)
            {
                connection.Open();
                DataTable table = Fill(connection, "SELECT * FROM [" + typeof(T).Name + "]");
                foreach (DataRow row in table.Rows)
                {
                    var item = new T();
                    foreach (PropertyInfo property in properties)
                    {
                        // A property with no column of its name, or a DBNull value, keeps whatever
                        // the parameterless constructor gave it.
                        if (!table.Columns.Contains(property.Name) || row.IsNull(property.Name))
                            continue;
                        // ChangeType turns the stored value into the property's type, for example
                        // a stored Int16 into an Int32 property; invariant culture governs any
                        // string conversion.
                        property.SetValue(item, Convert.ChangeType(row[property.Name], property.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts obj without its Id and returns the Id the database gave the new row.
        /// </summary>
        public static int Insert<T>(T obj, SqlCeConnection connection)
        {
            // Id is left out so the database assigns it; properties Id, Name and Hours give INSERT
            // INTO [T] ([Name], [Hours]) VALUES (@Name, @Hours).
            var properties = Columns<T>().Where(p => p.Name != KeyName).ToList();
            string sql = "INSERT INTO [" + typeof(T).Name + "] ("
                + string.Join(", ", properties.Select(p => "[" + p.Name + "]")) + ") VALUES ("
                + string.Join(", ", properties.Select(p => "@" + p.Name)) + ")";
            using (connection)
            {
                connection.Open();
                using (SqlCeCommand command = Command(sql, connection, obj, properties))
                    command.ExecuteNonQuery();
                // @@IDENTITY is read on the same open connection straight after the insert, so it
                // yields the identity this insert produced.
                using (var command = new SqlCeCommand("SELECT @@IDENTITY", connection))
                    return Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }

        public static void Update<T>(T obj, SqlCeConnection connection)
        {
            var properties = Columns<T>();
            // Every column except Id is set from the object. Id stays in the properties list so
            // that it supplies the @Id parameter for the WHERE clause.
            string sql = "UPDATE [" + typeof(T).Name + "] SET "
                + string.Join(", ", properties.Where(p => p.Name != KeyName).Select(p => "[" + p.Name + "] = @" + p.Name))
                + " WHERE [" + KeyName + "] = @" + KeyName;
            Execute(sql, connection, obj, properties);
        }

        public static void Delete<T>(T obj, SqlCeConnection connection)
        {
            string sql = "DELETE FROM [" + typeof(T).Name + "] WHERE [" + KeyName + "] = @" + KeyName;
            // Only the key parameter is bound; no other property value plays any part in the
            // delete.
            Execute(sql, connection, obj, Columns<T>().Where(p => p.Name == KeyName).ToList());
        }

        /// <summary>
        /// Runs the commands in order on one connection; blank commands are skipped.
        /// </summary>
        public static void ExecuteSqlCommands(string[] commands, SqlCeConnection connection)
        {
            // One open connection serves all the commands in order. A failing command throws and
            // stops the rest, while the earlier ones have already run.
            using (connection)
            {
                connection.Open();
                foreach (string text in commands)
                {
                    if (string.IsNullOrWhiteSpace(text))
                        continue;
                    using (var command = new SqlCeCommand(text, connection))
                        command.ExecuteNonQuery();
                }
            }
        }

        public static DataTable ExecuteSelectQuery(string connectionString, string query)
        {
            // Builds its own connection from the string, unlike the other methods, which are
            // handed one.
            using (SqlCeConnection connection = CreateConnection(connectionString))
            {
                connection.Open();
                return Fill(connection, query);
            }
        }

        static List<PropertyInfo> Columns<T>()
        {
            // Indexers and read-only or write-only properties are excluded, so computed properties
            // never become columns.
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .ToList();
        }

        static DataTable Fill(SqlCeConnection connection, string query)
        {
            var table = new DataTable();
            using (var command = new SqlCeCommand(query, connection))
            using (var adapter = new SqlCeDataAdapter(command))
                adapter.Fill(table);
            return table;
        }

        static SqlCeCommand Command<T>(string sql, SqlCeConnection connection, T obj, List<PropertyInfo> properties)
        {
            var command = new SqlCeCommand(sql, connection);
            foreach (PropertyInfo property in properties)
                command.Parameters.AddWithValue("@" + property.Name, property.GetValue(obj, null));
            return command;
        }

        static void Execute<T>(string sql, SqlCeConnection connection, T obj, List<PropertyInfo> properties)
        {
            using (connection)
            {
                connection.Open();
                using (SqlCeCommand command = Command(sql, connection, obj, properties))
                    command.ExecuteNonQuery();
            }
        }
    }
}
