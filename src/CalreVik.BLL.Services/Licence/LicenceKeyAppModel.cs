/*
 * Application licence key data: user limit, plus portal and advanced module access flags.
 */
namespace CalreVik.BLL.Services.Licence
{
    public class LicenceKeyAppModel : LicenceKeyModel
    {
        public int? UsersNumber { get; set; }
        public bool PortalAccess { get; set; }
        public bool AdvancedModuleAccess { get; set; }
    }
}
