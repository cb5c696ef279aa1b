using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using System.Web;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that represents the list of metadata instances that will be
/// displayed in the grid of the front office on a given metadata type.
/// </summary>
public class MetadataInstancesListGridViewModel
{
    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="MetadataInstancesListGridViewModel"/> class.
    /// </summary>
    public MetadataInstancesListGridViewModel()
    {
        // Both lists start empty. Load only appends, so calling Load twice on one instance adds
        // the fields twice.
        Fields = [];
        FieldValues = [];
    }

    /// <summary>
    /// Gets the id of the type of the metadata to whom they
    /// belongs.
    /// </summary>
    /// <value>The id of the type of the metadata to whom they
    /// belongs.</value>
    public long MetadataTypeId { get; set; }

    /// <summary>
    /// Gets the id of the metadata instance
    /// </summary>
    /// <value>The id of the metadata instance.</value>
    public long? Id { get; set; }

    /// <summary>
    /// Gets the label of the metadata instance.
    /// </summary>
    /// <value>The label of the metadata instance.</value>
    public string LabelName { get; set; }

    /// <summary>
    /// Gets all the fields of a specific metadata type.
    /// </summary>
    /// <value>All the fields of a specific metadata type.</value>
    public List<FieldGridViewModel> Fields { get; set; }

    /// <summary>
    /// Gets the state of the metadata instance.
    /// </summary>
    /// <value>The state of the metadata instance.</value>
    public StateViewModel State { get; set; }

    /// <summary>
    /// Gets the target operation in the processes.
    /// </summary>
    /// <value>The target operation in the processes.</value>
    public string TargetOperation { get; set; }

    /// <summary>
    /// Gets all the field values of a specific metadata.
    /// </summary>
    /// <value>All the field values of a specific metadata.</value>
    public List<FieldValueGridViewModel> FieldValues { get; set; }

    /// <summary>
    /// Loads from a set of fields, a set of field values and
    /// a metadataInstance.
    /// </summary>
    /// <param name="metadataInstance">The metadata instance.</param>
    /// <param name="fields">The metadata fields.</param>
    public void Load(ITranslationContext translationContext,
        MetadataInstance metadataInstance, IEnumerable<Field> fields,
        IFieldValueEvaluator fieldValueEvaluator,
        IDataTypeConversionManager dataTypeConversionManager,
        IValueListChoiceService valueListChoiceService, string targetOperation)
    {
        Id = metadataInstance.Id;
        LabelName = metadataInstance.GetMainLabel();
        // Value throws InvalidOperationException when the instance has no metadata type id.
        MetadataTypeId = metadataInstance.MetadataTypeId.Value;
        // State is never null. An instance without a state gets an empty StateViewModel.
        State = new StateViewModel();
        TargetOperation = targetOperation;
        
        if (metadataInstance.State != null)
        {
            State.Load(metadataInstance.State);
        }

        // Each pass adds exactly one entry to Fields and one to FieldValues, so entries at the
        // same index describe the same field.
        foreach (var field in fields)
        {
            // The value is looked up in the translation language, falling back to the default
            // application language. A null result is shown as an empty value.
            var fieldValue = metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLanguage(field,
                translationContext.GetTranslationLanguageId(), translationContext.GetDefaultApplicationLanguageId());
            var fieldModel = new FieldGridViewModel();
            fieldModel.Load(field);
            Fields.Add(fieldModel);
            var fieldValueModel = new FieldValueGridViewModel();
            // No redirect url is passed here, so MetadataRedirectUrl stays null for these rows.
            fieldValueModel.Load(field, fieldValue, fieldValueEvaluator, dataTypeConversionManager, valueListChoiceService);
            FieldValues.Add(fieldValueModel);
        }
    }
}
