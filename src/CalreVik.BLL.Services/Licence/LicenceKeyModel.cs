/*
 * Common fields decoded from every licence key: client, module code, expiry and the original
 * encrypted text.
 */
using CalreVik.Contracts.Constants.Licences;
using CalreVik.Framework.CustomType;

namespace CalreVik.BLL.Services.Licence
{
    public class LicenceKeyModel
    {
        public string ClientName { get; set; }
        public LicenceModuleCode ModuleCode { get; set; }
        public ExpirationDate ExpirationDate { get; set; }
        public string LicenseKey { get; set; }
    }
}
