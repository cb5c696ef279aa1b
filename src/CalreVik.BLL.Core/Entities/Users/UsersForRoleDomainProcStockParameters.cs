/*
 * Serializes a role id and a domain id to JSON as stored-procedure parameters, for example
 * {"RoleId":3,"DomainId":7}.
 */
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.Users
{
    public class UsersForRoleDomainProcStockParameters : ISerializableParameter
    {
        public string GetSerializedParameters() => JsonConvert.SerializeObject(this);
        public long RoleId { get; set; }
        public long DomainId { get; set; }
    }
}
