using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Services.Common.SearchResults
{
	/// <summary>
	/// Represents a specialized DTO for filterable metadata search results.
	/// </summary>
	public class FilterableMetadataResult
	{
		/// <summary>
		/// Gets or sets the MetadataId.
		/// </summary>
		public long MetadataId { get; set; }

		/// <summary>
		/// Gets or sets the DomainId.
		/// </summary>
		public long? DomainId { get; set; }

		/// <summary>
		/// Gets or sets the MainLabel.
		/// </summary>
		public string MainLabel { get; set; }

		/// <summary>
		/// Gets or sets the MetadataTypeId.
		/// </summary>
		public long MetadataTypeId { get; set; }

		/// <summary>
		/// Gets or sets the MetadataCategoryId.
		/// </summary>
		public long MetadataCategoryId { get; set; }

		/// <summary>
		/// Gets or sets the CreateDateInTool.
		/// </summary>
		public DateTime? CreateDateInTool { get; set; }

		/// <summary>
		/// Gets or sets the LastUpdateDateInTool.
		/// </summary>
		public DateTime? LastUpdateDateInTool { get; set; }

		/// <summary>
		/// Gets or sets the NumberOfViews.
		/// </summary>
		public int NumberOfViews { get; set; }

		/// <summary>
		/// Gets or sets the TechnologyId.
		/// </summary>
		public long TechnologyId { get; set; }

		/// <summary>
		/// Gets or sets the RankingId.
		/// </summary>
		public long RankingId { get; set; }

		/// <summary>
		/// Gets or sets the RankingOrder.
		/// </summary>
		public int? RankingOrder { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsSuggestionResult.
		/// </summary>
		public bool IsSuggestionResult { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this is a listing result.
		/// </summary>
		public bool IsListingResult { get; set; }

		/// <summary>
		/// Gets or sets the FieldsResult.
		/// </summary>
		public List<FullTextSearchMetadataInstanceFieldResult> FieldsResult { get; set; }

		/// <summary>
		/// Tooltip is the type label, or an empty string when it is null, followed by the state
		/// label in parentheses when the loaded instance has a state.
		/// </summary>
		public string MetadataTypeTooltip
		{
			get
			{
				var value = MetadataTypeLabel ?? "";
				if (MetadataInstance?.State != null)
				{
					value += $" ({MetadataInstance.State.GetLabel()})";
				}

				return value;
			}
		}

		/// <summary>
		/// Gets or sets the Description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the MetadataTypePicture.
		/// </summary>
		public string MetadataTypePicture { get; set; }

		/// <summary>
		/// Gets or sets the MetadataTypeLabel.
		/// </summary>
		public string MetadataTypeLabel { get; set; }

		/// <summary>
		/// Gets or sets the ToolUrl.
		/// </summary>
		public string ToolUrl { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsExactMatch.
		/// </summary>
		public bool IsExactMatch { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsFirstExactMatch.
		/// </summary>
		public bool IsFirstExactMatch { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsAiSearchResult.
		/// </summary>
		public bool IsAiSearchResult { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsFirstNotExactMatch.
		/// </summary>
		public bool IsFirstNotExactMatch { get; set; }

		/// <summary>
		/// Gets or sets the related MetadataInstance.
		/// </summary>
		public MetadataInstance MetadataInstance { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsReferenceData.
		/// </summary>
		public bool IsReferenceData { get; set; }

		/// <summary>
		/// Gets or sets the RankingIcon.
		/// </summary>
		public string RankingIcon { get; set; }

		/// <summary>
		/// Gets a value indicating whether IsRanked.
		/// </summary>
		public bool IsRanked => !string.IsNullOrEmpty(RankingIcon);

		/// <summary>
		/// Gets or sets the ToolTechnologyIcon.
		/// </summary>
		public string ToolTechnologyIcon { get; set; }

		/// <summary>
		/// Gets or sets the ToolTechnologyLabel.
		/// </summary>
		public string ToolTechnologyLabel { get; set; }

		/// <summary>
		/// Gets a value indicating whether HasToolTechnology.
		/// </summary>
		public bool HasToolTechnology => !string.IsNullOrEmpty(ToolTechnologyIcon);

		/// <summary>
		/// Gets or sets a value indicating whether IsPersonalData.
		/// </summary>
		public bool IsPersonalData { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether IsKpiData.
		/// </summary>
		public bool IsKpiData { get; set; }

		/// <summary>
		/// Gets or sets the NumberOfPicture.
		/// </summary>
		public int NumberOfPicture { get; set; }

		/// <summary>
		/// Gets or sets the ColSizeForMetadataLabel.
		/// </summary>
		public int ColSizeForMetadataLabel { get; set; }

		/// <summary>
		/// Gets or sets the ColSizeForPictures.
		/// </summary>
		public int ColSizeForPictures { get; set; }

		/// <summary>
		/// Gets or sets the Score.
		/// </summary>
		public double? Score { get; set; } = 0;

		/// <summary>
		/// Starts with an empty field list, so LoadFields and callers checking FieldsResult.Any()
		/// never meet null.
		/// </summary>
		public FilterableMetadataResult()
		{
			FieldsResult = new List<FullTextSearchMetadataInstanceFieldResult>();
		}

		/// <summary>
		/// Load the FilterableMetadataResult with the loaded MetadataInstance and the full text search result informations.
		/// </summary>
		public void Load(MetadataInstance metadataInstance, FilterableMetadataResult metadataFullText, bool loadTechnologyPicture)
		{
			// Generic properties come from the loaded instance, while the match flags below are
			// copied from the full-text result, which may be a different object.
			LoadGenericProperties(metadataInstance, loadTechnologyPicture);

			// A result is an exact match exactly when it did not come from the suggestion search.
			IsExactMatch = !metadataFullText.IsSuggestionResult;
			IsListingResult = metadataFullText.IsListingResult;
			IsAiSearchResult = metadataFullText.IsAiSearchResult;
		}

		/// <summary>
		/// Throws ArgumentException if an instance with another Id is already attached. The
		/// instance is attached only when none is set yet, so repeated calls with the same instance
		/// keep the first one.
		/// </summary>
		private void LoadGenericProperties(MetadataInstance metadataInstance, bool loadTechnologyPicture)
		{
			if (MetadataInstance != null && MetadataInstance.Id != metadataInstance.Id)
			{
				throw new ArgumentException("MetadataInstance mismatch in LoadGenericProperties");
			}

			if (MetadataInstance == null)
			{
				LoadBasicProperties(metadataInstance);
			}

			// Description and tool URL are refreshed on every call, even when the instance was
			// already attached.
			Description = metadataInstance.GetDescription();
			ToolUrl = metadataInstance.FieldValues.GetUrlToolFieldValue();

			LoadPicturesForFieldValues(metadataInstance, loadTechnologyPicture);
		}

		/// <summary>
		/// Sets the instance and its main label without loading pictures or layout sizes.
		/// </summary>
		public void LoadBasicProperties(MetadataInstance metadataInstance)
		{
			this.MetadataInstance = metadataInstance;
			this.MainLabel = metadataInstance.GetMainLabel();
		}

		/// <summary>
		/// Counts the badge pictures shown next to the label: KPI, personal data, reference data
		/// (only if the type allows it) and ranking (only if the type enables ranking). The
		/// technology icon is loaded but not counted.
		/// </summary>
		private void LoadPicturesForFieldValues(MetadataInstance metadataInstance, bool loadTechnologyPicture)
		{
			if (metadataInstance != null)
			{
				IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
				// NumberOfPicture is incremented, not reset, so calling this twice on the same
				// object counts the badges twice.
				NumberOfPicture += IsKpiData ? 1 : 0;

				IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
				NumberOfPicture += IsPersonalData ? 1 : 0;
				if (metadataInstance.MetadataType.IsReferenceData)
				{
					IsReferenceData = metadataInstance.FieldValues.GetReferenceDataFieldValue();
					NumberOfPicture += IsReferenceData ? 1 : 0;
				}

				if (metadataInstance.MetadataType.EnableRanking)
				{
					RankingIcon = metadataInstance.FieldValues.GetRankingIcon();
					NumberOfPicture += !string.IsNullOrEmpty(RankingIcon) ? 1 : 0;
				}

				if (loadTechnologyPicture)
				{
					ToolTechnologyLabel = metadataInstance.FieldValues.GetToolTechnologyLabel();
					ToolTechnologyIcon = metadataInstance.FieldValues.GetToolTechnologyIcon(out bool isSvg);
				}
			}
			// Column widths fill a 12-column grid, with one spare column once any picture is
			// shown. For example, 2 pictures give 3 columns for pictures and 9 for the label, and
			// no pictures give 0 and 12.
			ColSizeForPictures = NumberOfPicture > 0 ? NumberOfPicture + 1 : 0;
			ColSizeForMetadataLabel = 12 - ColSizeForPictures;
		}

		/// <summary>
		/// Adds one field match from a search row. Rows whose text fails the case-sensitive regex
		/// are skipped when the check is on. targetLanguageId is not read here.
		/// </summary>
		public void LoadFields(DataRow row, DataColumnCollection columns, Regex regCheckCaseSensitive, bool checkCaseSensitive, long targetLanguageId)
		{
			string fullTextComputedValue = row.ItemArray[columns["FullTextComputedValue"].Ordinal].ToString();
			// Direct casts assume the id columns hold non-null Int64 values; any other type throws
			// InvalidCastException.
			long fieldValueId = (long)row.ItemArray[columns["FieldValueId"].Ordinal];
			// An unparsable or null language id leaves languageId at 0.
			long.TryParse(row.ItemArray[columns["languageId"].Ordinal].ToString(), out long languageId);

			if (checkCaseSensitive && !regCheckCaseSensitive.IsMatch(fullTextComputedValue))
			{
				return;
			}

			var newFieldResult = new FullTextSearchMetadataInstanceFieldResult
			{
				FieldValueId = fieldValueId,
				FieldId = (long)row.ItemArray[columns["FieldId"].Ordinal],
				FieldCategoryId = (long)row.ItemArray[columns["FieldCategoryId"].Ordinal],
				FieldInternalName = row.ItemArray[columns["InternalName"].Ordinal].ToString(),
				FullTextComputedValue = fullTextComputedValue,
				LanguageId = languageId
			};

			// Duplicate rows for the same field value are ignored, so each field value appears at
			// most once.
			if (!FieldsResult.Any(f => f.FieldValueId == newFieldResult.FieldValueId))
			{
				FieldsResult.Add(newFieldResult);
			}
		}

	}
}
