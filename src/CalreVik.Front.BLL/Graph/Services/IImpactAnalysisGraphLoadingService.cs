/*
 * Contract for loading impact analysis graphs, either around one metadata instance or for the
 * members of a metadata group node. Both calls filter by metadata type ids and take a user, a
 * field value evaluator and language inputs.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Services;

public interface IImpactAnalysisGraphLoadingService
{
    /// <summary>
    /// Only the instance, type ids, user and evaluator are required; searchDirection is a string,
    /// and deepness defaults to 5.
    /// </summary>
    GraphModel GetGraph(MetadataInstance metadataInstance,
        List<long> metadataTypeIds,
        IUserExtendedInfos user,
        IFieldValueEvaluator fieldValueEvaluator,
        ILanguage targetLanguage = null,
        long? fallbackLanguageId = null,
        string searchDirection = null,
        short deepness = 5,
        bool displayLegend = true,
        short? limitChildren = null,
        bool isNewImpactAnalysis = false
    );

    /// <summary>
    /// Every parameter is required here, including a gojsImpactAnalysis flag and the id of the
    /// attached metadata.
    /// </summary>
    GraphModel GetNodeAndLinksForMetadataGroupNode(List<long> metadataInstanceIds,
        List<long> metadataTypeIds,
        string linkType,
        long attachedMetadataId,
        string searchDirection,
        bool gojsImpactAnalysis,
        IUserExtendedInfos user,
        IFieldValueEvaluator fieldValueEvaluator,
        ILanguage targetLanguage,
        long? fallbackLanguageId);
}
