/*
 * Physical-delete contract for IIdentifiable types with three entry points: a loaded entity, a
 * bare id without a loaded entity, or a list of entities.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    [Contract]
    public interface IPhysicalDeleteService<TType> where TType : IIdentifiable
    {
        void DeletePhysical(TType element);
        void DeletePhysical(long elementId);
        void DeleteListPhysical(IList<TType> elements);
    }
}
