using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace DAL.Exceptions
{
    /// <summary>
    /// Its message lists each failed entity with each failed property and its error.
    /// </summary>
    public class FormattedDbEntityValidationException : Exception
    {
        public FormattedDbEntityValidationException(DbEntityValidationException innerException)
            : base(string.Concat(innerException.EntityValidationErrors.Select(r =>
                string.Format("{0} in state {1}:\n", r.Entry.Entity.GetType().Name, r.Entry.State) +
                string.Concat(r.ValidationErrors.Select(e => string.Format("- {0}: {1}\n", e.PropertyName, e.ErrorMessage))))), innerException)
        {
        }
    }
}
