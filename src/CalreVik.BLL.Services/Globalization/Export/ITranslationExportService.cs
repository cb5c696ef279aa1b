/*
 * Extends IExportService with settable export options: a reference Language, a target Language, an
 * ExportExistingValue flag and a list of Domain entities.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Framework.FileSystem.FileExport.Service;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Globalization.Export
{
    public interface ITranslationExportService : IExportService
    {
        Language ReferenceLanguage { get; set; }
        Language TargetLanguage { get; set; }
        bool ExportExistingValue { get; set; }
        /// <summary>
        /// Exposed as a settable List, so callers can either replace the whole list or change it in
        /// place.
        /// </summary>
        List<Domain> DomainsToExport { get; set; }
    }
}
