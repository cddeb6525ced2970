// Stand-in for the SQL Server and PostgreSQL EF6 providers, which these machines lack: EF6 provider
// services over a SQLite file. System.Data.SQLite.EF6 writes the SQL; Microsoft.Data.Sqlite runs it.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite.EF6;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DAL.Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        private static readonly DbProviderServices SqlWriter =
            (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "ISO8601";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlWriter.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new CommandDefinition(SqlWriter.CreateCommandDefinition(providerManifest, commandTree));
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(connection.DataSource);
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (SqliteConnection file = new SqliteConnection(connection.ConnectionString))
            {
                file.Open();
            }
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            SqliteConnection.ClearAllPools();
            File.Delete(connection.DataSource);
        }

        // The SQL writer's command is a prototype: its text and parameters move to a Microsoft.Data.Sqlite
        // command, with SQLite's changes() for System.Data.SQLite's own last_rows_affected().
        private class CommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition _prototype;

            public CommandDefinition(DbCommandDefinition prototype)
            {
                _prototype = prototype;
            }

            public override DbCommand CreateCommand()
            {
                DbCommand prototype = _prototype.CreateCommand();
                SqliteCommand command = new SqliteCommand(prototype.CommandText.Replace("last_rows_affected()", "changes()"));
                foreach (DbParameter p in prototype.Parameters)
                {
                    command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value) { DbType = p.DbType, Direction = p.Direction });
                }
                return command;
            }
        }
    }
}
