// Stand-in for the SQL Server migration SQL generator: writes the migrations' operations as SQLite SQL.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text.RegularExpressions;

namespace DAL.Stubs
{
    public class SqliteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            List<MigrationOperation> operations = migrationOperations.ToList();
            return operations.SelectMany(o => Sql(o, operations, providerManifestToken)).Select(s => new MigrationStatement { Sql = s }).ToList();
        }

        private static IEnumerable<string> Sql(MigrationOperation operation, List<MigrationOperation> operations, string providerManifestToken)
        {
            switch (operation)
            {
                case CreateTableOperation table:
                    // SQLite adds no foreign key to an existing table, so each one is written here.
                    IEnumerable<string> parts = table.Columns.Select(Column);
                    if (!table.Columns.Any(c => c.IsIdentity))
                        parts = parts.Append("PRIMARY KEY (" + Names(table.PrimaryKey.Columns) + ")");
                    parts = parts.Concat(operations.OfType<AddForeignKeyOperation>().Where(f => f.DependentTable == table.Name)
                        .Select(f => "FOREIGN KEY (" + Names(f.DependentColumns) + ") REFERENCES " + Name(f.PrincipalTable) + " (" + Names(f.PrincipalColumns) + ")"));
                    return new[] { "CREATE TABLE " + Name(table.Name) + " (" + string.Join(", ", parts) + ")" };
                case AddColumnOperation add:
                    return new[] { "ALTER TABLE " + Name(add.Table) + " ADD COLUMN " + Column(add.Column) };
                case DropColumnOperation drop:
                    return new[] { "ALTER TABLE " + Name(drop.Table) + " DROP COLUMN [" + drop.Name + "]" };
                case CreateIndexOperation index:
                    // Index names are global in SQLite, so each takes its table's name.
                    return new[] { "CREATE " + (index.IsUnique ? "UNIQUE " : "") + "INDEX [" + Bare(index.Table) + "_" + index.Name + "] ON " + Name(index.Table) + " (" + Names(index.Columns) + ")" };
                case DropTableOperation drop:
                    return new[] { "DROP TABLE " + Name(drop.Name) };
                case AddForeignKeyOperation _:
                case DropForeignKeyOperation _:
                case DropIndexOperation _:
                    // Written into CREATE TABLE, or dropped with their table.
                    return new string[0];
                case HistoryOperation history:
                    // A migration statement has no parameters, so their values are written as literals.
                    DbProviderManifest manifest = SqliteProviderServices.Instance.GetProviderManifest(providerManifestToken);
                    return history.CommandTrees.Select(tree =>
                    {
                        DbCommand command = SqliteProviderServices.Instance.CreateCommandDefinition(manifest, tree).CreateCommand();
                        return Regex.Replace(command.CommandText, @"@\w+", m => Literal(command.Parameters[m.Value].Value));
                    }).ToList();
                default:
                    throw new NotSupportedException(operation.GetType().Name);
            }
        }

        private static string Column(ColumnModel column)
        {
            string type = column.Type == PrimitiveTypeKind.Int32 || column.Type == PrimitiveTypeKind.Boolean ? "INTEGER"
                : column.Type == PrimitiveTypeKind.Double ? "REAL"
                : column.Type == PrimitiveTypeKind.Binary ? "BLOB" : "TEXT";
            return "[" + column.Name + "] " + type + (column.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : "") + (column.IsNullable == false ? " NOT NULL" : "");
        }

        // Table names come as dbo.X; SQLite takes X.
        private static string Bare(string table)
        {
            return table.Substring(table.IndexOf('.') + 1);
        }

        private static string Name(string table)
        {
            return "[" + Bare(table) + "]";
        }

        private static string Names(IEnumerable<string> columns)
        {
            return string.Join(", ", columns.Select(c => "[" + c + "]"));
        }

        private static string Literal(object value)
        {
            return value is byte[] bytes ? "X'" + Convert.ToHexString(bytes) + "'"
                : value == null || value is DBNull ? "NULL" : "'" + value.ToString().Replace("'", "''") + "'";
        }
    }
}
