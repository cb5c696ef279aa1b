using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'ApplicationFeatureMenus'.
/// </summary>
[DebuggerDisplay("ApplicationFeatureMenusRecord Id={ApplicationFeatureMenuId}")]
public class ApplicationFeatureMenusRecord : IKeyedEntity
{
    /// <summary>
    /// This is a link row between one feature and one menu, and zero means it has not been saved
    /// yet.
    /// </summary>
    public long ApplicationFeatureMenuId { get; set; }
    /// <summary>
    /// This key and MenuId together hold one feature-to-menu pair, and nothing in this record stops
    /// the same pair from appearing twice.
    /// </summary>
    public long ApplicationFeatureId { get; set; }
    public long MenuId { get; set; }

    public virtual ApplicationFeaturesRecord ApplicationFeatures { get; set; }

    public virtual MenusRecord Menus { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return ApplicationFeatureMenuId == default(long) ? null : (long?)ApplicationFeatureMenuId; } }

    #endregion
}
