/*
 * Declares the service for role-to-application-feature rights: reads, cache clearing, saves,
 * physical deletes, and lookups by role, by feature or by both together.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IRoleRightFeatureService
{
    IEnumerable<RoleRightFeature> GetAll();
    RoleRightFeature GetById(long id, bool allowNonExisting = false);

    void ClearCache();

    void Save(RoleRightFeature roleRightFeature);
    void SaveList(IList<RoleRightFeature> roleRightFeatures);
    void DeletePhysical(RoleRightFeature roleRightFeature);
    void DeletePhysical(long roleRightFeatureId);
    void DeleteListPhysical(IList<RoleRightFeature> roleRightFeatures);
    List<RoleRightFeature> GetForRoleId(long roleId);
    /// <summary>
    /// Both ids are nullable, so a caller holding possibly null references can pass them straight
    /// through.
    /// </summary>
    RoleRightFeature GetByRoleAndApplicationFeature(long? roleId, long? applicationFeatureId);
    /// <summary>
    /// Returns a sequence per feature, while the role-and-feature lookup returns a single right.
    /// </summary>
    IEnumerable<RoleRightFeature> GetForApplicationFeatureId(long applicationFeatureId);
}
