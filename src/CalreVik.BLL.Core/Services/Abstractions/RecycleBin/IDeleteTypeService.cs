using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.RecycleBin
{
    /// <summary>
    /// Specific service which handles current operations on delete type entity.
    /// </summary>
    public interface IDeleteTypeService : IDataReadService<DeleteType>, IDataSaveService<DeleteType>
    {
        /// <summary>
        /// Gets by name.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>A specific delete type for given element name.</returns>
        DeleteType GetByName(string elementName);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="deleteType">Delete Type.</param>
        void DeletePhysical(DeleteType deleteType);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="deleteTypes">Delete Types.</param>
        void DeleteListPhysical(List<DeleteType> deleteTypes);
    }
}
