namespace CalreVik.Contracts.Constants.Meta
{
    /// <summary>
    /// Placeholder tags that get replaced by values. The nom/prop rule applies to the CurrentUser
    /// and Metadata tags; the date tags have no prefix.
    /// </summary>
    public class FieldTagsDefinitionsKeys
    {
        // nom du tag doit être composé de la concaténation du nom de la propriété instance et de la prop de la métadonnée
        // Ex : CurrentUser + "." + LastName

        #region Current User
        public const string CurrentUserLastName = "CurrentUser.LastName";
        public const string CurrentUserFirstName = "CurrentUser.FirstName";
        public const string CurrentUserMail = "CurrentUser.Mail";
        public const string CurrentUserLogin = "CurrentUser.Login";
        #endregion

        #region Current Date 
        public const string CurrentDate = "CurrentDate";
        public const string CurrentTime = "CurrentTime";
        public const string CurrentDateTime = "CurrentDateTime";
        #endregion

        #region Metadata
        public const string MetadataId = "Metadata.Id";
        #endregion
    }
}
