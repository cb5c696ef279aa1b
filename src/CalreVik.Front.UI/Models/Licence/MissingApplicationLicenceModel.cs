/*
 * Form model carrying the licence key the user enters, with a localized display name.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;

namespace CalreVik.Front.UI.Models.Licence
{
    public class MissingApplicationLicenceModel
    {
        [LocalizedDisplayName("UI.LicencePage", "licenceKeyPlaceHolder")]
        public string LicenceKey { get; set; }
    }
}
