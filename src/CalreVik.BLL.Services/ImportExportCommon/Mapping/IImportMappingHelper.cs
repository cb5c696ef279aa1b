/*
 * Produces MetadataMappingRule objects from a DataTable and a MetadataStructure. A rule is built
 * either from the table alone or from a caller-supplied mapping of int keys to strings. The
 * message container and statistics object are supplied through separate setters.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Framework.ExecutionMessages;
using System.Collections.Generic;
using System.Data;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping
{
    public interface IImportMappingHelper
    {
        /// <summary>
        /// prefix, withAssociationFromAncestry and metadataTypeIds are optional, defaulting to
        /// null, false and null.
        /// </summary>
        MetadataMappingRule InitializeMetadataFieldMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, ILanguage targetLanguage, string prefix = null, bool withAssociationFromAncestry = false, List<long> metadataTypeIds = null);
        /// <summary>
        /// The mapping dictionary is keyed by int; elementDefinitionId, withAssociationFromAncestry
        /// and metadataTypeIds are optional.
        /// </summary>
        MetadataMappingRule GenerateMetadataFieldMappingForManualMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, Dictionary<int, string> mapping, long? elementDefinitionId = null, bool withAssociationFromAncestry = false, List<long> metadataTypeIds = null);
        void SetMessageContainer(IMessageList messageContainer);
        void SetStatisticalImportResult(StatisticalImportResult statisticalImportResult);
        /// <summary>
        /// Unlike the other manual-mapping method, it takes no element definition, ancestry or
        /// metadata-type arguments.
        /// </summary>
        MetadataMappingRule GenerateMetadataFieldMappingWithTranslationForManualMapping(DataTable dataTable, MetadataStructure structure, bool checkMandatoryFields, Dictionary<int, string> mapping);
    }
}
