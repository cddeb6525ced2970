// The DAL's example: stores terceros with their relations, a resolution and a lab report, reads them
// back in a fresh context, and lists the pacientes of PacientesDB.
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using DAL.Modelo;
using DAL.ModeloPG;
using DAL.Models;
using DAL.Stubs;

Database.SetInitializer(new INVInitializer());
DateTime now = DateTime.Now;
using (INVContext db = new INVContext())
{
    Tercero empresa = new Tercero { NombreCompleto = "Clinica Ejemplo S.A.", FecReg = now, FecMod = now };
    Tercero medico = new Tercero { NombreCompleto = "Ana Gomez", Propietario = empresa, FecReg = now, FecMod = now };
    db.Terceros.Add(medico);
    foreach (RelacionTercero r in new RelacionTercero[] { new RelacionEmpleado(), new RelacionProveedor(), new RelacionCliente(), new RelacionMedico() })
    {
        r.Principal = empresa;
        r.Secundario = medico;
        r.FecReg = r.FecMod = now;
        db.RelacionesTerceros.Add(r);
    }
    db.ResolucioneEmpresa.Add(new ResolucioneEmpresa { Empresa = empresa, NumeroResolucion = "18762", Inicio = 1, Final = 500, Actual = 1, FechaExpedicion = now, FechaReg = now });
    db.LaboratoriosDescargados.Add(new LaboratoriosDescargados { Propietario = empresa, Nombre = "Hemograma", Fecha = now });
    db.SaveChanges();
    Console.WriteLine($"Stored terceros {empresa.TerceroID} and {medico.TerceroID}");
}
using (INVContext db = new INVContext())
{
    foreach (Tercero t in db.Terceros.Include(t => t.Propietario))
        Console.WriteLine($"Tercero {t.TerceroID} {t.NombreCompleto}, propietario {t.Propietario?.NombreCompleto}");
    foreach (RelacionTercero r in db.RelacionesTerceros)
        Console.WriteLine($"Relacion {r.RelacionTerceroID} {ObjectContext.GetObjectType(r.GetType()).Name}, Tipo {r.Tipo}: {r.PrincipalID} -> {r.SecundarioID}");
    Console.WriteLine($"Empleados {db.RelacionesEmpleados.Count()}, proveedores {db.RelacionesProveedor.Count()}, clientes {db.RelacionesCliente.Count()}, medicos {db.RelacionesMedico.Count()}");
    foreach (ResolucioneEmpresa r in db.ResolucioneEmpresa.Include(r => r.Empresa))
        Console.WriteLine($"Resolucion {r.NumeroResolucion} {r.Inicio}..{r.Final}, actual {r.Actual}, empresa {r.Empresa.NombreCompleto}");
    foreach (LaboratoriosDescargados l in db.LaboratoriosDescargados.Include(l => l.Propietario))
        Console.WriteLine($"Laboratorio {l.Nombre}, propietario {l.Propietario.NombreCompleto}");
}
using (db_Entities pg = new db_Entities())
{
    PacientesDatabase.EnsureCreated(pg.Database);
    foreach (Paciente p in pg.Paciente)
        Console.WriteLine($"Paciente {p.tipodcto_cod} {p.paciente_cod} {p.nom1} {p.ape1}, nacio {p.nacio:yyyy-MM-dd}");
}
