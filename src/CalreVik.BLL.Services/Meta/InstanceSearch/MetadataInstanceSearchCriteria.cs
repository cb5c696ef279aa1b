/*
 * Builds an in-memory predicate that decides which MetadataInstance objects match a search. The
 * constructors set the type or family id and the right filter, and each resolves a field value
 * evaluator from the global container. WherePredicate starts from an always-true predicate and
 * ANDs one condition for each criterion that is set. Text search has three modes: main label only,
 * a chosen set of field ids, or every active clear-string and predefined-list field. Most
 * conditions read the properties only when the predicate runs, so changing the object after
 * building the predicate changes what it matches.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.InstanceSearch
{
    /// <summary>
    /// Критерий для поиска экземпляров метаданных.
    /// </summary>
    public class MetadataInstanceSearchCriteria : IWherePredicate<MetadataInstance>
    {
        /// <summary>
        /// Resolved in each constructor and used to turn a predefined-list field's stored value
        /// into its choice labels for text matching.
        /// </summary>
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Идентификатор типа метаданных, для которых ищем экземпляры.
        /// Если не указать, поиск выполняется сразу по всем типам метаданных.
        /// </summary>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Идентификатор семейства метаданных, для которых ищем экземпляры.
        /// </summary>
        public long? MetadataFamilyId { get; set; }

        /// <summary>
        /// Критерий доступа для чтения.
        /// Если значение <c>null</c>, то доступ для чтения не ограничивается.
        /// </summary>
        public MetadataRightFilter RightFilter { get; set; }

        /// <summary>
        /// Если задано, то будут возвращаться только экземпляры с указанным именем.
        /// </summary>
        public string MetadataName { get; set; }

        /// <summary>
        /// Фраза для фильтрации.
        /// </summary>
        public string StringContent { get; set; }

        /// <summary>
        /// Определяет, фильтровать по Основной метке типа метаданных.
        /// Если <c>false</c>, будет выполняться фильтрация по всем полям типа.
        /// </summary>
        public bool StringSearchOnMainLabelOnly { get; set; }

        /// <summary>
        /// Определяет, сортировать ли результаты по Основной метке типа метаданных.
        /// </summary>
        public bool EnableMainLabelSorting { get; set; }

        /// <summary>
        /// Значение ключа составного идентификатора.
        /// </summary>
        public string CompositeKey { get; set; }

        /// <summary>
        /// When set, keeps only instances whose type has this category id.
        /// </summary>
        public MetadataCategory MetadataCategory { get; set; }

        /// <summary>
        /// When set, keeps only instances whose type's category belongs to this family id.
        /// </summary>
        public MetadataFamily MetadataFamily { get; set; }

        /// <summary>
        /// Ids of the fields that StringContent is searched in, used only when
        /// StringSearchOnMainLabelOnly is false; null or empty means all clear-string and
        /// predefined-list fields are searched.
        /// </summary>
        public List<long> Fields { get; set; }

        #region Constructors

        /// <summary>
        /// With no type given, MetadataTypeId stays null and instances of every type can match.
        /// </summary>
        public MetadataInstanceSearchCriteria(MetadataType metadataType = null, MetadataRightFilter metadataRightFilter = null)
        {
            MetadataTypeId = metadataType?.Id;
            RightFilter = metadataRightFilter;
            _fieldValueEvaluator = DependencyLocator.Container.Resolve<IFieldValueEvaluator>();
        }

        public MetadataInstanceSearchCriteria(bool forDashboard, MetadataFamily metadataFamily = null, MetadataRightFilter metadataRightFilter = null)
        {
            MetadataFamilyId = metadataFamily?.Id;
            RightFilter = metadataRightFilter;
            _fieldValueEvaluator = DependencyLocator.Container.Resolve<IFieldValueEvaluator>();
        }

        #endregion

        /// <summary>
        /// Сформировать предикат фильтрации для поиска метаданных.
        /// </summary>
        /// <returns>Предикат фильтрации.</returns>
        public Func<MetadataInstance, bool> WherePredicate()
        {
            // OrdinalIgnoreCase with IndexOf gives a case-insensitive substring test: for example,
            // "ab" is found in "XABY" at index 1, and any index of 0 or more counts as a match.
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            // Starting from true means an object with no criteria set matches every instance.
            var result = PredicateBuilderFunc.New<MetadataInstance>(true);

            #region Filtering

            if (MetadataTypeId.HasValue)
            {
                result = result.And(m => m.MetadataTypeId == MetadataTypeId.Value);
            }

            if (CompositeKey != null)
            {
                result = result.And(m => m.CompositeKey == CompositeKey);
            }

            if (MetadataCategory is not null)
            {
                result = result.And(m => m.MetadataType.MetadataCategoryId == MetadataCategory.Id);
            }

            if (MetadataFamily is not null)
            {
                result = result.And(m => m.MetadataType.MetadataCategory.MetadataFamilyId == MetadataFamily.Id);
            }

            if (RightFilter != null)
            {
                // The right filter's predicate is built once here and reused for every instance.
                var rightFilter = RightFilter.WherePredicate();
                result = result.And(m => rightFilter(m));
            }

            if (StringContent != null)
            {
                if (StringSearchOnMainLabelOnly)
                {
                    // An instance whose main label is null fails the string pattern and is
                    // excluded.
                    result = result.And(m => m.GetMainLabel(null) is string label && compare.IndexOf(label, StringContent, CompareOptions.OrdinalIgnoreCase) >= 0);
                }
                else if (Fields is not null && Fields.Any())
                {
                    result = result.And(m =>
                    {
                        // Only active field values whose field id appears in Fields are
                        // considered.
                        var possibleFieldValues = m.FieldValues.GetList(Core.Collections.Fields.FieldValuesFilterEnum.OnlyActive)
                            .Where(fv => Fields.Contains((long)fv.FieldId)).ToList();

                        var result = new List<FieldValue>();
                        foreach (var f in possibleFieldValues)
                        {
                            Boolean contains = false;
                            // A null value, or a field that is neither a predefined list nor a
                            // clear string, leaves contains false, so that field never matches.
                            if (f.Value is not null)
                                 if (f.Field.DataType.IsPredefinedList())
                                 {
                                     var candidates = _fieldValueEvaluator.GetListChoiceLabelsForServerValue(f.Field, f.Value);
                                     // Labels are joined with spaces, so with the labels "Red" and
                                     // "Blue" the searched text is "Red Blue", and a phrase such
                                     // as "d B" matches across the two labels.
                                     var values = String.Join(" ", candidates);
                                     contains = compare.IndexOf(values, StringContent, CompareOptions.OrdinalIgnoreCase) >= 0;
                                 }   
                                 else if (f.Field.DataType.IsClearString())
                                 {
                                     // The tag transformation manager is resolved again for each
                                     // clear-string value on every evaluation.
                                     var ttm = DependencyLocator.Container.Resolve<ITagTransformationManager>();
                                     contains = compare.IndexOf(ttm.ToClientValue(f.Value, DataUsageEnum.ForEditor), StringContent, CompareOptions.OrdinalIgnoreCase) >= 0;                                  
                                 }
                            
                            if (contains) result.Add(f);   
                        }

                        // The instance matches if at least one chosen field contains the phrase.
                        return result.Any();
                    });
                }
                else
                {
                    // In this branch the manager is resolved once, when the predicate is built.
                    ITagTransformationManager ttm = DependencyLocator.Container.Resolve<ITagTransformationManager>();
                    // Null, empty and whitespace-only values are skipped, and list labels are
                    // joined with ", ", so a phrase spanning two labels has to include the comma.
                    result =
                        result.And(m =>
                            m.FieldValues.GetList(Core.Collections.Fields.FieldValuesFilterEnum.OnlyActive)
                                .Where(fv => fv.Field.DataType.IsClearString() || fv.Field.DataType.IsPredefinedList()).ToList().Any(fv => 
                                    !string.IsNullOrEmpty(fv.Value) && !string.IsNullOrWhiteSpace(fv.Value) && compare.IndexOf(fv.Field.DataType.IsPredefinedList() ? 
                                        _fieldValueEvaluator.GetListChoiceLabelsForServerValue(fv.Field, fv.Value).Aggregate((i,j) => i + ", " + j) : 
                                        ttm.ToClientValue(fv.Value, DataUsageEnum.ForEditor), StringContent, CompareOptions.OrdinalIgnoreCase) >= 0));
                }
            }

            if (MetadataName != null)
            {
                // Exact, case-sensitive comparison with the main label, applied in addition to any
                // StringContent test.
                result = result.And(m => m.GetMainLabel(null) == MetadataName);
            }

            #endregion Filtering

            return result;
        }
    }
}
