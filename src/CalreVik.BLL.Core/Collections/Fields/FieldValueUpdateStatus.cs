namespace CalreVik.BLL.Core.Collections.Fields
{
    /// <summary>
    /// Values start at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum FieldValueUpdateStatus
    {
        NoChangeDetected = 1,
        Added = 2,
        Modified = 3,
        LanguageIdModified = 4,
        /// <summary>
        /// A value given for a field that had none, but itself empty: nothing is added.
        /// </summary>
        RemovedOrNoValue = 5
    }
}
