/*
 * Base read contract for IIdentifiable types. TType is covariant (out), which compiles because it
 * appears only as the return type of GetAll and GetById.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    [Contract]
    public interface IDataReadService<out TType> where TType : IIdentifiable
    {
        IEnumerable<TType> GetAll();
        TType GetById(long id, bool allowNonExisting = false, bool forceReload = false);
    }
}
