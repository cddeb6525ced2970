// Stand-in for the SQL Server and PostgreSQL EF6 providers: EF6 provider services over a SQLite file, and the
// DbConfiguration that registers them. System.Data.SQLite.EF6 writes the SQL; Microsoft.Data.Sqlite runs it.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite.EF6;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DAL.Stubs;

/// <summary>
/// EF6 provider services over a SQLite file, registered by SqliteConfiguration, where
/// System.Data.SQLite's services supply the manifest and SQL and each command is copied into a
/// Microsoft.Data.Sqlite command to run.
/// </summary>
public class SqliteProviderServices : DbProviderServices
{
    public static readonly SqliteProviderServices Instance = new();

    private static readonly DbProviderServices SqlWriter =
        (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

    /// <summary>
    /// The token is fixed whatever the connection, where SQL Server's provider reads a version
    /// token from the server.
    /// </summary>
    protected override string GetDbProviderManifestToken(DbConnection connection) => "ISO8601";

    protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => SqlWriter.GetProviderManifest(manifestToken);

    protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
        new CommandDefinition(SqlWriter.CreateCommandDefinition(providerManifest, commandTree));

    protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
        File.Exists(connection.DataSource);

    protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
    {
        connection.Open();
        connection.Close();
    }

    protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
    {
        SqliteConnection.ClearAllPools();
        File.Delete(connection.DataSource);
    }

    // The SQL writer's command is a prototype: its text and parameters' values go into a Microsoft.Data.Sqlite
    // command, with SQLite's changes() for System.Data.SQLite's own last_rows_affected().
    private class CommandDefinition(DbCommandDefinition prototype) : DbCommandDefinition
    {
        public override DbCommand CreateCommand()
        {
            DbCommand source = prototype.CreateCommand();
            SqliteCommand command = new(source.CommandText.Replace("last_rows_affected()", "changes()"));
            foreach (DbParameter p in source.Parameters)
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
            return command;
        }
    }
}

public class SqliteConfiguration : DbConfiguration
{
    public SqliteConfiguration()
    {
        SetProviderFactory("Microsoft.Data.Sqlite", SqliteFactory.Instance);
        SetProviderServices("Microsoft.Data.Sqlite", SqliteProviderServices.Instance);
        SetMigrationSqlGenerator("Microsoft.Data.Sqlite", () => new SqliteMigrationSqlGenerator());
    }
}
