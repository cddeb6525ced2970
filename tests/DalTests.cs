/*
 * Tests the DAL against SQLite files with xUnit. The static constructor sets INVInitializer, and
 * the helpers build terceros and relations and save them in a context of their own. Each test then
 * reads through new contexts, so its checks see what reached the database. The tests cover owners,
 * relation subtypes, foreign keys that block deletes, validation messages, the initializer and
 * migrations, and pacientes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Validation;
using System.Linq;
using DAL.Exceptions;
using DAL.ModeloPG;
using DAL.Models;
using DAL.Stubs;
using Xunit;

// The tests share the SQLite files.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DAL.Tests;

public class DalTests
{
    /// <summary>
    /// Runs before this class first uses a context, so the initializer applies to the first one.
    /// </summary>
    static DalTests() => Database.SetInitializer(new INVInitializer());

    private static readonly DateTime Now = DateTime.Now;

    /// <summary>
    /// T(T()) gives a tercero whose own owner has none.
    /// </summary>
    private static Tercero T(Tercero propietario = null) => new() { Propietario = propietario, FecReg = Now, FecMod = Now };

    private static RelacionTercero Rel(RelacionTercero r, Tercero principal, Tercero secundario)
    {
        (r.Principal, r.Secundario, r.FecReg, r.FecMod) = (principal, secundario, Now, Now);
        return r;
    }

    /// <summary>
    /// Set(row.GetType()) chooses each row's set at run time, so entity types can be mixed. Once
    /// the rows are saved, their objects hold the generated keys that the tests look up.
    /// </summary>
    private static void Save(params object[] rows)
    {
        using INVContext db = new();
        foreach (object row in rows)
            db.Set(row.GetType()).Add(row);
        db.SaveChanges();
    }

    [Fact]
    public void TerceroKeepsItsOwnerAndChanges()
    {
        Tercero owned = T(T());
        Save(owned);
        using (INVContext db = new())
        {
            Tercero read = db.Terceros.Include(t => t.Propietario).Single(t => t.TerceroID == owned.TerceroID);
            // The owner loaded with read must list read as its one owned tercero, and as that same
            // object.
            Assert.Same(read, read.Propietario.TercerosPropietario.Single());
            read.Telefono = "555";
            db.SaveChanges();
        }
        using INVContext check = new();
        Assert.Equal("555", check.Terceros.Find(owned.TerceroID).Telefono);
    }

    [Fact]
    public void EachRelationSetReturnsItsSubtypeWithItsTipo()
    {
        Tercero a = T(), b = T();
        Save(Rel(new RelacionEmpleado(), a, b), Rel(new RelacionProveedor(), a, b), Rel(new RelacionCliente(), a, b), Rel(new RelacionMedico(), a, b));
        using INVContext db = new();
        // Rows from other tests stay in the file, so this filters by a's key.
        List<RelacionTercero> all = db.RelacionesTerceros.Where(r => r.PrincipalID == a.TerceroID).ToList();
        Assert.Equal(4, all.Count);
        Assert.All(all, r => Assert.Equal("Relacion" + r.Tipo, ObjectContext.GetObjectType(r.GetType()).Name));
        IQueryable<RelacionTercero>[] sets = [db.RelacionesEmpleados, db.RelacionesProveedor, db.RelacionesCliente, db.RelacionesMedico];
        // Single fails if a subtype set also returned another subtype's row.
        Assert.Equal(["Empleado", "Proveedor", "Cliente", "Medico"], sets.Select(s => s.Single(r => r.PrincipalID == a.TerceroID).Tipo));
    }

    [Fact]
    public void ResolucionAndLabReportBelongToTheirTercero()
    {
        Tercero empresa = T();
        Save(new ResolucioneEmpresa { Empresa = empresa, Inicio = 1, Final = 100, Actual = 7, FechaExpedicion = Now, FechaReg = Now },
            new LaboratoriosDescargados { Propietario = empresa, Fecha = Now });
        using INVContext db = new();
        ResolucioneEmpresa r = db.ResolucioneEmpresa.Include(x => x.Empresa).Single(x => x.EmpresaID == empresa.TerceroID);
        Assert.Equal((1, 100, 7), (r.Inicio, r.Final, r.Actual));
        Assert.Same(r.Empresa, db.LaboratoriosDescargados.Single(l => l.PropietarioID == empresa.TerceroID).Propietario);
        Assert.Equal((1, 1), (r.Empresa.ResolucionesEmpresa.Count, r.Empresa.LaboratoriosDescargadosPropietario.Count));
    }

    [Fact]
    public void ReferencedTerceroIsNotDeleted()
    {
        Tercero[] referenced = [T(), T(), T(), T(), T()];
        // Each tercero is referenced in a different way: as an owner, as a principal, as a
        // secondary, as an empresa and as a lab report's owner.
        Save(T(referenced[0]), Rel(new RelacionCliente(), referenced[1], referenced[2]),
            new ResolucioneEmpresa { Empresa = referenced[3], FechaExpedicion = Now, FechaReg = Now }, new LaboratoriosDescargados { Propietario = referenced[4], Fecha = Now });
        foreach (Tercero t in referenced)
        {
            using INVContext db = new();
            db.Terceros.Remove(db.Terceros.Find(t.TerceroID));
            // Every delete must fail; a new context for each one keeps a failed removal from
            // carrying over.
            Assert.Throws<DbUpdateException>(() => db.SaveChanges());
        }
    }

    private class ValidatingContext : INVContext
    {
        /// <summary>
        /// Every entity fails with the same error, so the message below is fixed.
        /// </summary>
        protected override DbEntityValidationResult ValidateEntity(DbEntityEntry entityEntry, IDictionary<object, object> items) =>
            new DbEntityValidationResult(entityEntry, [new DbValidationError("NombreCompleto", "Requerido")]);
    }

    [Fact]
    public void ValidationFailureIsFormatted()
    {
        using ValidatingContext db = new();
        db.Terceros.Add(T());
        // SaveChanges has to wrap EF's validation exception, keeping it as the inner exception.
        FormattedDbEntityValidationException ex = Assert.Throws<FormattedDbEntityValidationException>(() => db.SaveChanges());
        Assert.IsType<DbEntityValidationException>(ex.InnerException);
        Assert.Equal("Tercero in state Added:\n- NombreCompleto: Requerido\n", ex.Message);
    }

    private static DbMigrator Migrator() =>
        new DbMigrator((DbMigrationsConfiguration)Activator.CreateInstance(typeof(INVContext).Assembly.GetType("DAL.Migrations.Configuration"), true));

    private static List<string> RelacionColumns()
    {
        using INVContext db = new();
        return db.Database.SqlQuery<string>("SELECT name FROM pragma_table_info(@p0)", "RelacionTercero").ToList();
    }

    [Fact]
    public void InitializerCreatesKeepsAndRecreatesTheDatabase()
    {
        Tercero kept = T();
        INVInitializer initializer = new();
        using (INVContext db = new())
        {
            db.Database.Delete();
            initializer.InitializeDatabase(db);
            db.Terceros.Add(kept);
            // Reinitialized can find kept afterwards only because this call stores it.
            initializer.Ini(db);
        }
        Tercero Reinitialized()
        {
            using INVContext db = new();
            initializer.InitializeDatabase(db);
            return db.Terceros.Find(kept.TerceroID);
        }
        // Initializing a database that is already current keeps its rows.
        Assert.NotNull(Reinitialized());
        Migrator().Update("20160412-01");
        // After the revert the initializer rebuilds the database, so kept is gone and the rebuilt
        // table has Tipo again.
        Assert.Null(Reinitialized());
        Assert.Contains("Tipo", RelacionColumns());
    }

    [Fact]
    public void MigrationRevertsAndRestoresTipo()
    {
        // Initialized first, so that INVInitializer does not recreate the reverted database.
        using (INVContext db = new())
            db.Database.Initialize(false);
        Migrator().Update("20160412-01");
        Assert.DoesNotContain("Tipo", RelacionColumns());
        Migrator().Update();
        Assert.Contains("Tipo", RelacionColumns());
    }

    [Fact]
    public void PacientesSharingTheTipoAreApartAndNullNacioFails()
    {
        // The Ticks suffix keeps each run's codes apart from rows left by earlier runs.
        string shared = "S" + Now.Ticks, unborn = "N" + Now.Ticks;
        using db_Entities pg = new();
        PacientesDatabase.EnsureCreated(pg.Database);
        // Parameters: @p0 is shared, @p1 is Now, @p2 is unborn, @p3 is "1" and @p4 is "2". The
        // first two rows share tipodcto_cod and nacio.
        pg.Database.ExecuteSqlCommand("INSERT INTO paciente (tipodcto_cod, paciente_cod, nacio) VALUES (@p0, @p3, @p1), (@p0, @p4, @p1), (@p2, @p3, NULL)",
            shared, Now, unborn, "1", "2");
        // Two rows with the same tipodcto_cod must come back as two pacientes.
        Assert.Equal(["1", "2"], pg.Paciente.Where(p => p.tipodcto_cod == shared).ToList().Select(p => p.paciente_cod).Order());
        // Materializing the row whose nacio is null must throw ConstraintException.
        Assert.Throws<ConstraintException>(() => pg.Paciente.Where(p => p.tipodcto_cod == unborn).ToList());
    }
}
