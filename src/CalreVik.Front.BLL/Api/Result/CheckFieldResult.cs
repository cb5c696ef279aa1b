/*
 * Result of checking a field, adding the found field and its id to the base result.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckFieldResult:  CheckElementResult
    {
        public Field Field { get; set; }
        public long? FieldId { get; set; }
    }
}
