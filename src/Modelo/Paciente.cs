/*
 * Maps one row of the public.paciente table, keyed by document type plus patient code.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DAL.Modelo
{   
    [Table("paciente", Schema = "public")]
    public class Paciente
    {        
        /// <summary>
        /// The key is tipodcto_cod with paciente_cod, so each patient is one entity.
        /// </summary>
        [Key, Column(Order = 0)]
        public string tipodcto_cod { get; set; }
        [Key, Column(Order = 1)]
        public string paciente_cod { get; set; }
        public string nit { get; set; }
        public string ape1 { get; set; }
        public string nom1 { get; set; }
        public string direccion { get; set; }
        public string telefono { get; set; }
        /// <summary>
        /// Non-nullable, so a row whose birth date is null cannot be read into this type.
        /// </summary>
        public DateTime nacio { get; set; }
        public string sexo { get; set; }        
    }
}
