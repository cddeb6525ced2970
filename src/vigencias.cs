/*
 * Entity for a vigencia with a state and its periods; the constructor starts the collection empty.
 */
using System.Collections.Generic;

namespace DAL
{
    public class vigencias
    {
        public vigencias()
        {
            this.periodos = new HashSet<periodos>();
        }
    
        public int vigencia { get; set; }
        public string estado { get; set; }
    
        public virtual ICollection<periodos> periodos { get; set; }
    }
}
