/*
 * Describes one metadata type: its category, naming, display flags and ordering, plus the child
 * collections of each record type that refers to it. The constructor fills each collection with an
 * empty HashSet, so callers can add children without null checks. EntityId and IsNew work out
 * whether the type is new from MetadataTypeId being 0.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("MetadataTypesRecord Id={MetadataTypeId}")]
public class MetadataTypesRecord : IKeyedEntity
{
    /// <summary>
    /// Each set compares by reference unless the child type overrides Equals, so adding the same
    /// instance twice keeps one copy.
    /// </summary>
    public MetadataTypesRecord()
    {
        AssociationElementDefinitions = new HashSet<AssociationElementDefinitionsRecord>();
        Fields = new HashSet<FieldsRecord>();
        Metadata = new HashSet<MetadataRecord>();
        MetadataTypeMenus = new HashSet<MetadataTypeMenusRecord>();
        MetadataTypesWorkflows = new HashSet<MetadataTypesWorkflowsRecord>();
        RoleRightMetadata = new HashSet<RoleRightMetadataRecord>();
        UserGridOptions = new HashSet<UserGridOptionsRecord>();
    }

    public long MetadataTypeId { get; set; }

    public long MetadataCategoryId { get; set; }

    /// <summary>
    /// Nullable, so a metadata type can exist with no portal menu link type.
    /// </summary>
    public long? PortalMenuAssociationLinkTypeId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    public string PictureKey { get; set; }

    public string StyleKey { get; set; }

    public bool ShowInPortalMenu { get; set; }

    public bool AllowComments { get; set; }

    public bool IsVisible { get; set; }

    /// <summary>
    /// DisplayOrder and PortalDisplayOrder are nullable, so a type may have no set position in
    /// either list.
    /// </summary>
    public int? DisplayOrder { get; set; }

    public int? PortalDisplayOrder { get; set; }

    public bool IsReferenceData { get; set; }

    public bool EnableRanking { get; set; }

    public bool UsedForAiSearch { get; set; }

    public bool UsedForDataMarketplace { get; set; }

    public bool DetectedByBrowserExtension { get; set; }

    public string Color { get; set; }

    public bool ShowCreationUserInList { get; set; }

    public bool ShowCreationTimeInList { get; set; }

    public bool ShowUpdateUserInList { get; set; }

    public bool ShowUpdateTimeInList { get; set; }

    public virtual MetadataCategoriesRecord MetadataCategories { get; set; }

    public virtual AssociationLinkTypesRecord AssociationLinkTypes { get; set; }

    public virtual ICollection<AssociationElementDefinitionsRecord> AssociationElementDefinitions { get; set; }

    public virtual ICollection<FieldsRecord> Fields { get; set; }

    public virtual ICollection<MetadataRecord> Metadata { get; set; }

    public virtual ICollection<MetadataTypeMenusRecord> MetadataTypeMenus { get; set; }

    public virtual ICollection<MetadataTypesWorkflowsRecord> MetadataTypesWorkflows { get; set; }

    public virtual ICollection<RoleRightMetadataRecord> RoleRightMetadata { get; set; }

    public virtual ICollection<UserGridOptionsRecord> UserGridOptions { get; set; }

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
            // Zero means no key yet: a type built by the constructor gives null, and one loaded
            // with id 7 gives 7.
            return this.MetadataTypeId == 0 ? (long?)null : this.MetadataTypeId;
        }
    }
}
