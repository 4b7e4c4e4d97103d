/*
 * Serves as the base class for data factories. It holds a shared NLog logger, a settable error
 * message and an optional connection string fixed at construction, and it flattens Entity
 * Framework validation failures into one string.
 */
using System.Data.Entity.Validation;
using System.Text;

using NLog;

namespace RalleRo.Data.Factories.General
{
    public class DbFactory
    {
        // Static, as the factories' static methods log through it too.
        protected static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Only the string constructor sets this; the parameterless constructor leaves it null.
        /// </summary>
        public string ConnectionString { get; }

        public DbFactory()
        {
        }

        public DbFactory(string connectionString)
        {
            ConnectionString = connectionString;
        }


        /// <summary>
        /// Writes one header per failed entity, giving its type name and state, followed by each
        /// property error. Segments are appended with no separator, so the result is one unbroken
        /// line.
        /// </summary>
        protected static string EntityValidationErrorsHandler(DbEntityValidationException ex)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DbEntityValidationResult entityError in ex.EntityValidationErrors)
            {
                sb.AppendFormat("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityError.Entry.Entity.GetType().Name, entityError.Entry.State);
                foreach (DbValidationError error in entityError.ValidationErrors)
                {
                    sb.AppendFormat("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                }
            }
            return sb.ToString();
        }
    }
}
