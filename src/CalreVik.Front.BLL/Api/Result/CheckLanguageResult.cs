/*
 * Result of checking a language, with the found language and its id; messages start as an empty
 * list.
 */
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckLanguageResult : CheckElementResult
    {
        public Language Language { get; set; }
        public long? LanguageId { get; set; }

        public CheckLanguageResult()
        {
            Messages = new ();
        }
    }
}
