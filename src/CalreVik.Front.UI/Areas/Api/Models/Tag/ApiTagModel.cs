/*
 * Holds the id and the label of one tag in the user's language; ApiMetadataModel.Load fills both
 * through an object initializer.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Tags;

namespace CalreVik.Front.UI.Areas.Api.Models.Tag
{
    public class ApiTagModel
    {
        public long Id { get; set; }
        public string Label { get; set; }
       
        public ApiTagModel()
        {
           
        }
    }
}
