/*
 * Migration settings for INVContext: schema changes run only through migrations written by hand,
 * and Seed adds no data once they are applied.
 */
namespace DAL.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using Models;

    internal sealed class Configuration : DbMigrationsConfiguration<INVContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            ContextKey = "DAL.Models.INVContext";
        }

        protected override void Seed(INVContext context)
        {
            
        }
    }
}
