/*
 * Result codes for adding and deleting licence keys, each with a LocalizedDescription key in the
 * Enum.EnumLicenceManagementResult group.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Licence
{
    public enum LicenceManagementServiceResultEnum
    {
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "addSuccess")]
        AddSuccess = 0,
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "addError")]
        AddError = 1,
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "licenceKeyExpired")]
        LicenceKeyExpired = 2,
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "wrongLicenceKey")]
        WrongLicenceKey = 3,
        /// <summary>
        /// The member names and description keys differ here: deleteLicenceSuccess and
        /// deleteLicenceError. Renaming these members therefore leaves their translation keys
        /// unchanged.
        /// </summary>
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "deleteLicenceSuccess")]
        DeleteSuccess = 4,
        [LocalizedDescription("Enum.EnumLicenceManagementResult", "deleteLicenceError")]
        DeleteError = 5,
    }
}
