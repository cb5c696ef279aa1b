using CalreVik.Contracts.Constants.API;
using System;

namespace CalreVik.BLL.Services.APITokens
{
   /// <summary>
   /// Represent the decrypt API token model
   /// </summary>
   public class DecryptApiTokenModel : IApiTokenModel
   {
      /// <summary>
      /// Id of the token, not retrieved do not match with id in database
      /// </summary>
      public long? TokenId { get; set; }

      /// <summary>
      /// ID of the user
      /// </summary>
      public long UserId { get; set; }

      /// <summary>
      /// ID of the application
      /// </summary>
      public string ApplicationId { get; set; }

      /// <summary>
      /// Name of the token
      /// </summary>
      public string TokenName { get; set; }

      /// <summary>
      /// API Action
      /// </summary>
      public ApiAction Type { get; set; }

      /// <summary>
      /// Creation date of the token in the database
      /// </summary>
      public DateTime? CreationDate => ExpirationDate.Value.AddYears(-2);

      /// <summary>
      /// Expiration date of the token in the database
      /// </summary>
      public DateTime? ExpirationDate { get; set; }

      /// <summary>
      /// Indicate if the token has been revoked or not
      /// </summary>
      public bool Revoked { get; set; }

      /// <summary>
      /// Indicate if the token is expired regarding the ExpirationDate
      /// </summary>
      public bool IsExpired => DateTime.UtcNow > ExpirationDate;

      /// <summary>
      /// Indicate if token is a token for extension usage or not
      /// </summary>
      public bool ExtensionUsage { get; set; }
   }
}
