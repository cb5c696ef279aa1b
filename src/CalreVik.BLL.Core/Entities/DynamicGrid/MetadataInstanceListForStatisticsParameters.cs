/*
 * Extends the metadata instance list parameters with domain ids. The inherited
 * GetSerializedParameters serializes the runtime object, so DomainIds is written alongside the
 * base properties.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DAL.StoredProcedureExecution;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    public class MetadataInstanceListForStatisticsParameters : MetadataInstanceListParameters, ISerializableParameter
    {
        public MetadataInstanceListForStatisticsParameters(IDomainService domainService, ILanguageService languageService) : base(domainService, languageService)
        {
            DomainIds = new List<long>();
        }

        public List<long> DomainIds { get; set; }
    }
}
