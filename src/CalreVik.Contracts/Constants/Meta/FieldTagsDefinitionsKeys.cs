/*
 * Defines string keys for values tied to the current user, the current date and time, and a
 * metadata item's id.
 */
namespace CalreVik.Contracts.Constants.Meta;

public class FieldTagsDefinitionsKeys
{
    /// <summary>
    /// The current-user and metadata keys are dotted, prefix first; the date and time keys have no
    /// prefix.
    /// </summary>
    public const string CurrentUserLastName = "CurrentUser.LastName";
    public const string CurrentUserFirstName = "CurrentUser.FirstName";
    public const string CurrentUserMail = "CurrentUser.Mail";

    public const string CurrentUserLogin = "CurrentUser.Login";
    public const string CurrentDate = "CurrentDate";
    public const string CurrentTime = "CurrentTime";
    public const string CurrentDateTime = "CurrentDateTime";
    public const string MetadataId = "Metadata.Id";
}
