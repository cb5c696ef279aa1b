/*
 * Holds one autocomplete suggestion: an id, an optional metadata instance, and separate label and
 * value text.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Common.Models.AutoComplete
{
    public class AutoCompleteSuggestionModel
    {
        public long Id { get; set; }

        public MetadataInstance? MetadataInstance { get; set; }

        public string? Label
        {
            get;
            set;
        }

        public string? Value
        {   
            get;
            set;
        }
    }
}
