using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.ValueLists;

/// <summary>
/// The last two members take their keys from the ListsOfValuesList resource set; the others use
/// ListsOfValuesAction.
/// </summary>
public enum ValueListsResultEnum
{
    /// <summary>
    /// ValueLists has been created properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageAddValueListsSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// ValueLists has been modified properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageUpdateValueListsSuccess")]
    UpdateSuccess = 1,

    /// <summary>
    /// A technical error occurred during the ValueLists creation or modification.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageValueListsError")]
    Error = 2,

    /// <summary>
    /// ValueLists has been deleted properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageDeleteValueListsSuccess")]
    DeleteSuccess = 3,

    /// <summary>
    /// ValueList already exists.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageValueListAlreadyExists")]
    AlreadyExist = 4,
    
    /// <summary>
    /// ValueLists have been deleted properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesList", "deleteValueListsSuccessMessage")]
    DeleteSuccessMultiple = 5,
    
    /// <summary>
    /// ValueLists are in not deletable
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesList", "deleteValueListsNonDeletableMessage")]
    NonDeletable = 6
}
