/*
 * Result of an API token check: user id and two outcome flags.
 */
namespace CalreVik.BLL.Services.APITokens
{
   public class TokenAccessResult
   {
      public long? UserId { get; set; }
      public bool Authorized { get; set; }
      public bool InvalidToken { get; set; }
   }
}
