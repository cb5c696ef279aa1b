using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ApplicationFeatures'.
/// </summary>
[DebuggerDisplay("ApplicationFeaturesRecord Id={ApplicationFeatureId}")]
public class ApplicationFeaturesRecord : IKeyedEntity
{
    public ApplicationFeaturesRecord()
    {
        // Both collections start empty so that links and rights can be added to a new feature
        // without a null check.
        ApplicationFeatureMenus = new HashSet<ApplicationFeatureMenusRecord>();
        RoleRightFeatures = new HashSet<RoleRightFeaturesRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved feature for IsNew and EntityId.
    /// </summary>
    public long ApplicationFeatureId { get; set; }
    /// <summary>
    /// This must refer to an existing category, because the ApplicationFeatureCategories navigation
    /// is not nullable.
    /// </summary>
    public long ApplicationFeatureCategoryId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public string PictureKey { get; set; }
    public int? DisplayOrder { get; set; }

    public virtual ApplicationFeatureCategoriesRecord ApplicationFeatureCategories { get; set; }

    public virtual ICollection<ApplicationFeatureMenusRecord> ApplicationFeatureMenus { get; set; }

    public virtual ICollection<RoleRightFeaturesRecord> RoleRightFeatures { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ApplicationFeatureId == default(long) ? null : (long?)ApplicationFeatureId; } }

    #endregion
}
