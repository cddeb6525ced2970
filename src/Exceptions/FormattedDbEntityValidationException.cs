using System;
using System.Data.Entity.Validation;
using System.Text;

namespace DAL.Exceptions
{
    /// <summary>
    /// Wraps a DbEntityValidationException; its message lists each failed entity and its failed
    /// properties, and the original stays as InnerException.
    /// </summary>
    public class FormattedDbEntityValidationException : Exception
    {
        public FormattedDbEntityValidationException(DbEntityValidationException innerException)
            : base(Format(innerException), innerException)
        {
        }

        private static string Format(DbEntityValidationException ex)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DbEntityValidationResult result in ex.EntityValidationErrors)
            {
                sb.AppendLine(string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    result.Entry.Entity.GetType().Name, result.Entry.State));
                foreach (DbValidationError error in result.ValidationErrors)
                {
                    sb.AppendLine(string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage));
                }
            }
            return sb.ToString();
        }
    }
}
