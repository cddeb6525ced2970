// Stand-in for the external PacientesDB PostgreSQL database: its public.paciente table, with a few rows.
using System.Data.Entity;
using System.Linq;

namespace DAL.Stubs;

public static class PacientesDatabase
{
    public static void EnsureCreated(Database database)
    {
        if (database.SqlQuery<long>("SELECT count(*) FROM sqlite_master WHERE name = @p0", "paciente").Single() == 0)
        {
            database.ExecuteSqlCommand(@"CREATE TABLE paciente (tipodcto_cod TEXT, paciente_cod TEXT, nit TEXT, ape1 TEXT, nom1 TEXT,
    direccion TEXT, telefono TEXT, nacio TEXT, sexo TEXT);
INSERT INTO paciente (tipodcto_cod, paciente_cod, ape1, nom1, nacio) VALUES (@p0, @p1, @p2, @p3, @p4), (@p5, @p6, @p7, @p8, @p9);",
                "CC", "1001", "Gomez", "Ana", "1980-05-01", "TI", "2002", "Ruiz", "Luis", "2005-10-12");
        }
    }
}
