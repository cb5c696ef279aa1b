using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.ValueLists.Choices;

/// <summary>
/// Localized outcomes for value list choices. NonDeletableDefaultValue refuses deletion of a choice
/// that is a default value.
/// </summary>
public enum ValueListChoicesResultEnum
{
    /// <summary>
    /// ValueListChoices has been created properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageAddValueListChoiceSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// ValueListChoices has been modified properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageUpdateValueListChoiceSuccess")]
    UpdateSuccess = 1,

    /// <summary>
    /// A technical error occurred during the ValueListChoices creation or modification.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageValueListChoiceError")]
    Error = 2,

    /// <summary>
    /// ValueListChoices has been deleted properly.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageDeleteValueListChoiceSuccess")]
    DeleteSuccess = 3,

    /// <summary>
    /// ValueList choice already exists.
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageValueListChoiceAlreadyExist")]
    AlreadyExist = 4,
    
    /// <summary>
    /// ValueListChoice is in not deletable because it is default value
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageValueListChoiceNonDeletable")]
    NonDeletableDefaultValue = 5,
    
    /// <summary>
    /// User cannot add values on list
    /// </summary>
    [LocalizedDescription("UI.Administration.ListsOfValuesAction", "messageUserCannotAddValues")]
    UserCannotAddValues = 6
}
