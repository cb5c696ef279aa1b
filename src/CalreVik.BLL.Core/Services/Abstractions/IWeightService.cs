/*
 * Contract for Weight entities. It is built on IParameterElementService, which already covers
 * reads, name lookup and IFindExisting, and adds ClearCache, single and list saves, and physical
 * deletion by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IWeightService : IParameterElementService<Weight>, IDataReadService<Weight>, IFindExisting
    {
        void ClearCache();

        void Save(Weight weight);
        void SaveList(IList<Weight> weights);

        void DeletePhysical(Weight weight);
        void DeletePhysical(long weightId);
        void DeleteListPhysical(IList<Weight> weights);
    }
}
