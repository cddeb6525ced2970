// The DAL's example: stores terceros and what belongs to them, reads them back, and lists the pacientes.
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using DAL.ModeloPG;
using DAL.Models;
using DAL.Stubs;

// The initializer must be set before the first INVContext is used, because EF applies it when a
// context type is first used.
Database.SetInitializer(new INVInitializer());
// One timestamp serves every row, so FecReg and FecMod match everywhere.
DateTime now = DateTime.Now;
using (INVContext db = new())
{
    Tercero empresa = new() { NombreCompleto = "Clinica S.A.", FecReg = now, FecMod = now };
    // Medico is owned by empresa, so EF inserts empresa first and takes its generated key as
    // medico's PropietarioID.
    Tercero medico = new() { NombreCompleto = "Ana Gomez", Propietario = empresa, FecReg = now, FecMod = now };
    // All four subtypes link empresa to medico and are stored in the one RelacionTercero table.
    foreach (RelacionTercero r in new RelacionTercero[] { new RelacionEmpleado(), new RelacionProveedor(), new RelacionCliente(), new RelacionMedico() })
    {
        (r.Principal, r.Secundario, r.FecReg, r.FecMod) = (empresa, medico, now, now);
        // Adding a relation also adds the terceros it references.
        db.RelacionesTerceros.Add(r);
    }
    db.ResolucioneEmpresa.Add(new ResolucioneEmpresa { Empresa = empresa, Inicio = 1, Final = 500, Actual = 1, FechaExpedicion = now, FechaReg = now });
    db.LaboratoriosDescargados.Add(new LaboratoriosDescargados { Propietario = empresa, Nombre = "Hemograma", Fecha = now });
    // A single SaveChanges call writes every row from this block.
    db.SaveChanges();
}
// A fresh context reads rows from the database and not from objects tracked by the first context.
using (INVContext db = new())
{
    foreach (Tercero t in db.Terceros)
        Console.WriteLine($"Tercero {t.TerceroID} {t.NombreCompleto}, propietario {t.PropietarioID}");
    foreach (RelacionTercero r in db.RelacionesTerceros)
        Console.WriteLine($"{ObjectContext.GetObjectType(r.GetType()).Name} {r.PrincipalID}->{r.SecundarioID}, Tipo {r.Tipo}");
    Console.WriteLine($"Subtipos: {db.RelacionesEmpleados.Count()} {db.RelacionesProveedor.Count()} {db.RelacionesCliente.Count()} {db.RelacionesMedico.Count()}");
    // Include loads each resolution's Empresa in the same query.
    foreach (ResolucioneEmpresa r in db.ResolucioneEmpresa.Include(r => r.Empresa))
        Console.WriteLine($"Resolucion {r.Inicio}..{r.Final} ({r.Actual}) de {r.Empresa.NombreCompleto}");
    foreach (LaboratoriosDescargados l in db.LaboratoriosDescargados)
        Console.WriteLine($"Laboratorio {l.Nombre} de {l.Propietario.NombreCompleto}");
}
using (db_Entities pg = new())
{
    // The paciente table has to exist before it is queried.
    PacientesDatabase.EnsureCreated(pg.Database);
    foreach (DAL.Modelo.Paciente p in pg.Paciente)
        Console.WriteLine($"Paciente {p.tipodcto_cod} {p.nom1} {p.ape1}, nacio {p.nacio:d}");
}
