/*
 * Base write contract for IIdentifiable types. TType must stay invariant because Save and SaveList
 * take it as a parameter.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions.Common
{
    [Contract]
    public interface IDataSaveService<TType> where TType : IIdentifiable
    {
        void Save(TType elements);

        void SaveList(IList<TType> elements);
    }
}
