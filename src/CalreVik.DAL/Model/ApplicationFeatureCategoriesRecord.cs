using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ApplicationFeatureCategories'.
/// </summary>
[DebuggerDisplay("ApplicationFeatureCategories Id={ApplicationFeatureCategoryId}")]
public class ApplicationFeatureCategoriesRecord : IKeyedEntity
{
    public ApplicationFeatureCategoriesRecord()
    {
        // The set is created at construction so that features can be added to a new category
        // before it is loaded or saved.
        ApplicationFeatures = new HashSet<ApplicationFeaturesRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved category for IsNew and EntityId.
    /// </summary>
    public long ApplicationFeatureCategoryId { get; set; }
    public string InternalName { get; set; }
    public string? InternalDescription { get; set; }
    public string PictureKey { get; set; }
    /// <summary>
    /// DisplayOrder may be null, so any sorting must decide where categories with no order are
    /// placed.
    /// </summary>
    public int? DisplayOrder { get; set; }

    public virtual ICollection<ApplicationFeaturesRecord> ApplicationFeatures { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ApplicationFeatureCategoryId == default(long) ? null : (long?)ApplicationFeatureCategoryId; } }

    #endregion
}
