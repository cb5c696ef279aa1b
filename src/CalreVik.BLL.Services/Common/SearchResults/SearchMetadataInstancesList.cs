/*
 * Turns DataRow search output into FilterableMetadataResult entries, either one per row or, for
 * full-text rows, one per metadata id with its matching field values attached. Row values are read
 * by column name through CastRowValue, and marketplace-only columns are read only when
 * forDataMarketplace is set. ToFullTextSearchMetadataInstancesList reshapes the collected results
 * into the full-text list type, adding the distinct domain ids and the metadata types found
 * through the type service.
 */
using CalreVik.BLL.Core.Collections.FullText;
using CalreVik.BLL.Core.Collections.MetadataInstances;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Framework.Search;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Services.Common.SearchResults
{
	/// <summary>
	/// Specialized DTO for search results
	/// </summary>
	[Serializable]
	public class SearchMetadataInstancesList
	{
		/// <summary>
		/// Gets or sets the SearchKey.
		/// </summary>
		public string SearchKey { get; set; }

		/// <summary>
		/// Gets or sets the Results.
		/// </summary>
		public List<FilterableMetadataResult> Results { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether ContentTooSmall.
		/// </summary>
		public bool ContentTooSmall { get; set; }

		/// <summary>
		/// Gets or sets the SearchContentParameters.
		/// </summary>
		public string SearchContentParameters { get; set; }

		/// <summary>
		/// Gets or sets the SearchType.
		/// </summary>
		public SearchTypeEnum SearchType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether SearchOnError.
		/// </summary>
		public bool SearchOnError { get; set; }

		public SearchMetadataInstancesList()
		{
			// Results starts empty and both LoadResults overloads append to it, so repeated calls
			// accumulate entries.
			Results = new List<FilterableMetadataResult>();
		}

		/// <summary>
		/// Adds one result per row, in row order, with no state or text filtering.
		/// </summary>
		public void LoadResults(MetadataInstancesList metadataInstances, bool forDataMarketplace)
		{	
			foreach (DataRow row in metadataInstances.Results)
			{
				var filterableMetadataResult = CreateFilterableMetadataResult(row, forDataMarketplace);

				Results.Add(filterableMetadataResult);
			}
		}
		/// <summary>
		/// Every result starts with a Score of 100. The base columns are always read, so a row
		/// lacking any of them throws here.
		/// </summary>
		private static FilterableMetadataResult CreateFilterableMetadataResult(DataRow row, bool forDataMarketplace)
		{
			var filterableMetadataResult = new FilterableMetadataResult
			{
				MetadataId = CastRowValue<long>(row, "MetadataId"),
				MetadataTypeId = CastRowValue<long>(row, "MetadataTypeId"),
				MetadataCategoryId = CastRowValue<long>(row, "MetadataCategoryId"),
				DomainId = CastRowValue<long?>(row, "DomainId"),
				MainLabel = CastRowValue<string>(row, "MetadataMainLabel"),
				Score = 100
			};

			// Ranking, technology, date and view-count columns are read only for marketplace
			// searches; otherwise those properties keep their defaults of zero or null.
			if (forDataMarketplace)
			{
				filterableMetadataResult.RankingId = CastRowValue<long>(row, "RankingId");
				filterableMetadataResult.RankingOrder = CastRowValue<int?>(row, "RankingOrder");
				filterableMetadataResult.TechnologyId = CastRowValue<long>(row, "TechnologyId");
				filterableMetadataResult.CreateDateInTool = CastRowValue<DateTime?>(row, "CreateDateInTool");
				filterableMetadataResult.LastUpdateDateInTool = CastRowValue<DateTime?>(row, "UpdateDateInTool");
				filterableMetadataResult.NumberOfViews = CastRowValue<int>(row, "NumberOfViews");
			}

			return filterableMetadataResult;
		}

		/// <summary>
		/// DataRow.Field&lt;T&gt; turns DBNull into null for nullable and reference types but
		/// throws for a non-nullable value type such as long, so those columns must never be null.
		/// The ! only suppresses the nullable warning.
		/// </summary>
		static T CastRowValue<T>(DataRow row, string columnName) => row.Field<T>(columnName)!;

		/// <summary>
		/// Each converted result keeps id, label, type, domain, suggestion flag and fields, with a
		/// null FieldsResult replaced by an empty list. Types the service returns as null are
		/// dropped, so MetadataTypes can be shorter than the distinct type ids.
		/// </summary>
		public FullTextSearchMetadataInstancesList ToFullTextSearchMetadataInstancesList(IMetadataTypeService metadataTypeService)
		{
			// Full-text callers read the results with the domains and types they contain.
			return new FullTextSearchMetadataInstancesList(metadataTypeService)
			{
				SearchKey = SearchKey,
				SearchContentParameters = SearchContentParameters,
				ContentTooSmall = ContentTooSmall,
				Results = Results.Select(r => new FullTextSearchMetadataInstanceResult
				{
					MetadataId = r.MetadataId, MainLabel = r.MainLabel, MetadataTypeId = r.MetadataTypeId, DomainId = r.DomainId,
					IsSuggestionResult = r.IsSuggestionResult, FieldsResult = r.FieldsResult ?? new List<FullTextSearchMetadataInstanceFieldResult>()
				}).ToList(),
				DomainIds = Results.Where(r => r.DomainId.HasValue).Select(r => r.DomainId.Value).Distinct().ToList(),
				MetadataTypes = Results.Select(r => r.MetadataTypeId).Distinct().Select(id => metadataTypeService.GetById(id, true)).Where(mt => mt != null).ToList()
			};
		}

		/// <summary>
		/// Groups rows by their MetadataId cell, so each metadata instance yields at most one
		/// result however many field values matched. Example: three rows for id 7 and one for id 9
		/// give two groups, each built from its first row.
		/// </summary>
		public void LoadResults(DataRow[] rows, DataColumnCollection columns, Regex regCheckCaseSensitive, bool checkCaseSensitive, long targetLanguageId, List<long> allowedStateIds, bool forDataMarketplace)
		{
			foreach (var groupByMetadataId in rows.GroupBy(r => r.ItemArray[columns["MetadataId"].Ordinal]))
			{
				// State comes from the group's first row only. A null StateId always passes;
				// otherwise it must appear in allowedStateIds, which must be non-null whenever a
				// row carries a state.
				var stateId = CastRowValue<long?>(groupByMetadataId.First(), "StateId");
				if (!stateId.HasValue || allowedStateIds.Contains(stateId.Value))
				{
					var searchMetadataInstancesFieldResult = CreateFilterableMetadataResult(groupByMetadataId.First(), forDataMarketplace);
					var lines = groupByMetadataId.ToList();

					foreach (var metadataInstanceRow in lines)
					{
						// LoadFields drops rows whose text fails the case-sensitive check and
						// ignores repeated FieldValueIds, so a result can hold fewer fields than
						// its group has rows.
						searchMetadataInstancesFieldResult.LoadFields(metadataInstanceRow, columns, regCheckCaseSensitive, checkCaseSensitive, targetLanguageId);
					}

					// A group whose rows were all rejected ends with no fields and is left out of
					// Results.
					if (searchMetadataInstancesFieldResult.FieldsResult.Any())
					{
						Results.Add(searchMetadataInstancesFieldResult);
					}
				}
			}
		}
	}
}
