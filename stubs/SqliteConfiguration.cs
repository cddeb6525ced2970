// Stand-in registration: the SQLite provider services and migration SQL generator above, named by the
// example's App.config in place of the SQL Server and PostgreSQL providers.
using System.Data.Entity;
using Microsoft.Data.Sqlite;

namespace DAL.Stubs
{
    public class SqliteConfiguration : DbConfiguration
    {
        public SqliteConfiguration()
        {
            SetProviderFactory("Microsoft.Data.Sqlite", SqliteFactory.Instance);
            SetProviderServices("Microsoft.Data.Sqlite", SqliteProviderServices.Instance);
            SetMigrationSqlGenerator("Microsoft.Data.Sqlite", () => new SqliteMigrationSqlGenerator());
        }
    }
}
