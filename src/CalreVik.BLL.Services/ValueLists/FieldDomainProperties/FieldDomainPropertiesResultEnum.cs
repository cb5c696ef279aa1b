using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.ValueLists.FieldDomainProperties;

/// <summary>
/// Localized outcomes for linking a field to a value list per domain. Success and error codes are
/// interleaved, so match on members, never on numeric ranges.
/// </summary>
public enum FieldDomainPropertiesResultEnum
{
    /// <summary>
    /// FieldDomainProperties has been created properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageAddFieldDomainPropertySuccess")] 
    AddSuccess = 0,
    
    /// <summary>
    /// FieldDomainProperty already exists.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageFieldDomainPropertyAlreadyExist")] 
    AlreadyExist = 1,

    /// <summary>
    /// FieldDomainProperties has been modified properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageUpdateFieldDomainPropertySuccess")]
    UpdateSuccess = 2,

    /// <summary>
    /// A technical error occurred during the FieldDomainProperties.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageFieldDomainPropertyError")] 
    Error = 3,

    /// <summary>
    /// FieldDomainProperty has been deleted properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageDeleteFieldDomainPropertySuccess")] 
    DeleteSuccess = 4,

    /// <summary>
    /// Field is not deletable.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageFieldDomainPropertyNonDeletable")]
    NonDeletable = 5,

    /// <summary>
    /// The default value in the value list is required.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageNeedDefaultValueInList")]
    NeedDefaultValueForList = 6,

    /// <summary>
    /// Another value list is already associated with this field and for this domain.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageOtherListAlreadyAssociatedForFieldForDomain")]
    OtherListAlreadyAssociatedForFieldForDomain = 7,
    
    /// <summary>
    /// FieldDomainProperty already on all domains.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageAlreadyExistAllDomains")]
    AlreadyExistAllDomains = 8
}
