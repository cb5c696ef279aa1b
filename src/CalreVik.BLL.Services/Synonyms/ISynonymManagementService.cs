using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Synonyms;

/// <summary>
/// Save and delete return a result enum rather than throwing, and delete records its author.
/// </summary>
public interface ISynonymManagementService
{
    /// <summary>
    /// Add a new synonym
    /// </summary>
    /// <param name="synonymModel">synonym to add</param>
    /// <returns>success if saved</returns>
    SynonymManagementResult Save(Synonym synonymModel);

    /// <summary>
    /// Function to delete a synonym based on his id
    /// </summary>
    /// <param name="synonymId">id of synonym to delete</param>
    /// <param name="userId">Author of the deleted</param>
    /// <returns>result of synonym delete</returns>
    SynonymManagementResult SynonymDelete(long synonymId, long userId);
}

/// <summary>
/// Result of synonym delete or add method
/// </summary>
public enum SynonymManagementResultEnum
{
    /// <summary>
    /// Synonym has been successfully added.
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageAddSuccess")]
    AddSuccess = 0,

    /// <summary>
    /// Synonym already exists or has been deleted but is still in the database.
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageSynonymAlreadyExists")]
    AlreadyExist = 1,

    /// <summary>
    /// Something wrong happened during the creation of the synonym.
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageAddSynonymError")]
    AddError = 2,

    /// <summary>
    /// Synonym has been successfully updated.
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageUpdateSuccess")]
    UpdateSuccess = 3,

    /// <summary>
    /// Something wrong happened during the update of synonym
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "updateError")]
    UpdateError = 4,

    /// <summary>
    /// Synonym has been successfully deleted.
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageDeleteSynonymSuccess")]
    DeleteSuccess = 5,

    /// <summary>
    /// Something wrong happened during the delete of synonym
    /// </summary>
    [LocalizedDescription("Enum.SynonymManagementResult", "messageDeleteSynonymError")]
    DeleteError = 6
}
