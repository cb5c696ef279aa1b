/*
 * Lists column header names; most end in _Internal, but MetadataId and DomainId do not. The
 * CreationUser and UpdateUser values also add FullName, so code reading these columns must use the
 * literal text.
 */
namespace CalreVik.Contracts.Constants.Stored_procedure
{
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
        public const string TotalRows = "TotalRows_Internal";

        /// <summary>
        /// DomainId equals FieldsKeys.DomainId, while IsReferenceData differs from FieldsKeys by
        /// its _Internal suffix.
        /// </summary>
        public const string DomainId = "DomainId";
        public const string IsReferenceData = "IsReferenceData_Internal";
    }
}
