using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.BLL.Services.Security.UserSecurity
{
    /// <summary>
    /// Rights of one role on one metadata type (and field category), as they apply in one domain.
    /// </summary>
    public class DomainRoleMetadataRights : IMetadataRight
    {
        public long? MetadataTypeId { get; set; }
        public long? FieldCategoryId { get; set; }
        public long? RoleId { get; set; }
        public long? DomainId { get; set; }
        public bool AllowRead { get; set; }
        public bool AllowEdition { get; set; }
        public bool AllowExtendedEdition { get; set; }
        public bool AllowDelete { get; set; }
    }
}
