using System;

namespace CalreVik.BLL.Services.APITokens
{
   /// <summary>
   /// Outcome of a generate or revoke call. Token is set only when generation succeeds.
   /// </summary>
   public class ApiTokenManagementServiceResult
   {
      /// <summary>
      /// Id of the API token
      /// </summary>
      public long? Id { get; set; }

      /// <summary>
      /// The protected key of the API token
      /// </summary>
      public string Token { get; set; }

      /// <summary>
      /// Name of the token
      /// </summary>
      public string TokenName { get; set; }


      /// <summary>
      /// Left at default(DateTime) unless generation succeeds.
      /// </summary>
      public DateTime CreationDate { get; set; }

      public ApiTokenManagementResultEnum Result { get; set; }
   }
}
