/*
 * Declares the service contract for metadata fields. It builds on the generic Field read contract
 * and adds cache clearing, saving, physical deletion and many lookups. Lookups are scoped to a
 * MetadataType, to an association definition id or to a FieldAssociableElement, so callers pick
 * the overload that matches the owner they hold. Most single-field role lookups, such as domain,
 * URL, ranking, name, uid, qualification and description, take an allowMissing flag that defaults
 * to false.
 */
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions;

public interface IFieldService : IDataReadService<Field>
{
    /// <summary>
    /// Exposed on its own rather than folded into Save, so invalidating cached field data is an
    /// operation the caller requests explicitly.
    /// </summary>
    void ClearCache();
    void Save(Field field);
    void SaveList(IList<Field> fields);
    void DeletePhysical(Field field);
    void DeleteListPhysical(IList<Field> fields);
    
    IEnumerable<Field> GetAllOrdered();
    /// <summary>
    /// applySorting defaults to false, so callers that want ordered filter results must pass true;
    /// GetAllOrdered covers the unfiltered case.
    /// </summary>
    IEnumerable<Field> GetByFilter(FieldCriteria fieldCriteria, bool applySorting = false);
    IEnumerable<Field> GetAllParentFields(List<long> fieldIds);

    /// <summary>
    /// Returns a concrete List, while the other multi-field lookups mostly return IEnumerable.
    /// </summary>
    List<Field> GetByIds(List<long> fieldIds);

    IEnumerable<Field> GetByInternalName(string fieldKey);

    Field GetFieldToOrderingPortal(MetadataType metadataType);
    /// <summary>
    /// allowMissing and excludeDeleted both default to false, so a call with only name and owner
    /// uses the default strictness on both.
    /// </summary>
    Field GetFieldByName(string name, FieldAssociableElement fieldAssociable, bool allowMissing = false, bool excludeDeleted = false);
    Field GetDomainField(MetadataType metadataType, bool allowMissing = false);
    Field GetUrlField(MetadataType metadataType, bool allowMissing = false);
    Field GetRankingField(MetadataType metadataType, bool allowMissing = false);
    /// <summary>
    /// Returns a sequence, unlike the other role lookups that return a single Field.
    /// </summary>
    IEnumerable<Field> GetMainLabelField(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    Field GetDescriptionField(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    
    /// <summary>
    /// currentId is nullable, so the check can be made for a field that has no id yet.
    /// </summary>
    bool ExistsForMetadataType(string label, long? currentId, long metadataTypeId);
    bool ExistsForAssociationDefinition(string label, long? currentId, long associationDefinitionId);
    IEnumerable<Field> GetFieldsForCompositeKey(FieldAssociableElement fieldAssociableElement);
    
    /// <summary>
    /// The nullable result lets a caller tell apart a field with no owning metadata type id.
    /// </summary>
    long? GetMetadataTypeIdByField(long fieldId);
    IEnumerable<Field> GetValueListFieldsForMetadataType(long metadataTypeId);
    IEnumerable<Field> GetValueListFieldsForAssociationDefinition(long associationDefinitionId);
    long? GetAssociationDefinitionIdByField(long fieldId);
    /// <summary>
    /// Takes the same arguments as ExistsForAssociationDefinition but returns the matching Field
    /// instead of a bool.
    /// </summary>
    Field GetForAssociationDefinition(string label, long? currentId, long associationDefinitionId);
    Field GetForMetadataType(string label, long? currentId, long metadataTypeId);
    List<Field> GetForFieldCategoryIds(List<long> fieldCategoryIds);
    IEnumerable<Field> GetAllForAssociationDefinition(Entities.Associations.AssociationDefinition associationDefinition);
    IEnumerable<Field> GetAllForMetadataType(MetadataType metadataType);
    IEnumerable<Field> GetAllForMetadataTypeId(long metadataTypeId);
    /// <summary>
    /// Takes the same label, currentId and owner-id shape as ExistsForMetadataType, but is declared
    /// as a separate homonym check.
    /// </summary>
    bool ExistHomonymByLabelForMetadataType(string label, long? currentId, long metadataTypeId);
    bool ExistHomonymByLabelForAssociationDefinition(string label, long? currentId, long associationDefinitionId);
    Field GetNameField(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    Field GetUidField(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    Field GetQualificationField(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    Field GetReferenceData(FieldAssociableElement fieldAssociable, bool allowMissing = false);
    /// <summary>
    /// Takes List&lt;long?&gt; rather than the List&lt;long&gt; of GetByIds, so nullable reference
    /// ids can be passed without filtering.
    /// </summary>
    List<Field> GetReferenceFieldsFor(List<long?> fieldIds);
}
