/*
 * Generic contract returning a deep copy of the given TType instance.
 */
namespace CalreVik.BLL.Core.Mapping.Clone;

public interface IDeepClone<TType>
{
    TType DeepClone(TType menu);
}
