/*
 * Adds an optional FieldId to the domain role metadata rights it inherits.
 */
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Meta.Fields
{
    public class DomainRoleMetadataFieldRights : DomainRoleMetadataRights
    {
        public long? FieldId { get; set; }
    }
}
