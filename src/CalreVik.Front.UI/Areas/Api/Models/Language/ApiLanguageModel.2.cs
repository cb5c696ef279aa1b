/*
 * Language view with its id, default flag, native name and ISO code.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.Language
{
    public class ApiLanguageModel
    {
        public long? Id { get; set; }

        public bool IsDefault { get; set; }

        public string? NativeName { get; set; }

        public string? Iso { get; set; }
    }
}
