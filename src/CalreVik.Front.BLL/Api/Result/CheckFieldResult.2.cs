/*
 * Result of checking a field, holding the resolved field and its nullable id.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckFieldResult : CheckElementResult
    {
        public CalreVik.BLL.Core.Entities.Meta.Field Field { get; set; }
        
        public long? FieldId { get; set; }
    }
}
