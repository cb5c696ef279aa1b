/*
 * Licence key data naming one licensed external authentication type.
 */
namespace CalreVik.BLL.Services.Licence
{
    public class LicenceKeyAuthenticationModel : LicenceKeyModel
    {
        public string AuthenticationName { get; set; }
    }
}
