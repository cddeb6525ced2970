/*
 * Entity Framework entity for a party record: identity and names, contact and social fields,
 * tax-withholding flags plus percentage and limit kept separately for client and supplier roles,
 * status, and registration and modification audit fields. A nullable PropietarioID lets it point
 * to another Tercero, and it exposes collections of owned terceros, company resolutions, primary
 * and secondary relationships and downloaded laboratories, all started empty by the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace DAL.Models
{
    public class Tercero
    {
        //Constructor
        public Tercero()
        {
            // Starting each collection empty rather than null lets callers Add to or enumerate a
            // new instance without a null check; the public setters can still replace a collection
            // with null.
            RelacionesTerceroPrimario = new HashSet<RelacionTercero>();
            RelacionesTerceroSecundario = new HashSet<RelacionTercero>();
            ResolucionesEmpresa = new HashSet<ResolucioneEmpresa>();
            TercerosPropietario = new HashSet<Tercero>();
            LaboratoriosDescargadosPropietario = new HashSet<LaboratoriosDescargados>();
        }

        /// <summary>
        /// [Key] makes TerceroID the primary key whatever the naming convention would pick.
        /// </summary>
        [Key]
        public int TerceroID { get; set; }

        public string TipoIdentidad { get; set; }

        public string Identificacion { get; set; }

        public string TipoPersona { get; set; }

        public string Tipo { get; set; }

        public string Beneficiarios { get; set; }

        public string PrimerNombre { get; set; }

        public string SegundoNombre { get; set; }

        public string PrimerApellido { get; set; }

        public string SegundoApellido { get; set; }

        public string NombreCompleto { get; set; }

        public string NombreContacto { get; set; }

        /// <summary>
        /// Nullable, so a tercero with no owner stores null here; this is the foreign key the
        /// Propietario navigation below is bound to.
        /// </summary>
        public int? PropietarioID { get; set; }

        public string RazonSocial { get; set; }

        public string Telefono { get; set; }

        public string Movil1 { get; set; }

        public string Movil2 { get; set; }

        public string Movil3 { get; set; }

        public string Direccion { get; set; }

        public string Pais { get; set; }

        public string Departamento { get; set; }

        public string Ciudad { get; set; }

        public string Email { get; set; }

        public string Facebook { get; set; }

        public string Twiter { get; set; }

        public string Instagram { get; set; }

        public string Regimen { get; set; }

        public string GranContribuyente { get; set; }

        /// <summary>
        /// Client-role withholding flags; the supplier block below repeats the same set, so one
        /// party can carry different settings in each role.
        /// </summary>
        public bool RetencionEnLaFuenteCliente { get; set; }

        public bool RetencionICACliente { get; set; }

        public bool RetencionIVACliente { get; set; }

        public double ProrcentajeCliente { get; set; }

        public double CupoCliente { get; set; }

        public bool RetencionEnLaFuenteProveedor { get; set; }

        public bool RetencionICAProveedor { get; set; }

        public bool RetencionIVAProveedor { get; set; }

        public double ProrcentajeProveedor { get; set; }

        public double CupoProveedor { get; set; }

        public string Imagen { get; set; }

        public string Estado { get; set; }

        public string UsuReg { get; set; }

        public DateTime FecReg { get; set; }

        public string UsuMod { get; set; }

        public DateTime FecMod { get; set; }

        /// <summary>
        /// Self-reference: Propietario resolves to the Tercero whose TerceroID equals
        /// PropietarioID, and stays null when PropietarioID is null.
        /// </summary>
        [ForeignKey("PropietarioID")]
        public Tercero Propietario { get; set; }

        public virtual ICollection<Tercero> TercerosPropietario { get; set; }

        public virtual ICollection<ResolucioneEmpresa> ResolucionesEmpresa { get; set; }

        public virtual ICollection<RelacionTercero> RelacionesTerceroPrimario { get; set; }

        public virtual ICollection<RelacionTercero> RelacionesTerceroSecundario { get; set; }

        public virtual ICollection<LaboratoriosDescargados> LaboratoriosDescargadosPropietario { get; set; }

    }
}
