/*
 * Extends the read contract and IFindExisting for IParameterElement types with a by-name lookup
 * and an ordered listing. TType stays covariant because it only appears as a return type.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    public interface IParameterElementService<out TType> : IDataReadService<TType>, IFindExisting where TType : IParameterElement
    {
        TType GetByName(string elementName);

        IEnumerable<TType> GetAllOrdered();
    }
}
