/*
 * Column header names for a metadata instance list, plus the request mode and sort enums for a
 * stored procedure. Most headers end in "_Internal" or "_Calculated", while MetadataId and
 * DomainId are plain; CreationUser and UpdateUser map to names ending in "FullName_Internal".
 */
namespace CalreVik.Contracts.Constants.Stored_procedure;

public static class MetadataInstanceListColumnHeaderKeys
{
    public const string MetadataId = "MetadataId";
    public const string StateId = "StateId_Internal";
    public const string StateLabel = "StateLabel_Internal";
    public const string StateColor = "StateColor_Internal";
    public const string EventTriggerId = "EventTriggerId_Internal";
    public const string CreationUser = "CreationUserFullName_Internal";
    public const string CreationTime = "CreationTime_Internal";
    public const string UpdateUser = "UpdateUserFullName_Internal";
    public const string UpdateTime = "UpdateTime_Internal";
    public const string LastActionTime = "LastActionTime_Calculated";
    public const string TotalRows = "TotalRows_Internal";
    public const string DomainId = "DomainId";
}

/// <summary>
/// ALL is 0, so a default StoredProcedureRequestModeEnum value means ALL.
/// </summary>
public enum StoredProcedureRequestModeEnum
{
    //Don't change these values. They are used to determine the mode of the stored procedure
    ALL,
    ONLY_INTERNALS,
    ONLY_COUNT
}

/// <summary>
/// ASC is 0 and DESC is 1, so a default value means ASC.
/// </summary>
public enum StoredProcedureRequestOrderByEnum
{
    ASC,
    DESC
}
