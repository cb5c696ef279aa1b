/*
 * Turns association data into GraphLinkModel edges for the impact-analysis graph. Links between
 * single metadata instances get endpoints of the form "M" plus the instance id. They may also
 * carry the reference-data endpoint and a display text read from one configured field. Links to a
 * group of sibling nodes use a "G" endpoint built from the sorted member ids. Every link is
 * finished by passing it to the link customiser with its AssociationLinkType.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.Front.BLL.Graph.Mapping.Common;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Framework.Extensions;
using DataUsageEnum = CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum;

namespace CalreVik.Front.BLL.Graph.Mapping.ImpactAnalysis;

public class ImpactAnalysisLinksMapping : IImpactAnalysisLinksMapping
{
    private readonly IGraphLinksCustomiserMapping    _graphLinksCustomiserMapping;
    private readonly IFieldValueService              _fieldValueService;
    private readonly IFieldService                   _fieldService;
    private readonly IFieldValueEvaluator            _fieldValueEvaluator;
    private readonly IValueListChoiceService         _valueListChoiceService;

    public ImpactAnalysisLinksMapping(IGraphLinksCustomiserMapping graphLinksCustomiserMapping, IFieldValueService fieldValueService, IFieldService fieldService, IValueListChoiceService valueListChoiceService)
    {
        _graphLinksCustomiserMapping = graphLinksCustomiserMapping;
        _fieldService                = fieldService;
        _fieldValueService           = fieldValueService;
        _valueListChoiceService      = valueListChoiceService;
    }

    /// <summary>
    /// Builds the edge between two metadata instances; from and to are raw instance ids and get the
    /// "M" prefix shared with instance nodes.
    /// </summary>
    public GraphLinkModel GetAssociationInstanceLink(long from, long to, AssociationLinkType associationLinkType, AssociationInstance associationInstance, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId)
    {
        var model = new GraphLinkModel
                    {
                        From    = "M" + from,
                        To      = "M" + to,
                        IsRegroup = associationInstance.AssociationDefinition.RegroupInImpactAnalysis
                    };

        // Load reads the association instance into the model before the reference-data flag and
        // the displayed field value are set on it.
        model.Load(associationInstance);

        model.IsReferenceData = associationInstance.FieldValues.GetReferenceDataFieldValue();

        // MetadataReferenceData is set only when the instance's field values flag it as reference
        // data; otherwise it stays at its default.
        if(model.IsReferenceData)
        {
            LoadMetadataReferenceDataFromAssociation(model, associationInstance);
        }

        // The field text needs both the display flag and a configured field id on the definition;
        // if either is missing, FieldValueDisplayed is left untouched.
        if (associationInstance.AssociationDefinition.DisplayFieldForImpactAnalysis)
        {
            if (associationInstance.AssociationDefinition.FieldIdForImpactAnalysis != null)
            {
                model.FieldValueDisplayed = GetFieldValueToDisplay(associationInstance, fieldValueEvaluator, targetLanguage, fallbackLanguageId);
            }
        }

        // Styling for the link type is applied last, after every value taken from the association
        // instance.
        _graphLinksCustomiserMapping.LoadFromAssociationLinkType(model, associationLinkType);

        return model;
    }

    /// <summary>
    /// Returns the text of the definition's impact-analysis field for this association. It gives an
    /// empty string when no field id is configured, the field is missing or of a data type not
    /// allowed here, or no active value exists in the target or fallback language.
    /// </summary>
    public string GetFieldValueToDisplay(AssociationInstance associationInstance, IFieldValueEvaluator fieldValueEvaluator, ILanguage targetLanguage, long? fallbackLanguageId)
    {
        string valueToDisplay = string.Empty;

        if (!associationInstance.AssociationDefinition.FieldIdForImpactAnalysis.HasValue)
        {
            return string.Empty;
        }

        var field = _fieldService.GetById(associationInstance.AssociationDefinition.FieldIdForImpactAnalysis.Value);

        if (field != null && field.DataType.IsEnableToBeDisplayedForImpactAnalysisForAssociation())
        {
            // The value is looked up for the target language first and the fallback language id
            // second.
            var fieldValue = associationInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(field, targetLanguage.Id, fallbackLanguageId);
            if (fieldValue == null)
            {
                return string.Empty;
            }

            // PredefinedList values hold choice ids rather than text, so they are turned into
            // choice labels instead of going through the evaluator.
            if (field.DataType.Is("PredefinedList"))
            {
                // A value containing no bracketed digit list such as "[3,8]" gives an empty
                // string.
                if (Regex.IsMatch(fieldValue.Value, @"\[([\d,]+)\]"))
                {
                    // Every run of digits in the whole value is read as a choice id; for "[12,7]"
                    // the ids 12 and then 7 are looked up in that order.
                    foreach (Match matchResult in Regex.Matches(fieldValue.Value, @"(?<id>\d+),?"))
                    {
                        if (long.TryParse(matchResult.Groups["id"].Value, out long valueId))
                        {
                            var valueListChoice = _valueListChoiceService.GetById(valueId);
                            if (valueListChoice != null)
                            {
                                // Labels are joined with ", " in id order, so choices labelled
                                // "High" and "Low" give "High, Low"; ids with no choice are
                                // skipped.
                                valueToDisplay += (string.IsNullOrEmpty(valueToDisplay) ? "" : ", ") + valueListChoice.GetLabel(targetLanguage);
                            }
                        }
                    }
                }
            }
            else
            {
                // Other data types go through the evaluator passed in by the caller, with
                // DataUsageEnum.RemoveTag.
                valueToDisplay = fieldValueEvaluator.GetFieldValue(fieldValue, DataUsageEnum.RemoveTag);
            }
        }

        return valueToDisplay;
    }

    /// <summary>
    /// Finds the element definition whose link termination matches the definition's
    /// ReferenceDataLinkTerminationId. It then takes the first instance element of that definition
    /// and records its metadata as an "M" node id.
    /// </summary>
    private void LoadMetadataReferenceDataFromAssociation(GraphLinkModel model, AssociationInstance associationInstance)
    {
        //Get Metadata Reference Data from Association
        long? linkTermination = associationInstance.AssociationDefinition.ReferenceDataLinkTerminationId;
        // Only the first matching element definition and the first matching instance element are
        // used; if neither matches, MetadataReferenceData is left unset.
        var elementDefinitionTaggedAsReferenceData =
            associationInstance.AssociationDefinition.ElementDefinitions
                               .FirstOrDefault(x => x.AssociationLinkTerminationId == linkTermination);

        if (elementDefinitionTaggedAsReferenceData != null)
        {
            var instanceElementTaggedAsReferenceData =
                associationInstance.InstanceElements.FirstOrDefault(x =>
                                                                        x.AssociationElementDefinitionId ==
                                                                        elementDefinitionTaggedAsReferenceData.Id);
            if (instanceElementTaggedAsReferenceData != null)
            {
                model.MetadataReferenceData = "M" + instanceElementTaggedAsReferenceData.MetadataId;
            }
        }
    }

    /// <summary>
    /// Builds one edge between a parent and a group of its child nodes. The parent is read from the
    /// first node, so the group must be non-empty, and every node is treated as sharing that
    /// parent.
    /// </summary>
    public GraphLinkModel GetNodeGroupLink(List<MetadataInstanceHierarchyNode<AssociationInstance>> nodeGroup, CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection searchDirection, AssociationLinkType associationLinkType)
    {
        string from;
        string to;

        //If it's a down search, from = parent and to = group
        if (searchDirection == CalreVik.BLL.Services.Associations.AssociationHierarchy.AssociationHierarchySearchDirection.TopToBottom)
        {
            from = "M" + nodeGroup.First().Parent.MetadataInstance.Id.GetValueOrThrow();
            var ids  = nodeGroup.Select(n => n.MetadataInstance.Id.GetValueOrThrow()).ToList();
            // Sorting makes the group id independent of node order, so ids 42, 7 and 15 always
            // give "G7|15|42", matching wherever else the group id is built the same way.
            ids.Sort();
            to   = "G" + string.Join('|', ids);
        }
        //Else, from = group and to = parent
        else
        {
            var ids  = nodeGroup.Select(n => n.MetadataInstance.Id.GetValueOrThrow()).ToList();
            ids.Sort();
            from = "G" + string.Join('|', ids);
            to   = "M" + nodeGroup.First().Parent.MetadataInstance.Id.GetValueOrThrow();
        }
        // A group link is not tied to a single association, so AssociationId is 0 and there is no
        // association label; the regroup flag is read from the first node's definition.
        var model = new GraphLinkModel
                    {
                        From             = from,
                        To               = to,
                        LinkTypeLabel    = associationLinkType.GetLabel(),
                        AssociationLabelName = null,
                        AssociationId    = 0,
                        IsRegroup        = nodeGroup.First().AssociationInstance.AssociationDefinition.RegroupInImpactAnalysis
            
                    };

        _graphLinksCustomiserMapping.LoadFromAssociationLinkType(model, associationLinkType);

        return model;
    }
}
