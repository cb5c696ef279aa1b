/*
 * Carries a user name and password pair for API authentication.
 */
namespace CalreVik.Connectivity.Api.Dto
{
    public class ApiCredentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
