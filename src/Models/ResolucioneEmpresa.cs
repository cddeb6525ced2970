/*
 * Stores a numbered resolution issued to a company Tercero, with Inicio, Final and Actual integers
 * plus audit fields.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Models
{
    public class ResolucioneEmpresa
    {
        [Key]
        public int ResolucionEmpresaID { get; set; }
        public int EmpresaID { get; set; }
        public string NumeroResolucion { get; set; }
        public DateTime FechaExpedicion { get; set; }
        public int Inicio { get; set; }
        public int Final { get; set; }
        public int Actual { get; set; }
        public string Estado { get; set; }
        public DateTime FechaReg { get; set; }
        /// <summary>
        /// Nullable, unlike FechaReg, so a row that has never been modified can leave it empty.
        /// </summary>
        public DateTime? FechaMod { get; set; }
        public string UsuarioReg { get; set; }
        public string UsuarioMod { get; set; }

        /// <summary>
        /// Not virtual, so Empresa is never lazy-loaded; callers must Include it to read it.
        /// </summary>
        [ForeignKey("EmpresaID")]
        public Tercero Empresa { get; set; }
    }
}
