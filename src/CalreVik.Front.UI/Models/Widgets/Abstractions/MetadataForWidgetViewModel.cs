using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;

namespace CalreVik.Front.UI.Models.Widgets.Abstractions
{
	/// <summary>
	/// Base class for widget rows. Subclasses call InnerLoad before setting their own fields.
	/// </summary>
	public abstract class MetadataForWidgetViewModel
	{
		public MetadataInstance? MetadataInstance { get; set; }
		public string MainLabel { get; set; }

		public long? DomainId { get; set; }

		public string? RedirectUrl { get; set; }

		protected void InnerLoad(MetadataInstance metadataInstance, IFieldValueEvaluator fieldValueEvaluator)
		{
			MetadataInstance = metadataInstance;
			DomainId = metadataInstance.GetDomainId();
			// The main label goes through the field evaluator with ForEditor usage, rather than
			// being shown as stored.
			MainLabel = fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetMainLabel(), DataUsageEnum.ForEditor);

		}
	}
}
