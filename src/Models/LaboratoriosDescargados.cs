/*
 * Each LaboratoriosDescargados record has a name, date and Borrado flag. It points at a patient
 * only through the plain IdentificacionPaciente and PacienteCod strings, with no foreign key, and
 * belongs to one required Tercero.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Models
{
    public class LaboratoriosDescargados
    {
        [Key]
        public int LaboratoriosDescargadosID { get; set; }
        public string Nombre { get; set; }
        public string IdentificacionPaciente { get; set; }
        public string PacienteCod { get; set; }
        public DateTime Fecha { get; set; }
        public bool Borrado { get; set; }

        [ForeignKey("PropietarioID")]
        public virtual Tercero Propietario { get; set; }
        public int PropietarioID { get; set; }
    }
}
