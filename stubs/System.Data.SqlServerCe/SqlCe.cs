// Stand-in for the SQL Server Compact data provider: the same calls, run on SQLite through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        /// <summary>
        /// Takes "Data Source='file'", where file may start with |DataDirectory| and use backslashes.
        /// </summary>
        public SqlCeConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // Only the Data Source key is read in this stub; any other key, such as Password,
            // which the real SqlCeConnection applies, is ignored.
            string path = Convert.ToString(builder["Data Source"]);
            if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                string dataDirectory = Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory"));
                path = dataDirectory + "\\" + path.Substring("|DataDirectory|".Length).TrimStart('\\', '/');
            }
            if (Path.DirectorySeparatorChar != '\\')
                path = path.Replace('\\', Path.DirectorySeparatorChar);
            // A missing database file is an error, as it is for the compact engine; SQLite would make a new one.
            Inner = new SqliteConnection("Data Source=" + path + ";Version=3;FailIfMissing=True");
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            // The compact engine's @@IDENTITY is SQLite's last_insert_rowid().
            Inner = new SqliteCommand(commandText.Replace("@@IDENTITY", "last_insert_rowid()"), connection.Inner);
            Parameters = new SqlCeParameterCollection(Inner.Parameters);
        }

        public SqlCeParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Inner.ExecuteScalar();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqlCeParameterCollection
    {
        readonly SqliteParameterCollection _inner;

        internal SqlCeParameterCollection(SqliteParameterCollection inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Returns nothing in this stub, unlike the real AddWithValue, which returns the
        /// SqlCeParameter it added.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            _inner.Add(new SqliteParameter(parameterName, value ?? DBNull.Value));
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable
    {
        readonly SqliteDataAdapter _inner;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            _inner = new SqliteDataAdapter(selectCommand.Inner);
        }

        public int Fill(DataTable dataTable)
        {
            return _inner.Fill(dataTable);
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
