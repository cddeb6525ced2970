/*
 * Entity Framework context that names the entity sets and sets how Tercero rows link to owners,
 * relations, resolutions and downloaded labs. OnModelCreating fixes each foreign key and turns off
 * cascading deletes. SaveChanges rewraps validation failures. INVInitializer offers a
 * drop-and-recreate strategy whose Seed only saves.
 */
using System.Collections.Generic;

using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Validation;
using DAL.Exceptions;

namespace DAL.Models
{
    public class INVContext : DbContext
    {
        public INVContext()
            : base("INVContext")
        {

        }



        public DbSet<Tercero> Terceros { get; set; }
        public DbSet<RelacionTercero> RelacionesTerceros { get; set; }
        /// <summary>
        /// Each RelacionTercero subtype gets its own set, yet by default the whole class hierarchy
        /// is stored in the one RelacionTercero table.
        /// </summary>
        public DbSet<RelacionEmpleado> RelacionesEmpleados { get; set; }
        public DbSet<ResolucioneEmpresa> ResolucioneEmpresa { get; set; }
        public DbSet<RelacionProveedor> RelacionesProveedor { get; set; }
        public DbSet<RelacionCliente> RelacionesCliente { get; set; }
        public DbSet<RelacionMedico> RelacionesMedico { get; set; }
        public DbSet<LaboratoriosDescargados> LaboratoriosDescargados { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Optional self-reference: a Tercero may name another Tercero as its owner, and
            // deleting that owner is not cascaded to the Tercero rows it owns.
            modelBuilder.Entity<Tercero>()
                        .HasOptional(d => d.Propietario)
                        .WithMany(w => w.TercerosPropietario)
                        .HasForeignKey(d => d.PropietarioID)
                        .WillCascadeOnDelete(false);



            modelBuilder.Entity<ResolucioneEmpresa>()
                        .HasRequired(d => d.Empresa)
                        .WithMany(w => w.ResolucionesEmpresa)
                        .HasForeignKey(d => d.EmpresaID)
                        .WillCascadeOnDelete(false);


            // Principal and Secundario both point at Tercero; giving each its own inverse
            // collection keeps EF from merging them into one relationship.
            modelBuilder.Entity<RelacionTercero>()
                        .HasRequired(d => d.Principal)
                        .WithMany(w => w.RelacionesTerceroPrimario)
                        .HasForeignKey(d => d.PrincipalID)
                        .WillCascadeOnDelete(false);
            modelBuilder.Entity<RelacionTercero>()
                        .HasRequired(d => d.Secundario)
                        .WithMany(w => w.RelacionesTerceroSecundario)
                        .HasForeignKey(d => d.SecundarioID)
                        .WillCascadeOnDelete(false);
           
            modelBuilder.Entity<LaboratoriosDescargados>()
                        .HasRequired(d => d.Propietario)
                        .WithMany(w => w.LaboratoriosDescargadosPropietario)
                        .HasForeignKey(d => d.PropietarioID)
                        .WillCascadeOnDelete(false);

            // Table names follow class names as written, e.g. Tercero maps to table Tercero rather
            // than Terceros.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public override int SaveChanges()
        {
            try
            {
                return base.SaveChanges();
            }
            catch (DbEntityValidationException ex)
            {

                // Throws a FormattedDbEntityValidationException built from the validation
                // exception; any other exception passes through unchanged.
                throw new FormattedDbEntityValidationException(ex);

            }
        }
    }

    public class INVInitializer : DropCreateDatabaseIfModelChanges<INVContext>
    {
        /// <summary>
        /// Calls Seed directly, skipping the drop-and-recreate check that runs when EF invokes the
        /// initializer.
        /// </summary>
        public void Ini(INVContext context)
        {
            Seed(context);
        }

        protected override void Seed(INVContext context)
        {
            context.SaveChanges();
        }
    }    
}
