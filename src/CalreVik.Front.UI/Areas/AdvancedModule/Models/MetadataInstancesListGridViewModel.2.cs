/*
 * Builds a grid row model from a loaded MetadataInstance: its id, main label, type id, a state
 * model and the target operation. It also adds one column model and one value model per field to
 * Fields and FieldValues in the same order, so index i of each list refers to the same field.
 */
namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    using System.Collections.Generic;
    using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
    using CalreVik.Framework.Extensions;
    using CalreVik.BLL.Core.Entities.Associations;
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.BLL.Core.Authentication;
    using CalreVik.BLL.Core.Entities.Meta.Abstractions;
    using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
    using CalreVik.BLL.Services.FieldValues;

    public class MetadataInstancesListGridViewModel
    {
        public MetadataInstancesListGridViewModel()
        {
            Fields = new List<FieldGridViewModel>();
            FieldValues = new List<FieldValueGridViewModel>();
        }

        public long MetadataTypeId { get; set; }

        public long? Id { get; set; }

        public string LabelName { get; set; }

        public List<FieldGridViewModel> Fields { get; set; }

        public StateViewModel? State { get; set; }

        public string? TargetOperation { get; set; }

        public List<FieldValueGridViewModel> FieldValues { get; set; }

        public void Load(ITranslationContext translationContext, MetadataInstance metadataInstance, IEnumerable<Field> fields, IFieldValueEvaluator fieldValueEvaluator, IDataTypeConversionManager dataTypeConversionManager, string? targetOperation)
        {
            Id = metadataInstance.Id;
            LabelName = metadataInstance.GetMainLabel();
            // MetadataTypeId!.Value throws InvalidOperationException when the instance has no type
            // id.
            MetadataTypeId = metadataInstance.MetadataTypeId!.Value;
            // State is always created, so it is never null after Load; it stays unfilled when the
            // instance has no state.
            State = new StateViewModel();
            TargetOperation = targetOperation;
            if (metadataInstance.State != null)
            {
                State.Load(metadataInstance.State);
            }

            foreach (var field in fields)
            {
                // The value is looked up with both the translation language and the default
                // application language. A null result makes the value model show an empty string.
                var fieldValue = metadataInstance.FieldValues.GetActiveFieldValueWithFallbackLangage(field, translationContext.GetTranslationLanguageId(), translationContext.GetDefaultApplicationLanguageId());
                var fieldModel = new FieldGridViewModel();
                fieldModel.Load(field);
                Fields.Add(fieldModel);
                var fieldValueModel = new FieldValueGridViewModel();
                fieldValueModel.Load(field, fieldValue, fieldValueEvaluator, dataTypeConversionManager);
                FieldValues.Add(fieldValueModel);
            }
        }
    }
}
