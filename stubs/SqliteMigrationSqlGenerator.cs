// Stand-in for the SQL Server migration SQL generator: writes the migrations' operations as SQLite SQL.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text.RegularExpressions;

namespace DAL.Stubs;

public class SqliteMigrationSqlGenerator : MigrationSqlGenerator
{
    public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
    {
        List<MigrationOperation> operations = migrationOperations.ToList();
        return operations.Select(o => Sql(o, operations, providerManifestToken)).Where(s => s != null).Select(s => new MigrationStatement { Sql = s }).ToList();
    }

    private static string Sql(MigrationOperation operation, List<MigrationOperation> operations, string providerManifestToken) => operation switch
    {
        // SQLite adds no foreign key to an existing table, so each one goes into its CREATE TABLE.
        CreateTableOperation t => "CREATE TABLE " + Name(t.Name) + " (" + string.Join(", ", t.Columns.Select(Column)
            .Concat(t.Columns.Any(c => c.IsIdentity) ? [] : ["PRIMARY KEY (" + Names(t.PrimaryKey.Columns) + ")"])
            .Concat(operations.OfType<AddForeignKeyOperation>().Where(f => f.DependentTable == t.Name)
                .Select(f => "FOREIGN KEY (" + Names(f.DependentColumns) + ") REFERENCES " + Name(f.PrincipalTable) + " (" + Names(f.PrincipalColumns) + ")"))) + ")",
        AddColumnOperation a => "ALTER TABLE " + Name(a.Table) + " ADD COLUMN " + Column(a.Column),
        DropColumnOperation d => "ALTER TABLE " + Name(d.Table) + " DROP COLUMN [" + d.Name + "]",
        // Index names are global in SQLite, so each takes its table's name too.
        CreateIndexOperation i => "CREATE INDEX " + Name(i.Table + "_" + i.Name) + " ON " + Name(i.Table) + " (" + Names(i.Columns) + ")",
        AddForeignKeyOperation => null,
        // The history rows' SQL comes from the provider services; a migration statement has no
        // parameters, so their values are written as literals.
        HistoryOperation h => string.Join(";\n", h.CommandTrees.Select(tree =>
        {
            DbCommand command = SqliteProviderServices.Instance.CreateCommandDefinition(SqliteProviderServices.Instance.GetProviderManifest(providerManifestToken), tree).CreateCommand();
            return Regex.Replace(command.CommandText, @"@\w+", m => command.Parameters[m.Value].Value switch
            {
                byte[] b => "X'" + Convert.ToHexString(b) + "'",
                object v => "'" + v.ToString().Replace("'", "''") + "'",
            });
        })),
        _ => throw new NotSupportedException(operation.GetType().Name),
    };

    // SQLite columns take values of any type; only an identity key must be INTEGER PRIMARY KEY.
    private static string Column(ColumnModel column) =>
        "[" + column.Name + "]" + (column.IsIdentity ? " INTEGER PRIMARY KEY AUTOINCREMENT" : "") + (column.IsNullable == false ? " NOT NULL" : "");

    // Table names come as dbo.X; SQLite takes X.
    private static string Name(string table) => "[" + table.Substring(table.IndexOf('.') + 1) + "]";

    private static string Names(IEnumerable<string> columns) => string.Join(", ", columns.Select(c => "[" + c + "]"));
}
