/*
 * Defines one field: its data type, optional metadata type, weighting and association definition,
 * its category, and a set of flags governing editing, visibility, listing, initial values and key
 * membership. It carries creation, update and deletion audit values and implements
 * ILogicalDeleteEntity and ITrackUpdateEntity beside them. The field's domain properties and
 * stored values hang off it as collections that the constructor creates empty.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("FieldsRecord Id={FieldId}")]
public class FieldsRecord : IKeyedEntity, ILogicalDeleteEntity, ITrackUpdateEntity
{
    public FieldsRecord()
    {
        this.FieldDomainProperties = new HashSet<FieldDomainPropertiesRecord>();
        this.FieldValues = new HashSet<FieldValuesRecord>();
    }

    public long FieldId { get; set; }
    public long DataTypeId { get; set; }
    public Nullable<long> MetadataTypeId { get; set; }
    public Nullable<long> WeightingId { get; set; }
    public Nullable<long> AssociationDefinitionId { get; set; }
    public long FieldCategoryId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public bool IsTranslated { get; set; }
    public bool InsertOnly { get; set; }
    public bool IsEditable { get; set; }
    public bool IsMandatory { get; set; }
    /// <summary>
    /// EnableInitialValueUsage, InitialValue and RefreshInitialValueOnUpdate are independent
    /// properties here; nothing in this class ties them together or checks InitialValue against the
    /// data type.
    /// </summary>
    public bool EnableInitialValueUsage { get; set; }
    public string InitialValue { get; set; }
    public bool RefreshInitialValueOnUpdate { get; set; }
    public bool IsPartOfCompositeKey { get; set; }
    public bool RequireExtendedEdition { get; set; }
    public bool IsVisible { get; set; }
    public bool DisplayInList { get; set; }
    public bool IsMainLabel { get; set; }
    public DateTime CreationTime { get; set; }
    public Nullable<long> CreationUserId { get; set; }
    public Nullable<DateTime> UpdateTime { get; set; }
    public Nullable<long> UpdateUserId { get; set; }
    public Nullable<DateTime> DeleteTime { get; set; }
    public Nullable<long> DeleteUserId { get; set; }
    public bool UserDeletable { get; set; }
    public string ReferenceField { get; set; }
    public bool DisplayInAssociation { get; set; }
    public bool ApplyAutoComplete { get; set; }
    public bool UsedToOrderInPortal { get; set; }

    public virtual AssociationDefinitionsRecord AssociationDefinitions { get; set; }
    public virtual AssociationDefinitionsRecord AssociationDefinitionForImpactAnalysis { get; set; }
    /// <summary>
    /// Three UsersRecord navigations, Users, UpdateUser and Users1, sit next to the three nullable
    /// user ids.
    /// </summary>
    public virtual UsersRecord Users { get; set; }
    public virtual DataTypesRecord DataTypes { get; set; }
    public virtual UsersRecord UpdateUser { get; set; }
    public virtual UsersRecord Users1 { get; set; }
    public virtual FieldCategoriesRecord FieldCategories { get; set; }
    public virtual MetadataTypesRecord MetadataTypes { get; set; }
    public virtual WeightsRecord Weight { get; set; }
    public virtual ICollection<FieldDomainPropertiesRecord> FieldDomainProperties { get; set; }
    public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }

    public bool IsNew => !EntityId.HasValue;

    /// <summary>
    /// A FieldId of 0 yields a null EntityId and so IsNew true; any nonzero id, even a negative
    /// one, counts as an existing row.
    /// </summary>
    public long? EntityId => FieldId != default ? FieldId : null;
}
