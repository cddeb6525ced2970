/*
 * Creates the first schema of the Tercero model and removes it again. Up builds four tables, each
 * keyed by an identity column, with foreign keys to Tercero and an index on each foreign key
 * column. Down drops the foreign keys first, then the indexes, then the tables. The migrator finds
 * this step by its name part "20160412-01", which the tests use as the target when they revert the
 * schema to this point.
 */
namespace DAL.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class _2016041201 : DbMigration
    {
        /// <summary>
        /// When the SQLite generator in this document runs it, each ForeignKey call below is folded
        /// into its table's CREATE TABLE statement. Each Index call gets the table name put in
        /// front of its index name.
        /// </summary>
        public override void Up()
        {
            // Every row must have an owner: PropietarioID is not nullable, and it refers to
            // Tercero. Because the key is an identity column, the generator writes it as INTEGER
            // PRIMARY KEY AUTOINCREMENT and adds no separate PRIMARY KEY clause.
            CreateTable(
                "dbo.LaboratoriosDescargados",
                c => new
                {
                    LaboratoriosDescargadosID = c.Int(nullable: false, identity: true),
                    Nombre = c.String(),
                    IdentificacionPaciente = c.String(),
                    PacienteCod = c.String(),
                    Fecha = c.DateTime(nullable: false),
                    Borrado = c.Boolean(nullable: false),
                    PropietarioID = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.LaboratoriosDescargadosID)
                .ForeignKey("dbo.Tercero", t => t.PropietarioID)
                .Index(t => t.PropietarioID);

            // PropietarioID points back into Tercero itself and is the only nullable foreign key
            // here. A tercero without an owner stores null, and one owned by another stores that
            // tercero's key. This index and the one on LaboratoriosDescargados both default to
            // IX_PropietarioID, so the table-name prefix keeps them apart in SQLite.
            CreateTable(
                "dbo.Tercero",
                c => new
                {
                    TerceroID = c.Int(nullable: false, identity: true),
                    TipoIdentidad = c.String(),
                    Identificacion = c.String(),
                    TipoPersona = c.String(),
                    Tipo = c.String(),
                    Beneficiarios = c.String(),
                    PrimerNombre = c.String(),
                    SegundoNombre = c.String(),
                    PrimerApellido = c.String(),
                    SegundoApellido = c.String(),
                    NombreCompleto = c.String(),
                    NombreContacto = c.String(),
                    PropietarioID = c.Int(),
                    RazonSocial = c.String(),
                    Telefono = c.String(),
                    Movil1 = c.String(),
                    Movil2 = c.String(),
                    Movil3 = c.String(),
                    Direccion = c.String(),
                    Pais = c.String(),
                    Departamento = c.String(),
                    Ciudad = c.String(),
                    Email = c.String(),
                    Facebook = c.String(),
                    Twiter = c.String(),
                    Instagram = c.String(),
                    Regimen = c.String(),
                    GranContribuyente = c.String(),
                    RetencionEnLaFuenteCliente = c.Boolean(nullable: false),
                    RetencionICACliente = c.Boolean(nullable: false),
                    RetencionIVACliente = c.Boolean(nullable: false),
                    ProrcentajeCliente = c.Double(nullable: false),
                    CupoCliente = c.Double(nullable: false),
                    RetencionEnLaFuenteProveedor = c.Boolean(nullable: false),
                    RetencionICAProveedor = c.Boolean(nullable: false),
                    RetencionIVAProveedor = c.Boolean(nullable: false),
                    ProrcentajeProveedor = c.Double(nullable: false),
                    CupoProveedor = c.Double(nullable: false),
                    Imagen = c.String(),
                    Estado = c.String(),
                    UsuReg = c.String(),
                    FecReg = c.DateTime(nullable: false),
                    UsuMod = c.String(),
                    FecMod = c.DateTime(nullable: false),
                })
                .PrimaryKey(t => t.TerceroID)
                .ForeignKey("dbo.Tercero", t => t.PropietarioID)
                .Index(t => t.PropietarioID);

            // Every relation subtype shares this one table. The Discriminator column is required
            // and holds the subtype, and the two foreign keys name the principal and the secondary
            // tercero. This version has no Tipo column; the tests check that Tipo is absent after
            // reverting to this step.
            CreateTable(
                "dbo.RelacionTercero",
                c => new
                {
                    RelacionTerceroID = c.Int(nullable: false, identity: true),
                    PrincipalID = c.Int(nullable: false),
                    SecundarioID = c.Int(nullable: false),
                    Estado = c.String(),
                    UsuReg = c.String(),
                    FecReg = c.DateTime(nullable: false),
                    UsuMod = c.String(),
                    FecMod = c.DateTime(nullable: false),
                    Discriminator = c.String(nullable: false, maxLength: 128),
                })
                .PrimaryKey(t => t.RelacionTerceroID)
                .ForeignKey("dbo.Tercero", t => t.PrincipalID)
                .ForeignKey("dbo.Tercero", t => t.SecundarioID)
                .Index(t => t.PrincipalID)
                .Index(t => t.SecundarioID);

            // Each resolution belongs to one tercero through EmpresaID. FechaMod is the only
            // nullable date in this table.
            CreateTable(
                "dbo.ResolucioneEmpresa",
                c => new
                {
                    ResolucionEmpresaID = c.Int(nullable: false, identity: true),
                    EmpresaID = c.Int(nullable: false),
                    NumeroResolucion = c.String(),
                    FechaExpedicion = c.DateTime(nullable: false),
                    Inicio = c.Int(nullable: false),
                    Final = c.Int(nullable: false),
                    Actual = c.Int(nullable: false),
                    Estado = c.String(),
                    FechaReg = c.DateTime(nullable: false),
                    FechaMod = c.DateTime(),
                    UsuarioReg = c.String(),
                    UsuarioMod = c.String(),
                })
                .PrimaryKey(t => t.ResolucionEmpresaID)
                .ForeignKey("dbo.Tercero", t => t.EmpresaID)
                .Index(t => t.EmpresaID);

        }

        /// <summary>
        /// Undoes Up in the reverse order.
        /// </summary>
        public override void Down()
        {
            // All foreign keys go first, the self-reference on Tercero among them, so the tables
            // can then be dropped in any order.
            DropForeignKey("dbo.LaboratoriosDescargados", "PropietarioID", "dbo.Tercero");
            DropForeignKey("dbo.ResolucioneEmpresa", "EmpresaID", "dbo.Tercero");
            DropForeignKey("dbo.RelacionTercero", "SecundarioID", "dbo.Tercero");
            DropForeignKey("dbo.RelacionTercero", "PrincipalID", "dbo.Tercero");
            DropForeignKey("dbo.Tercero", "PropietarioID", "dbo.Tercero");
            // The indexes are dropped before their tables, matching the operations Up created.
            DropIndex("dbo.ResolucioneEmpresa", new[] { "EmpresaID" });
            DropIndex("dbo.RelacionTercero", new[] { "SecundarioID" });
            DropIndex("dbo.RelacionTercero", new[] { "PrincipalID" });
            DropIndex("dbo.Tercero", new[] { "PropietarioID" });
            DropIndex("dbo.LaboratoriosDescargados", new[] { "PropietarioID" });
            // The tables are dropped in the reverse of their creation order.
            DropTable("dbo.ResolucioneEmpresa");
            DropTable("dbo.RelacionTercero");
            DropTable("dbo.Tercero");
            DropTable("dbo.LaboratoriosDescargados");
        }
    }
}
