/*
 * Grants a role access to one application feature by pairing RoleId with ApplicationFeatureId. It
 * holds no permission flag, only the pair of ids and navigation properties to both records.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("RoleRightFeaturesRecord Id={RoleRightFeatureId}")]
public class RoleRightFeaturesRecord : IKeyedEntity
{
    public long RoleRightFeatureId { get; set; }

    public long ApplicationFeatureId { get; set; }

    public long RoleId { get; set; }

    public virtual ApplicationFeaturesRecord ApplicationFeatures { get; set; }

    public virtual RolesRecord Roles { get; set; }

    public bool IsNew
    {
        get
        {
            return !EntityId.HasValue;
        }
    }

    public long? EntityId
    {
        get
        {
            // A zero key gives null, so IsNew holds until an id is set.
            return this.RoleRightFeatureId == 0 ? (long?)null : this.RoleRightFeatureId;
        }
    }
}
