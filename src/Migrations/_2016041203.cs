/*
 * Adds a nullable text Tipo column to dbo.RelacionTercero; Down drops it again, returning the
 * table to its prior shape.
 */
namespace DAL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _2016041203 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.RelacionTercero", "Tipo", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.RelacionTercero", "Tipo");
        }
    }
}
