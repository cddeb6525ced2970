namespace DAL.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed partial class _2016041201 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(_2016041201));

        string IMigrationMetadata.Id
        {
            get { return "201604122150213_20160412-01"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
