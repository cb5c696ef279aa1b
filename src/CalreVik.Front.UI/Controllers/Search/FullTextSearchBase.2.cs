/*
 * Holds the search logic that derived search controllers share: it sorts and groups full-text
 * results, turns the groups into display blocks, filters the results kept in session and caps how
 * many are shown. Results are read from the session under ResultSessionKey.
 * ApplyFilterOnSearchResult narrows them, PrepareSort orders and groups them, then
 * BuildBlockMetadata builds the per-group blocks and BuildBlockMetadataForAll merges those blocks
 * into one. Derived controllers can override the session keys, labels and result view through the
 * virtual properties, and the marketplace flag follows from the result view.
 */
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.MetadataFilter;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Session;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Front.UI.Models.Result;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Controllers.Search
{
  /// <summary>
  /// Cette classe permet d'avoir la logique SearchController et AdvancedSearchController
  /// </summary>
  public class FullTextSearchBase : SearchControllerBase
  {
    // The search's own names: its controller, result view and tracking context, and the session keys of its results,
    // of its tabs' lists and of its suggestions (the data marketplace's search keeps its own).
    protected virtual string ResultSessionKey { get; } = SessionKeys.FullTextMetadataSearchResult;
    protected virtual string ResultForTabSessionKey { get; } = SessionKeys.FullTextMetadataSearchResultForTab;
    protected virtual string ResultForSuggestionSessionKey { get; } = SessionKeys.FullTextMetadataSearchSuggestionResult;
    protected virtual string ControllerLabel { get; } = "FullTextSearch";
    protected virtual Front.BLL.Enums.ResultViewEnum ResultView { get; } = Front.BLL.Enums.ResultViewEnum.GuidedSearch;
    protected virtual string Context { get; } = "Search";
    /// <summary>
    /// True only when a derived controller sets ResultView to the marketplace search; the default
    /// guided search gives false.
    /// </summary>
    protected bool IsMarketplace => ResultView == Front.BLL.Enums.ResultViewEnum.MarketplaceSearch;

    public FullTextSearchBase(
        IMetadataTypeService metadataTypeService,
        IFieldService fieldService,
        IMetadataInstanceService metadataInstanceService,
        IDomainService domainService,
        IRoleService roleService,
        IMetadataTypePictureService metadataTypePictureService,
        ITagAssignmentService tagAssignmentService,
        ITagService tagService,
        IMetadataCategoryService metadataCategoryService,
        IUrlHelper urlHelper,
        IMetadataFilterService metadataFilterService)
        : base(domainService, roleService, metadataTypeService, metadataCategoryService, tagService, tagAssignmentService, fieldService, metadataInstanceService, metadataTypePictureService, urlHelper, metadataFilterService)
    {
    }

    /// <summary>
    /// Alphabetic grouping keys on the upper-cased first letter of MainLabel, with "#" handed to
    /// SafeGetFirstLetter as fallback; any other grouping keys on the label of the result's
    /// metadata type. GroupBy keeps the order of PrepareSortByGroupEnum inside each group, so
    /// results "Beta", "Apple", "Avocado" give group "A" (Apple, Avocado) then group "B".
    /// </summary>
    protected IOrderedEnumerable<IGrouping<string, FullTextSearchMetadataInstanceResult>> PrepareSort(List<FullTextSearchMetadataInstanceResult> fullTextSearchResult, MetadataGroupingTypesEnum groupEnum)
    {
      //Par défaut on fait un tri par libelle
      List<FullTextSearchMetadataInstanceResult> sortedElements = PrepareSortByGroupEnum(fullTextSearchResult, groupEnum);
      IOrderedEnumerable<IGrouping<string, FullTextSearchMetadataInstanceResult>> groupMetadataInstances = groupEnum == MetadataGroupingTypesEnum.Alphabetic
          ? sortedElements.GroupBy(r => FieldValueStringHelper.SafeGetFirstLetter(r.MainLabel, "#").ToUpper()).OrderBy(ml => ml.Key)
          : sortedElements.GroupBy(r => MetadataTypeService.GetById(r.MetadataTypeId, false, false).GetLabel()).OrderBy(ml => ml.Key);
      return groupMetadataInstances;
    }

    /// <summary>
    /// Alphabetic grouping orders by MainLabel only. Otherwise the code relies on OrderBy being a
    /// stable sort: the second OrderBy sorts by metadata type label and keeps the earlier MainLabel
    /// order among results with the same type label.
    /// </summary>
    private List<FullTextSearchMetadataInstanceResult> PrepareSortByGroupEnum(List<FullTextSearchMetadataInstanceResult> fullTextSearchResult, MetadataGroupingTypesEnum groupEnum)
    {
      if (groupEnum == MetadataGroupingTypesEnum.Alphabetic)
        return fullTextSearchResult.OrderBy(r => r.MainLabel).ToList();

      return fullTextSearchResult.OrderBy(r => r.MainLabel).OrderBy(r => MetadataTypeService.GetById(r.MetadataTypeId, false, false).GetLabel()).ToList();
    }

    /// <summary>
    /// Charge le bloc (vue Element) lorsque la recherche est "générale".
    /// </summary>
    /// <param name="model"></param>
    protected void BuildBlockMetadata(
      ref ElementResultViewModel model,
      IOrderedEnumerable<IGrouping<string, FullTextSearchMetadataInstanceResult>> groupLetterMetadatas,
        IFieldValueEvaluator fieldValueEvaluator)
    {

      // One block per group, headed by the group key; LoadForAdvancedSearch fills MetadataList,
      // and a block whose list stays empty is not added, so its header never shows.
      foreach (var group in groupLetterMetadatas)
      {
        var metadatas = new MetadataBlockFullTextViewModel(
            FieldService,
            ActiveUserRightsProvider,
            MetadataInstanceService,
            MetadataTypePictureService,
            fieldValueEvaluator)
        {
          Header = group.Key
        };

        metadatas.LoadForAdvancedSearch(group.ToList());

        if (metadatas.MetadataList.Any())
        {
          model.MetadataBlocks.Add(metadatas);
        }
      }
    }

    protected void BuildBlockMetadataForAll(
            ref ElementResultViewModel model,
        IFieldValueEvaluator fieldValueEvaluator)
    {
      // Flattens the lists of the blocks already in the model, so this must run after
      // BuildBlockMetadata; with no blocks the combined block gets an empty list.
      List<RelatedMetadataFullTextViewModel> metadataTotal = model.MetadataBlocks.SelectMany(mb => mb.MetadataList.Select(m => m)).ToList();

      var allResultBlock = new MetadataBlockFullTextViewModel(
                   FieldService,
                   ActiveUserRightsProvider,
                   MetadataInstanceService,
                   MetadataTypePictureService,
                   fieldValueEvaluator);
      // Reuses the entries already built for the per-group blocks instead of loading them again.
      allResultBlock.MetadataList = metadataTotal;
      allResultBlock.Header = UITranslationProvider.GetLabel("MetadataSearch", "searchAllResults", null);

      // Inserted at index 0 so the all-results block comes before the per-group blocks.
      model.MetadataBlocks.Insert(0, allResultBlock);
    }

    /// <summary>
    /// Charge le bloc (vue Element) lorsque la recherche cible un item du menu avec des options d'affichage différentes de la recherche générale (bloc global affichage en tableau ou en tuile).
    /// </summary>
    /// <param name="model"></param>
    /// <param name="groupMetadataInstances"></param>
    protected void BuildBlockMetadataForTab(
      ref ElementResultTabItemViewModel model,
      List<FullTextSearchMetadataInstanceResult> groupMetadataInstances,
      bool caseSensitive,
      IFieldValueEvaluator fieldValueEvaluator)
    {
      // Local dictionary that Load receives by reference; it lives only for this call.
      Dictionary<long, Dictionary<long, string>> initialFieldValuesBeforeHighlight = new();

      // With a null list, or when Load yields no entries, model.MetadataBlock keeps whatever value
      // it had.
      if (groupMetadataInstances != null)
      {
        var metadatas = new MetadataBlockFullTextViewModel(
            FieldService,
            ActiveUserRightsProvider,
            MetadataInstanceService,
            MetadataTypePictureService,
            fieldValueEvaluator);

        metadatas.Load(groupMetadataInstances, model.MetadataTypeMainLabelFields, model.IsSearchMoreAction, ref initialFieldValuesBeforeHighlight);

        if (metadatas.MetadataList.Any())
          model.MetadataBlock = metadatas;
      }
    }

    protected List<FullTextSearchMetadataInstanceResult> ApplyFilterOnSearchResult(MetadataFilterParameter metadataFilterParameter, ref ElementResultViewModel model)
    {
      // A search must have stored this list in the session earlier, under the key of the current
      // controller.
      List<FullTextSearchMetadataInstanceResult> fullTextSearchResult = ContextAccessor.GetElementInSession<List<FullTextSearchMetadataInstanceResult>>(ResultSessionKey);
      // The filter receives only each result's metadata, domain and type ids.
      List<MetadataFiltrable> elementToFilter = fullTextSearchResult.Select(ftsr => new MetadataFiltrable
      {
        MetadataId = ftsr.MetadataId,
        DomainId = ftsr.DomainId,
        MetadataTypeId = ftsr.MetadataTypeId
      }).ToList();

      var metadataFilteredIds = ApplyFilterForMetadataFiltrableAndUpdateModel(elementToFilter, metadataFilterParameter, ref model).Select(mf => mf.MetadataId).ToList();
      // Maps the filtered ids back to the full results in session order; every result whose
      // MetadataId survives is kept, duplicates included.
      return fullTextSearchResult.Where(ftsr => metadataFilteredIds.Contains(ftsr.MetadataId)).ToList();
    }

    /// <summary>
    /// Keeps, within the threshold, whole types of results in family, category and type display
    /// order, and writes them and their count into the model.
    /// </summary>
    protected void DefineResultsToDisplayForThreshold(ElementResultViewModel model, List<FullTextSearchMetadataInstanceResult> allResults, int threshold)
    {
      List<FullTextSearchMetadataInstanceResult> resultsToDisplay = new();

      // Takes the categories of the result types, orders them by display order, groups them by
      // family and keeps the family with the lowest display order; categories keep their order
      // inside it. With no results there is no family and nothing is displayed.
      var firstMetadataFamily = MetadataTypeService.GetByIds(allResults.Select(x => x.MetadataTypeId).ToList()).Select(mt => mt.MetadataCategory).Distinct().OrderBy(mc => mc.DisplayOrder).GroupBy(mc => mc.MetadataFamily).OrderBy(mf => mf.Key.DisplayOrder).FirstOrDefault();

      if (firstMetadataFamily != null)
      {
        // Only categories of this first family are visited, so results of other families are never
        // displayed here.
        foreach (MetadataCategory metadataCategory in firstMetadataFamily.ToList())
        {
          List<MetadataType> metadataTypesOrderedByPosition = MetadataTypeService.GetByMetadataCategory(metadataCategory.Id.Value).OrderBy(mt => mt.DisplayOrder).ToList();
          DefineResultsToDisplayForMetadataTypes(metadataTypesOrderedByPosition, allResults, resultsToDisplay, threshold);
        }
      }
      model.TotalResultDisplayedCount = resultsToDisplay.Count;
      model.MetadataInstances = resultsToDisplay;
      model.MetadataTypeIds = resultsToDisplay.Select(m => m.MetadataTypeId).ToList();
      // The alert flag is set on every call, even when every result fits.
      model.DisplayThresholdAlert = true;
    }

    private void DefineResultsToDisplayForMetadataTypes(List<MetadataType> metadataTypes, List<FullTextSearchMetadataInstanceResult> allResults, List<FullTextSearchMetadataInstanceResult> resultsToDisplay, int thresholdResult)
    {
      foreach (var metadataType in metadataTypes)
      {
        var metadataInstances = allResults.Where(r => r.MetadataTypeId == metadataType.Id.Value).ToList();

        // Each type's results are added whole or not at all. With threshold 100 and 60 kept, a
        // type with 50 results (110) is skipped, while a later type with 30 (90) still fits; the
        // comparison is inclusive, so exactly 100 is allowed.
        if (thresholdResult >= resultsToDisplay.Count + metadataInstances.Count)
        {
          resultsToDisplay.AddRange(metadataInstances.ToList());
        }
      }
    }

    /// <summary>
    /// The rights the search runs with: those of the roles the user has selected. Each entry's RoleId must be set, or
    /// GetValueOrThrow throws.
    /// </summary>
    protected virtual List<DomainRoleMetadataRights> GetRightsForUser(INavigationRightsCache rights)
    {
      // Selected role ids are copied once into a list before the rights are filtered.
      var selectedRoleIds = NavigationContextManager.SelectedRoleIds.ToList();
      return rights.AllUserDomainRoleMetadataRights.Where(drmr => selectedRoleIds.Contains(drmr.RoleId.GetValueOrThrow())).ToList();
    }

    protected string GenerateSearchKey()
    {
      // Local server time as two-digit year, month, day, then hours, minutes, seconds and
      // ten-thousandths of a second.
      var date = DateTime.Now.ToString("yyMMdd.HHmmss.ffff");
      string searchKey = StringGenerationTools.GenerateRandomString(10) + "." + date;
      // Stored under FullTextSearchKey, replacing any key from an earlier search in the same
      // session, then returned to the caller.
      ContextAccessor.SetElementInSession(SessionKeys.FullTextSearchKey, searchKey);
      return searchKey;
    }
  }
}
