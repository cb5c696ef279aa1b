using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Export
{
    /// <summary>
    /// Specific service which handles current operations on export file entity.
    /// </summary>
    public interface IExportFileService : IDataReadService<ExportFile>, IDataSaveService<ExportFile>
    {
        /// <summary>
        /// Gets by user id.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <returns>A list of export files for a given user id.</returns>
        List<ExportFile> GetByUserId(long userId);

        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="exportFile">Export File.</param>
        void DeletePhysical(ExportFile exportFile);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="exportFiles">Export Files.</param>
        void DeleteListPhysical(List<ExportFile> exportFiles);
    }
}
