using System.Text.RegularExpressions;

namespace CalreVik.BLL.Services.Abstractions.Search
{
   /// <summary>
   /// Represent the base search service for metadataInstances
   /// </summary>
   public abstract class MetadataInstanceSearchServiceBase
   {
      /// <summary>
      /// Remove all special characters from search request
      /// </summary>
      protected string CleanSearchContent(string content)
      {
         // Each run of listed symbols becomes a single space, e.g. "a/b:c" becomes "a b c". A null
         // content throws.
         var rgx = new Regex(@"[~#{(\[\-|\\@)\]}""+=*%§!\/:;?,]+");
         return rgx.Replace(content, " ");
      }
   }
}
