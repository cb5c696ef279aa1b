/*
 * Describes a failed stored procedure call: the schema and procedure name, one parameter's name,
 * value and type as strings, and the error message and execution time. It also holds an optional
 * catch-up time and user, and deletion fields.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    public class StoredProcedureExecutionsFailedRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public StoredProcedureExecutionsFailedRecord()
        {
        }

        public long StoredProcedureExecutionsFailedId { get; set; }
        public string Schema { get; set; }
        public string StoredProcedure { get; set; }
        public string ParameterName { get; set; }
        /// <summary>
        /// Parameter holds the value as text next to ParameterType, so reading it back needs a
        /// conversion guided by that type name.
        /// </summary>
        public string Parameter { get; set; }
        public string ParameterType { get; set; }
        public string ErrorMessage { get; set; }
        public System.DateTime ExecutionTime { get; set; }
        public System.DateTime? CatchUpTime { get; set; }
        public long? CatchUpUserId { get; set; }
        public System.DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }

        public virtual UsersRecord CatchUpUser { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return StoredProcedureExecutionsFailedId == 0 ? (long?)null : StoredProcedureExecutionsFailedId; }
        }
    }
}
