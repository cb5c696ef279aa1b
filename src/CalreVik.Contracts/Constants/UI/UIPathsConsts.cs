/*
 * Builds relative paths to media folders, pictures, style folders, export files and agent files,
 * joining parts with the platform directory separator. Because that separator is a run-time value,
 * these are static fields set during type initialization rather than constants; only the logs path
 * is a const. One property converts a path to forward slashes for web use.
 */
using System.IO;

namespace CalreVik.Contracts.Constants.UI;

public static class UIPathsConsts
{
    public const string ConnectivityExecutionLogsPath = "connectivityAgentLogs";
    /// <summary>
    /// Recomputed from ConnectivityTechnologyPath on each read: on Windows
    /// "media\ConnectivityPicture\Technology\" becomes "media/ConnectivityPicture/Technology/", and
    /// on Linux the separator is already '/' so nothing changes.
    /// </summary>
    public static string ConnectivityTechnologyWebPath => ConnectivityTechnologyPath.Replace(Path.DirectorySeparatorChar, '/');
    public static string UserPicturesDefaultPath = $"media{Path.DirectorySeparatorChar}userpictures";
    public static string LogoPictureDefaultPath = $"media{Path.DirectorySeparatorChar}applicationLogo";
    public static string LogoPicturesPath = $"media{Path.DirectorySeparatorChar}Custom{Path.DirectorySeparatorChar}applicationLogo";
    public static string WelcomePicturesPath = $"media{Path.DirectorySeparatorChar}Custom{Path.DirectorySeparatorChar}WelcomePicture";
    public static string WelcomePictureDefaultPath = $"media{Path.DirectorySeparatorChar}WelcomePicture";
    public static string HomePicturesDefaultPath = $"media{Path.DirectorySeparatorChar}connectionscreen";
    /// <summary>
    /// Unlike the other paths it starts with the separator, giving "\tempImport" on Windows and
    /// "/tempImport" on Linux.
    /// </summary>
    public static string TempImport = $"{Path.DirectorySeparatorChar}tempImport";
    public static string LessDefaultPath = "less";
    public static string CssDefaultPath = "css";
    public static string MetadataTypeDefaultPicturesPath = $"media{Path.DirectorySeparatorChar}MetadataTypePictures";
    public static string MetadataTypePicturesPath = $"media{Path.DirectorySeparatorChar}Custom{Path.DirectorySeparatorChar}MetadataTypePictures";
    public static string DataQualityPicturesPath = $"media{Path.DirectorySeparatorChar}DataQualityPictures";
    public static string UploadedFilesPath = $"media{Path.DirectorySeparatorChar}Files";
    public static string ExportedFilesPath = $"media{Path.DirectorySeparatorChar}Export";
    public static string ScheduleAgentFileGenerationPath = $"jsonconfigfile{Path.DirectorySeparatorChar}templateconfigfile.json";
    public static string ScheduleAgentMsiFilePath = $"msi{Path.DirectorySeparatorChar}CalreVik.Connectivity.Installer.msi";
    public static string AISearchDefaultPath = $"media{Path.DirectorySeparatorChar}AISearch";
    /// <summary>
    /// Ends with a separator, so a file name can be appended directly.
    /// </summary>
    public static string ConnectivityTechnologyPath = $"media{Path.DirectorySeparatorChar}ConnectivityPicture{Path.DirectorySeparatorChar}Technology{Path.DirectorySeparatorChar}";
    public static string ValueListChoicePicturesPath = $"media{Path.DirectorySeparatorChar}ValueListChoices";
    public static string FieldValuesIconPicturePath = $"media{Path.DirectorySeparatorChar}FieldValues";
    /// <summary>
    /// Points at a file inside the ValueListChoicePicturesPath folder.
    /// </summary>
    public static string UndefinedValueListChoicePicturesPath = $"media{Path.DirectorySeparatorChar}ValueListChoices{Path.DirectorySeparatorChar}Undefined.png";
    /// <summary>
    /// Must stay declared above the three mail paths: static initializers run in text order, and if
    /// it came later those paths would read null and hold just "create.png" and so on.
    /// </summary>
    private static string _mailPicturesDefaultPath = $"media{Path.DirectorySeparatorChar}Mail{Path.DirectorySeparatorChar}";
    public static string MailCreatePicturesPath = _mailPicturesDefaultPath + "create.png";
    public static string MailUpdatePicturesPath = _mailPicturesDefaultPath + "edit.png";
    public static string MailCommentPicturesPath = _mailPicturesDefaultPath + "comment.png";
}
