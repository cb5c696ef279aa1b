using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.Helpers;
using System.Diagnostics.CodeAnalysis;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance
{
    /// <summary>
    /// An abstract class to implement common properties of MetadataInstanceViewModels
    /// </summary>
    public abstract class MetadataInstanceBaseInfosViewModel : FieldAndTrackingViewModel, IMetadataInstanceBaseInfos
    {
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>
        /// The Id.
        /// </value>
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the metadata instance.
        /// </summary>
        /// <value>The metadata instance.</value>
        public CalreVik.BLL.Core.Entities.Meta.MetadataInstance MetadataInstance { get; set; }

        /// <summary>
        /// Gets or sets a label indicating if the entity is new (Id == null).
        /// </summary>
        /// <value>
        /// A label indicating if the entity is new (Id == null).
        /// </value>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Gets or sets the target metadata type id.
        /// </summary>
        /// <value>
        /// The target metadata type id.
        /// </value>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Gets or sets the target Metadata type label.
        /// </summary>
        /// <value>
        /// The target Metadata type label.
        /// </value>
        public string MetadataTypeLabel { get; set; }

        /// <summary>
        /// Gets or sets the main label.
        /// </summary>
        /// <value>
        /// The main label.
        /// </value>
        public string MainLabel { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the target Domain id.
        /// </summary>
        /// <value>
        /// The target Domain id.
        /// </value>
        public long? DomainId { get; set; }

        /// <summary>
        /// Gets or sets the Domain label name.
        /// </summary>
        public string DomainLabelName { get; set; }

        /// <summary>
        /// Leaves the evaluator null; InnerLoad cannot run on an instance built with this
        /// constructor.
        /// </summary>
        protected MetadataInstanceBaseInfosViewModel()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataInstanceBaseInfosViewModel"/> class.
        /// </summary>
        /// <param name="fieldValueEvaluator">permettant l'évaluation de valeurs</param>
        protected MetadataInstanceBaseInfosViewModel(IFieldValueEvaluator fieldValueEvaluator)
        {
            _fieldValueEvaluator = fieldValueEvaluator;
        }

        /// <summary>
        /// Maps arbitrary data into the object's properties.
        /// Subclasses are expected to perform specialized mapping and then call this method.
        /// </summary>
        /// <param name="metadataInstance">The instance containing the data to map into properties.</param>
        [ExcludeFromCodeCoverage] // This is an internal that is (and must be) perfectly described in the subclasses' unit tests.
        protected virtual void InnerLoad(CalreVik.BLL.Core.Entities.Meta.MetadataInstance metadataInstance)
        {
            // Keeps the entity itself as well as its copied fields, so views can reach data not
            // mapped here.
            Id = metadataInstance.Id;
            MetadataInstance = metadataInstance;
            MetadataTypeId = metadataInstance.MetadataTypeId;
            // Type and domain may be absent; their labels are then null instead of throwing.
            MetadataTypeLabel = metadataInstance.MetadataType?.GetLabel();
            DomainId = metadataInstance.GetDomainId();
            DomainLabelName = metadataInstance.GetDomain()?.GetLabel();
            // The main label and description go through the evaluator with their usage, so stored
            // values are turned into display text before being shown.
            MainLabel = _fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetMainLabel(), DataUsageEnum.MainLabel);
            var description = _fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetDescription(), DataUsageEnum.Description);
            // Cut to at most 200 characters with an ellipsis, so long descriptions do not stretch
            // summary views.
            Description = description.SafeCutAndEllipsis(200);
        }
    }
}
