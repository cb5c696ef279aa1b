using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

/// <summary>
/// Maps associations to impact analysis diagram links. GetNodeGroupLink keeps the older group
/// format that Impact Analysis v1 uses.
/// </summary>
public interface IImpactAnalysisLinksMapping
{
    /// <summary>
    /// Given an MetaAssociationInstance, return the equivalent link in a diagram
    /// </summary>
    /// <returns></returns>
    GraphLinkModel GetAssociationInstanceLink(
        long from,
        long to,
        AssociationLinkType associationLinkType,
        AssociationInstance associationInstance,
        IFieldValueEvaluator fieldValueEvaluator,
        ILanguage targetLanguage,
        long? fallbackLanguageId);

    /// <summary>
    /// Retrun the old format link used for metadata groupe nodes, it's a transition used by Impact Analysis v1
    /// </summary>
    /// <param name="nodeGroup"></param>
    /// <param name="searchDirection"></param>
    /// <param name="associationLinkType"></param>
    /// <returns></returns>
    GraphLinkModel GetNodeGroupLink(List<MetadataInstanceHierarchyNode<AssociationInstance>> nodeGroup, AssociationHierarchySearchDirection searchDirection, AssociationLinkType associationLinkType);
    
    /// <summary>
    /// Takes the same inputs as GetAssociationInstanceLink except the node ids and link type, so a
    /// link label can be computed without building the link.
    /// </summary>
    string GetFieldValueToDisplay(
        AssociationInstance associationInstance,
        IFieldValueEvaluator fieldValueEvaluator,
        ILanguage targetLanguage,
        long? fallbackLanguageId);
}
