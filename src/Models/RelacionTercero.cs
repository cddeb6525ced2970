/*
 * Abstract link between two Tercero rows that carries audit fields; each concrete subclass stamps
 * a fixed Tipo string in its constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Models
{
    public abstract class RelacionTercero
    {
        [Key]
        public int RelacionTerceroID { get; set; }
        /// <summary>
        /// The ForeignKey attributes pair each ID with its navigation below; both are non-nullable
        /// ints, so every relation needs two existing Tercero rows.
        /// </summary>
        [ForeignKey("Principal")]
        public int PrincipalID { get; set; }
        [ForeignKey("Secundario")]
        public int SecundarioID { get; set; }
        public string Estado { get; set; }
        public string UsuReg { get; set; }
        public DateTime FecReg { get; set; }
        public string UsuMod { get; set; }
        public DateTime FecMod { get; set; }
        public virtual Tercero Principal { get; set; }
        public virtual Tercero Secundario { get; set; }

        protected string _tipo;

        //Un string auxiliar para guardar el tipo de la relacion en la BD.
        // y poder usar la herencia de entity frame work
        public string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }
    }

    public class RelacionEmpleado : RelacionTercero
    {
        public RelacionEmpleado()
        {
            // When EF loads a row it runs this constructor first and then assigns the columns, so
            // the stored Tipo value replaces "Empleado".
            Tipo = "Empleado";
        }
    }

    public class RelacionProveedor : RelacionTercero
    {
        public RelacionProveedor()
        {
            Tipo = "Proveedor";
        }
    }

    public class RelacionCliente : RelacionTercero
    {
        public RelacionCliente()
        {
            Tipo = "Cliente";
        }
    }

    public class RelacionMedico : RelacionTercero
    {
        public RelacionMedico()
        {
            // Example: new RelacionMedico() starts with Tipo "Medico" before it is ever saved.
            Tipo = "Medico";
        }
    }
}
