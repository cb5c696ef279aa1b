/*
 * Chooses a domain for one DataRow, given a default domain and a target language.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using System.Data;

namespace CalreVik.BLL.Services.ImportExportCommon.DomainSelection
{
    public interface IImportDomainSelector
    {
        /// <summary>
        /// columnKeyForDomainSearch defaults to the MetadataImport_DomainName key, so callers pass
        /// it only when reading the domain from another column.
        /// </summary>
        ImportDomainSelection GetDomainForRow(DataRow row, IDomain defaultDomain, ILanguage targetLanguage, string columnKeyForDomainSearch = "MetadataImport_DomainName");
    }
}
