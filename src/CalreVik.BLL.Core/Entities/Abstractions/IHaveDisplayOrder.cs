/*
 * A sort position that may be null and that callers can set.
 */
namespace CalreVik.BLL.Core.Entities.Abstractions
{
    public interface IHaveDisplayOrder
    {
        public int? DisplayOrder { get; set; }
    }
}
