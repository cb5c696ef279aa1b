/*
 * Answers queries for association definitions by metadata type, link type, link termination,
 * data-quality flag, visibility and portal use. Most public methods build an
 * AssociationDefinitionCriteria, add element criteria for the metadata types involved, and pass it
 * to FindAssociationDefinitions. That method loads every definition from the definition service
 * and runs the criteria's predicate through the PredicateRunner. A few methods instead filter
 * GetAll results directly with LINQ, or go through the element definition service. The five named
 * link terminations are resolved once in the constructor and shared by the pair lookups, the
 * favorites query and the hierarchy query.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Utilities.Predicates;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using NLog;

namespace CalreVik.BLL.Services.Associations.DefinitionSearch
{
    public class AssociationDefinitionSearchService : IAssociationDefinitionSearchService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IAssociationLinkTerminationService _associationLinkTerminationService;
        private readonly IMetadataFamilyService _metadataFamilyService;
        private readonly IAssociationLinkTypeService _associationLinkTypeService;
        private readonly IAssociationElementDefinitionService _associationElementDefinitionService;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly PredicateRunner _predicateRunner;

        /// <summary>
        /// Resolved once by name in the constructor, so every later call reuses the same
        /// termination objects without asking the termination service again.
        /// </summary>
        private readonly AssociationLinkTermination _linkTerminationChild;
        private readonly AssociationLinkTermination _linkTerminationParent;
        private readonly AssociationLinkTermination _linkTerminationSource;
        private readonly AssociationLinkTermination _linkTerminationTarget;
        private readonly AssociationLinkTermination _linkTerminationNeutral;

        public AssociationDefinitionSearchService(IAssociationDefinitionService associationDefinitionService,
            IAssociationLinkTerminationService associationLinkTerminationService,
            IMetadataFamilyService metadataFamilyService,
            IAssociationLinkTypeService associationLinkTypeService,
            IAssociationElementDefinitionService associationElementDefinitionService,
            IMetadataTypeService metadataTypeService,
            PredicateRunner predicateRunner)
        {
            _associationDefinitionService = associationDefinitionService;
            _associationLinkTerminationService = associationLinkTerminationService;
            _metadataFamilyService = metadataFamilyService;
            _associationLinkTypeService = associationLinkTypeService;
            _associationElementDefinitionService = associationElementDefinitionService;
            _metadataTypeService = metadataTypeService;
            _predicateRunner = predicateRunner;

            // These lookups run at construction, so the termination service must be usable by the
            // time this service is created; a failing lookup fails construction.
            _linkTerminationChild = _associationLinkTerminationService.GetByName("Child");
            _linkTerminationParent = _associationLinkTerminationService.GetByName("Parent");
            _linkTerminationSource = _associationLinkTerminationService.GetByName("Source");
            _linkTerminationTarget = _associationLinkTerminationService.GetByName("Target");
            _linkTerminationNeutral = _associationLinkTerminationService.GetByName("Neutral");
        }
        public IEnumerable<AssociationDefinition> GetAllAssociationDefinitions()
        {
            // No property is set on the criteria, so the result depends only on the criteria's
            // default settings.
            var criteria = new AssociationDefinitionCriteria();

            return FindAssociationDefinitions(criteria);
        }
        /// <summary>
        /// Matches definitions that have an element for the given metadata type; the three flags go
        /// straight into the criteria.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitionsRelatedTo(MetadataType metadataType,
            bool excludeDeleted = true,
            bool excludeDataQuality = false,
            bool excludeInvisible = false)
        {
            var criteria = new AssociationDefinitionCriteria();
            criteria.ExcludeDeletedDefinitions = excludeDeleted;
            criteria.ExcludeDataQuality = excludeDataQuality;
            criteria.ExcludeInvisible = excludeInvisible;
            var elementCriteria = new AssociationDefinitionElementCriteria(metadataType);
            criteria.AddElement(elementCriteria);
            var res = FindAssociationDefinitions(criteria);

            // Besides the ExcludeInvisible flag on the criteria, this drops any definition with an
            // element whose metadata type is not visible. The filter is lazy and runs when the
            // caller enumerates the result.
            if (excludeInvisible)
            {
                res = res.Where(r => r.ElementDefinitions.All(e => e.MetadataType.IsVisible));
            }

            return res;

        }

        /// <summary>
        /// Keeps only definitions whose every element uses the given type. For example, with type
        /// A, a definition with elements A and A is kept, while one with A and B is dropped.
        /// Deleted, data-quality and invisible definitions are excluded first.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetAutoAssociationsForMetadataType(MetadataType metadataType)
        {
            return FindAssociationDefinitionsRelatedTo(metadataType, true, true, true)
                .Where(ad => ad.ElementDefinitions.All(ed => ed.MetadataTypeId == metadataType.Id));
        }

        /// <summary>
        /// Data-quality definitions are not excluded here, unlike most other finders in this class.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitionsByMetadataTypeAndLinkType(MetadataType metadataType, IEnumerable<AssociationLinkType> linkTypes)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                LinkTypes = linkTypes,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true
            };
            criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType));
            return FindAssociationDefinitions(criteria);
        }

        /// <summary>
        /// Every finder that builds criteria ends here. The full set of definitions is materialised
        /// with ToList on each call, and the criteria's predicate is applied through SafeExecute.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitions(AssociationDefinitionCriteria criteria)
        {
            return _predicateRunner.SafeExecute((criteria).WherePredicate(), _associationDefinitionService.GetAll().ToList());
        }

        /// <summary>
        /// Deleted, invisible and data-quality definitions are excluded. The single element
        /// criterion carries the metadata type together with the "Child" and "Target" terminations,
        /// which are looked up by name on each call rather than taken from the fields.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetParentOrSourceAssociationDefinitions(MetadataType metadataType)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                ExcludeDataQuality = true,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true
            };

            var parentLinkTermination = _associationLinkTerminationService.GetByName("Child");
            var targetLinkTermination = _associationLinkTerminationService.GetByName("Target");
            var linkTerminations = new List<AssociationLinkTermination>() { parentLinkTermination, targetLinkTermination };

            criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, null, linkTerminations, null));

            return FindAssociationDefinitions(criteria);

        }

        /// <summary>
        /// Does not use criteria and does not exclude deleted definitions. A definition is kept
        /// when it has at least one element and every element's type id is in the given set. For
        /// example, with types {A, B}, an A–B definition is kept, an A–C definition is dropped, and
        /// a definition without elements is dropped.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitionsBetweenMetadataTypes(IEnumerable<MetadataType> metadataTypes)
        {
            // The ids go into a set so the membership check per element is a lookup rather than a
            // scan of the input.
            var metadataTypesIds = new SortedSet<long?>(metadataTypes.Select(mt => mt.Id));
            // Results are ordered by link type label, then by the label of the first element's
            // metadata type.
            return _associationDefinitionService.GetAll().Where(ad => ad.ElementDefinitions.Any()
                                                                           && ad.ElementDefinitions.All(aed => metadataTypesIds.Contains(aed.MetadataTypeId))
                                                                     ).OrderBy(ad => ad.AssociationLinkType.GetLabel()).ThenBy(ad => ad.ElementDefinitions.FirstOrDefault()?.MetadataType.GetLabel());
        }

        /// <summary>
        /// Same filter and ordering as FindAssociationDefinitionsBetweenMetadataTypes, but
        /// definitions flagged IsSelfAssociation are also dropped.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitionsBetweenMetadataTypesWithoutSelfAssociations(IEnumerable<MetadataType> metadataTypes)
        {
            var metadataTypesIds = new SortedSet<long?>(metadataTypes.Select(mt => mt.Id));
            return _associationDefinitionService.GetAll().Where(ad => ad.ElementDefinitions.Any()
                                                                      && ad.ElementDefinitions.All(aed => metadataTypesIds.Contains(aed.MetadataTypeId))
                                                                      && ad.IsSelfAssociation == false
                                                                ).OrderBy(ad => ad.AssociationLinkType.GetLabel()).ThenBy(ad => ad.ElementDefinitions.FirstOrDefault()?.MetadataType.GetLabel());
        }

        public AssociationDefinition FindAssociationDefinitionByMetadataTypesAndLinkType(MetadataType metadataTypeParent, MetadataType metadataTypeChild, AssociationLinkType associationLinkType)
        {
            try
            {
                // The ascending and descending terminations for the link type decide which side
                // the parent type and the child type must sit on.
                var linkTerminationParent = _associationLinkTerminationService.GetAscendingLinkTermination(associationLinkType);
                var linkTerminationChild = _associationLinkTerminationService.GetDescendingLinkTermination(associationLinkType);

                // SingleOrDefault throws if more than one non-deleted definition matches. The
                // catch below logs both types, the link type and their ids, then rethrows, so
                // callers still get the exception. No match returns null.
                return _associationDefinitionService.GetAll().Where(ad => ad.ElementDefinitions.Any(ed => ed.MetadataTypeId == metadataTypeParent.Id && ed.AssociationLinkTerminationId == linkTerminationParent.Id)
                                                                          && ad.ElementDefinitions.Any(ed => ed.MetadataTypeId == metadataTypeChild.Id && ed.AssociationLinkTerminationId == linkTerminationChild.Id)
                                                                          && ad.AssociationLinkTypeId == associationLinkType.Id
                                                                          && ad.IsDeleted == false
                ).OrderBy(ad => ad.AssociationLinkType.GetLabel()).ThenBy(ad => ad.ElementDefinitions.FirstOrDefault()?.MetadataType.GetLabel()).SingleOrDefault();
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error for FindAssociationDefinitionByMetadataTypesAndLinkType => metadata types  : {metadataTypeParent.InternalName} ({metadataTypeParent.Id}) and {metadataTypeChild.InternalName} ({metadataTypeChild.Id}) for link type : {associationLinkType.InternalName} ({associationLinkType.Id}) - Message : {e.Message}");
                throw;
            }
        }

        /// <summary>
        /// Returns only the first matching definition, or null if there is none.
        /// excludeDeletedAssociations defaults to false, so deleted definitions can match unless
        /// the caller asks otherwise.
        /// </summary>
        public AssociationDefinition FindAssociationDefinitionsByAssociationElementDefinitions(IEnumerable<MetadataType> metadataTypes,
            IEnumerable<AssociationLinkTermination> associationLinkTerminations, AssociationLinkType associationLinkType, bool excludeDeletedAssociations = false)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                LinkTypes = associationLinkType.SingleItemAsEnumerable(),
                ExcludeDeletedDefinitions = excludeDeletedAssociations
            };
            var metadataTypeArray = metadataTypes.ToList();
            var associationLinkTerminationsArray = associationLinkTerminations.ToList();

            // For "SourceTarget" and "ParentChild", types and terminations are paired by index.
            // The termination list must therefore be at least as long as the type list, or
            // indexing throws.
            if (associationLinkType.Is("SourceTarget") || associationLinkType.Is("ParentChild"))
            {
                for (var i = 0; i < metadataTypeArray.Count; i++)
                {
                    var metadataType = metadataTypeArray[i];
                    var associationLinkTermination = associationLinkTerminationsArray[i];
                    criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, associationLinkTermination));
                }
            }
            else if (associationLinkType.Is("Neutral"))
            {
                foreach (var metadataType in metadataTypeArray)
                {
                    var associationLinkTermination = associationLinkTerminationsArray.FirstOrDefault();
                    if (associationLinkTermination != null)
                    {
                        criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, associationLinkTermination));
                    }
                }
            }

            // Two entries that are equal by MetadataType equality mean a type associated with
            // itself. For example, [A, A] restricts the search to self-associations, while [A, B]
            // does not.
            if (metadataTypeArray.Count() == 2 && metadataTypeArray.Distinct().Count() == 1)
            {
                criteria.SelfAssociationsOnly = true;
            }
            
            return FindAssociationDefinitions(criteria).FirstOrDefault();
        }

        /// <summary>
        /// Data-quality definitions only, without deleted or invisible ones.
        /// </summary>
        public IEnumerable<AssociationDefinition> FindAssociationDefinitionsForDataQuality()
        {
            var criteria = new AssociationDefinitionCriteria
            {
                DataQualityAssociationsOnly = true,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true
            };
            return FindAssociationDefinitions(criteria);
        }
        public IEnumerable<AssociationDefinition> FindDataQualityAssociationDefinitionForMetadataType(MetadataType metadataType)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                DataQualityAssociationsOnly = true,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true

            };
            // The element criterion names only the metadata type; no termination or family is
            // given.
            criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, null, null, null));
            return FindAssociationDefinitions(criteria);
        }

        /// <summary>
        /// The source type takes the "Source" termination and the target type takes the "Target"
        /// one.
        /// </summary>
        public AssociationDefinition GetSourceTargetAssociationDefinitionFor(MetadataType sourceMetadataType, MetadataType targetMetadataType, bool excludeVisibility = true)
        {
            return GetGenericAssociationDefinitionFor(sourceMetadataType, targetMetadataType, _linkTerminationSource, _linkTerminationTarget, excludeVisibility);
        }
        public AssociationDefinition GetParentChildAssociationDefinitionFor(MetadataType parentMetadataType, MetadataType childMetadataType, bool excludeVisibility = true)
        {
            return GetGenericAssociationDefinitionFor(parentMetadataType, childMetadataType, _linkTerminationParent, _linkTerminationChild, excludeVisibility);
        }

        /// <summary>
        /// Both types use the "Neutral" termination, so the order of the two arguments carries no
        /// role.
        /// </summary>
        public AssociationDefinition GetNeutralAssociationDefinitionFor(MetadataType firstMetadataType, MetadataType secondMetadataType, bool excludeVisibility = true)
        {
            return GetGenericAssociationDefinitionFor(firstMetadataType, secondMetadataType, _linkTerminationNeutral, _linkTerminationNeutral, excludeVisibility);
        }

        /// <summary>
        /// exludeDataQuality defaults to true; deleted and invisible definitions are always
        /// excluded.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetActiveAssociationDefinition(bool exludeDataQuality = true)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                ExcludeDataQuality = exludeDataQuality,
                ExcludeDeletedDefinitions = true,
                ExcludeInvisible = true
            };

            return FindAssociationDefinitions(criteria);
        }

        /// <summary>
        /// excludeVisibility maps to ExcludeInvisible, so true hides definitions marked invisible.
        /// Deleted and data-quality definitions are always excluded.
        /// </summary>
        private AssociationDefinition GetGenericAssociationDefinitionFor(MetadataType firstMetadataType, MetadataType secondMetadataType,
            AssociationLinkTermination firstLinkTermination, AssociationLinkTermination secondLinkTermination, bool excludeVisibility = true)
        {
            var criteria = new AssociationDefinitionCriteria();

            var firstElement = new AssociationDefinitionElementCriteria(firstMetadataType, firstLinkTermination);
            var secondElement = new AssociationDefinitionElementCriteria(secondMetadataType, secondLinkTermination);
            criteria.AddElement(firstElement);
            criteria.AddElement(secondElement);
            criteria.ExcludeInvisible = excludeVisibility;
            criteria.ExcludeDeletedDefinitions = true;
            criteria.ExcludeDataQuality = true;

            var associations = FindAssociationDefinitions(criteria).ToList();
            // When more than one definition matches, the method logs a warning and returns null.
            // Callers therefore cannot tell an ambiguous pair from a missing one by the return
            // value alone.
            if (associations.Count() > 1)
            {
                Logger.Warn($"there is more than one association with the same link type for metadata types with ids ({firstMetadataType.Id},{secondMetadataType.Id})");
                return null;
            }

            return associations.FirstOrDefault();

        }

        /// <summary>
        /// Collects functional metadata type ids and the ids of the "Child" and "Target"
        /// terminations. It then fetches the element definitions matching both lists and loads
        /// their owning definitions by id.
        /// </summary>
        public List<AssociationDefinition> GetAssociationDefinitionsForFavorites()
        {
            // Value throws if any functional type, or either termination, has a null Id.
            var metadataTypeIdsForFavorites = _metadataTypeService.GetFunctionalMetadataTypes().Select(mt => mt.Id.Value).ToList();
            var linkTerminationsIdsForFavorites = new List<long> { _linkTerminationChild.Id.Value, _linkTerminationTarget.Id.Value };
            var aeds = _associationElementDefinitionService.GetByMetadataTypesAndLinkTerminations(metadataTypeIdsForFavorites, linkTerminationsIdsForFavorites);
            return _associationDefinitionService.GetByIds(aeds.Select(aed => aed.AssociationDefinitionId.Value).ToList());
        }

        /// <summary>
        /// The "Functional" family is looked up by name on each call. The element criterion
        /// combines the type, the allowed terminations and that family. onlyVisibleInPortal feeds
        /// OnlyVisibleInPortalPage.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetFuncAssociationDefinitions(MetadataType metadataType,
            List<AssociationLinkTermination> authorizedAssociationLinkTerminations, bool onlyVisibleInPortal)
        {
            var functionalFamily = _metadataFamilyService.GetByName("Functional");
            var criteria = new AssociationDefinitionCriteria()
            {
                OnlyVisibleInPortalPage = onlyVisibleInPortal,
                ExcludeDataQuality = true,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true
            };

            criteria.AddElement(new AssociationDefinitionElementCriteria(metadataType, null, authorizedAssociationLinkTerminations, functionalFamily));
            return FindAssociationDefinitions(criteria);
        }

        public IEnumerable<AssociationDefinition> GetAssociationDefinitionForHierarchy(MetadataType metadataType, AssociationHierarchySearchDirection searchDirection)
        {
            // BottomToTop searches from the "Child" side; any other direction uses the "Parent"
            // termination.
            var linkTermination = (searchDirection == AssociationHierarchySearchDirection.BottomToTop) ? _linkTerminationChild : _linkTerminationParent;
            return GetAssociationDefinitionForMetadataTypeWithLinkTermination(metadataType, linkTermination);
        }

        /// <summary>
        /// Restricted to the "ParentChild" link type, whose name is looked up on each call. Portal
        /// visibility is not required, while data-quality, invisible and deleted definitions are
        /// excluded.
        /// </summary>
        private IEnumerable<AssociationDefinition> GetAssociationDefinitionForMetadataTypeWithLinkTermination(MetadataType metadataType, AssociationLinkTermination linkTermination)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                OnlyVisibleInPortalPage = false,
                ExcludeDataQuality = true,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true,
                LinkTypes = _associationLinkTypeService.GetByName("ParentChild").SingleItemAsList()
            };
            var elementCriteria = new AssociationDefinitionElementCriteria()
            {
                LinkTermination = linkTermination,
                MetadataType = metadataType
            };
            criteria.AddElement(elementCriteria);
            return FindAssociationDefinitions(criteria);
        }

        /// <summary>
        /// Unlike the hierarchy search, OnlyVisibleInPortalPage is true. The element criterion sets
        /// only the metadata type, with no termination.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetAssociationDefinitionsUsedInPortal(MetadataType metadataType)
        {
            var criteria = new AssociationDefinitionCriteria()
            {
                OnlyVisibleInPortalPage = true,
                ExcludeDataQuality = true,
                ExcludeInvisible = true,
                ExcludeDeletedDefinitions = true
            };

            var elementCriteria = new AssociationDefinitionElementCriteria()
            {
                MetadataType = metadataType
            };
            criteria.AddElement(elementCriteria);
            return FindAssociationDefinitions(criteria);
        }

        /// <summary>
        /// Auto associations (every element on the same type) whose link type InternalName is
        /// "Neutral" are dropped from the portal menu list.
        /// </summary>
        public IEnumerable<AssociationDefinition> GetPortalMenuAutoAssociationsForMetadataType(MetadataType metadataType)
        {
            return GetAutoAssociationsForMetadataType(metadataType).Where(ad => ad.AssociationLinkType.InternalName != "Neutral");
        }
    }
}
