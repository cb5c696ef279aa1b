namespace CalreVik.BLL.Services.Security.UserSecurity
{
    /// <summary>
    /// One application feature granted by one role in one domain. Equal when the three ids match,
    /// so a feature granted twice for the same pair counts once.
    /// </summary>
    public class DomainRoleApplicationFeature : IEquatable<DomainRoleApplicationFeature>
    {
        public long ApplicationFeatureId { get; set; }
        public long? RoleId { get; set; }
        public long? DomainId { get; set; }

        public bool Equals(DomainRoleApplicationFeature other)
        {
            return other != null && ApplicationFeatureId == other.ApplicationFeatureId && RoleId == other.RoleId && DomainId == other.DomainId;
        }

        public override bool Equals(object obj) => Equals(obj as DomainRoleApplicationFeature);

        public override int GetHashCode() => HashCode.Combine(ApplicationFeatureId, RoleId, DomainId);
    }
}
