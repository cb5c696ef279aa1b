/*
 * Licence key data naming one licensed connector, recovered from its hash.
 */
namespace CalreVik.BLL.Services.Licence
{
    public class LicenceKeyConnectivityModel : LicenceKeyModel
    {
        public string ConnectivityName { get; set; }
    }
}
