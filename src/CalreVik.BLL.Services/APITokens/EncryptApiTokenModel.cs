using CalreVik.Contracts.Constants.API;
using System;

namespace CalreVik.BLL.Services.APITokens
{
   /// <summary>
   /// Represent the encrypt API token model
   /// </summary>
   public class EncryptApiTokenModel : IApiTokenModel
   {
      /// <summary>
      /// ID of the token in database
      /// </summary>
      public long? TokenId { get; set; }

      /// <summary>
      /// User ID of the user concern by the API token
      /// </summary>
      public long UserId { get; set; }

      /// <summary>
      /// Name of the API token (must contain at most 20 characters)
      /// </summary>
      public string TokenName { get; set; }

      /// <summary>
      /// API Action type
      /// </summary>
      public ApiAction Type { get; set; }

      /// <summary>
      /// Creation date of the API token in the database
      /// </summary>
      public DateTime? CreationDate { get; set; }

      /// <summary>
      /// Expiration date of the API token in the database
      /// </summary>
      public DateTime? ExpirationDate => ExtensionUsage ? DateTime.MaxValue : CreationDate.Value.AddYears(2);

      /// <summary>
      /// The generated API token
      /// </summary>
      public string ApiToken { get; set; }

      /// <summary>
      /// Indicate if this token is use for read only, search and validation extension
      /// </summary>
      public bool ExtensionUsage { get; set; }
   }
}
