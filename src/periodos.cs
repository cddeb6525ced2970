/*
 * Entity for one period inside a vigencias record, with its state and due day.
 */
namespace DAL
{
    public class periodos
    {
        public int id { get; set; }
        public int periodo { get; set; }
        public string estado { get; set; }
        public int vigencia { get; set; }
        public int vence_dia { get; set; }
        public virtual vigencias vigencias { get; set; }
    }
}
