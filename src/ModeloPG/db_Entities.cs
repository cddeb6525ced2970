/*
 * Context for the PacientesDB connection that exposes patient rows; every table defaults to schema
 * public.
 */
using DAL.Modelo;
using System.Data.Entity;

namespace DAL.ModeloPG
{
    public class db_Entities : DbContext
    {
        public db_Entities()
            : base("PacientesDB")
        {
            // A null initializer stops EF from creating or checking this database, so the existing
            // schema must already match the model.
            Database.SetInitializer<db_Entities>(null);
        }

        public DbSet<Paciente> Paciente { get; set; }
        

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {           
            modelBuilder.HasDefaultSchema("public");
            base.OnModelCreating(modelBuilder);
        }
    }
}
