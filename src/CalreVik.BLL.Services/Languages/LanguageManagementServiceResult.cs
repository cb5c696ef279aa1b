/*
 * Holds the outcome of a language operation: the affected language id, when known, and a status
 * code.
 */
namespace CalreVik.BLL.Services.Languages
{
    public class LanguageManagementServiceResult
    {
        #region PROPERTIES

        public long? LanguageId { get; set; }

        public LanguageManagementServiceResultEnum ResultEnum { get; set; }

        #endregion PROPERTIES
    }
}
