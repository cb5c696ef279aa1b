/*
 * Brings application features and feature categories into line with what a seeder asks for,
 * finding each by internal name through its own repository and creating or updating it. Each
 * get-or-create method takes a null from its lookup method to mean the record is missing and
 * builds one. A feature is tied to a category by id, which this class takes as given and does not
 * check, so a caller resolves that id before creating or syncing features.
 */
using System.Collections.Generic;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Get-or-create helpers for application features and their categories, looked up by internal
    /// name.
    /// </summary>
    public class ApplicationFeatureSeedingOperations : IApplicationFeatureSeedingOperations
    {
        /// <summary>
        /// Static, so every instance shares one logger; it records each creation and each category
        /// order update.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Both repositories come from the constructor without a null check, so a missing one fails
        /// only on its first use.
        /// </summary>
        private readonly IApplicationFeaturesRecordRepository _applicationFeaturesRepository;
        private readonly IApplicationFeatureCategoriesRepository _applicationFeatureCategoriesRepository;

        public ApplicationFeatureSeedingOperations(IApplicationFeaturesRecordRepository applicationFeaturesRecordRepository
            , IApplicationFeatureCategoriesRepository applicationFeatureCategoriesRepository)
        {
            _applicationFeaturesRepository = applicationFeaturesRecordRepository;
            _applicationFeatureCategoriesRepository = applicationFeatureCategoriesRepository;
        }

        /// <summary>
        /// Looked up by name only, so an existing feature keeps its description; only category and
        /// display order are synced.
        /// </summary>
        public ApplicationFeaturesRecord GetOrCreateApplicationFeature(string name, string description, long settingCategoryId, int? displayOrder)
        {
            var applicationFeatureRecord = GetApplicationFeature(name);
            if (applicationFeatureRecord == null)
            {
                applicationFeatureRecord = new ApplicationFeaturesRecord();
                applicationFeatureRecord.InternalName = name;
                applicationFeatureRecord.InternalDescription = description;
                applicationFeatureRecord.ApplicationFeatureCategoryId = settingCategoryId;
                applicationFeatureRecord.DisplayOrder = displayOrder;

                // The id is logged after Save, so it shows whatever Save left on the record.
                _applicationFeaturesRepository.Save(applicationFeatureRecord);
                Logger.Info("Created ApplicationFeaturesRecord with id " + applicationFeatureRecord.EntityId);
            }

            // Also runs right after a creation, but then both values already match and nothing is
            // saved again.
            if (applicationFeatureRecord.ApplicationFeatureCategoryId != settingCategoryId || applicationFeatureRecord.DisplayOrder != displayOrder)
            {
                // Example: an existing feature with category 3 and order 2, called with category 3
                // and a null order, differs on order, so both fields are set and the record is
                // saved with order null.
                applicationFeatureRecord.ApplicationFeatureCategoryId = settingCategoryId;
                applicationFeatureRecord.DisplayOrder = displayOrder;
                _applicationFeaturesRepository.Save(applicationFeatureRecord);
            }

            // The same instance is returned whether it was found, created or updated, so changes a
            // caller makes to it are not saved unless saved again.
            return applicationFeatureRecord;
        }


        /// <summary>
        /// A null result means no feature has this name, and GetOrCreateApplicationFeature then
        /// creates one.
        /// </summary>
        public ApplicationFeaturesRecord GetApplicationFeature(string name)
        {
            return _applicationFeaturesRepository.GetByName(name);
        }

        /// <summary>
        /// A new category gets displayOrder when it is created; an existing one is updated to match.
        /// </summary>
        public ApplicationFeatureCategoriesRecord GetOrCreateApplicationFeatureCategory(string name, string description, int? displayOrder = null)
        {
            var applicationFeatureCategoriesRecord = GetApplicationFeatureCategory(name);
            if (applicationFeatureCategoriesRecord == null)
            {
                applicationFeatureCategoriesRecord = new ApplicationFeatureCategoriesRecord();
                applicationFeatureCategoriesRecord.InternalName = name;
                // The description is set only here; an existing category keeps its description
                // whatever is passed in.
                applicationFeatureCategoriesRecord.InternalDescription = description;
                applicationFeatureCategoriesRecord.DisplayOrder = displayOrder;

                _applicationFeatureCategoriesRepository.Save(applicationFeatureCategoriesRecord);
                // The log text says ApplicationFeaturesRecord although a category was saved.
                Logger.Info("Created ApplicationFeaturesRecord with id " + applicationFeatureCategoriesRecord.EntityId);
            }
            else
            {
                // Passing a null displayOrder clears an existing order.
                if (applicationFeatureCategoriesRecord.DisplayOrder != displayOrder)
                {
                    // Only the order is synced, and the save and log happen only when it really
                    // changed, so repeated runs with the same arguments write nothing.
                    applicationFeatureCategoriesRecord.DisplayOrder = displayOrder;
                    _applicationFeatureCategoriesRepository.Save(applicationFeatureCategoriesRecord);
                    Logger.Info("Updated ApplicationFeaturesRecord with id " + applicationFeatureCategoriesRecord.EntityId);
                }
            }

            return applicationFeatureCategoriesRecord;
        }

        public IEnumerable<ApplicationFeaturesRecord> GetAllApplicationFeatures()
        {
            // The repository's result is returned as it comes, with no filter or ordering added
            // here.
            return _applicationFeaturesRepository.GetAll();
        }

  

        public ApplicationFeatureCategoriesRecord GetApplicationFeatureCategory(string name)
        {
            // A null result here is what makes GetOrCreateApplicationFeatureCategory build a new
            // category.
            return _applicationFeatureCategoriesRepository.GetByName(name);
        }

        /// <summary>
        /// A null categoryId is passed straight to the repository.
        /// </summary>
        public IEnumerable<ApplicationFeaturesRecord> GetApplicationFeaturesForCategory(long? categoryId)
        {
            return _applicationFeaturesRepository.GetByCategory(categoryId);
        }
    }
}
