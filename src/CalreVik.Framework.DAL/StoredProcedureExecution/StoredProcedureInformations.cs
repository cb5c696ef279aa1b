/*
 * Carries one procedure request: the DbContext to run it on, the name parts, the timeout and an
 * optional JSON parameter.
 */
using Microsoft.EntityFrameworkCore;

namespace CalreVik.Framework.DAL.StoredProcedureExecution
{
    public class StoredProcedureInformations
    {
        public DbContext DbContext { get; set; }
        public string Schema { get; set; }
        public string StoredProcedure { get; set; }
        public string ParameterName { get; set; }
        public int Timeout { get; set; }
        public ISerializableParameter JsonParameter { get; set; }

        /// <summary>
        /// Schema dbo and StoredProcedure GetOrders give dbo.GetOrders; a null or empty schema
        /// gives the bare name.
        /// </summary>
        public string GetStoredProcedureName()
        {
            if (!string.IsNullOrEmpty(Schema))
            {
                return Schema + "." + StoredProcedure;
            }
            else
            {
                return StoredProcedure;
            }
        }
    }
}
