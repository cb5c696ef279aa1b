/*
 * Contract with a single Exists check that takes a label and a nullable currentId, which callers
 * may pass as null.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    [Contract]
    public interface IFindExisting
    {
        bool Exists(string label, long? currentId);
    }
}
