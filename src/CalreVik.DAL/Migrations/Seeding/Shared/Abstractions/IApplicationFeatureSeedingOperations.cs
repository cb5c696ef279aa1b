/*
 * Declares name-based lookup and get-or-create for application features and feature categories,
 * plus listing of all features or of those in one category. A feature is created under a category
 * given as a long id, so the category record has to exist first.
 */
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IApplicationFeatureSeedingOperations {

        ApplicationFeaturesRecord GetOrCreateApplicationFeature(string name, string description, long applicationFeatureCategoryId, int? displayOrder = null);

        ApplicationFeaturesRecord GetApplicationFeature(string name);

        ApplicationFeatureCategoriesRecord GetApplicationFeatureCategory(string name);

        ApplicationFeatureCategoriesRecord GetOrCreateApplicationFeatureCategory(string name, string description, int? displayOrder = null);

        IEnumerable<ApplicationFeaturesRecord> GetAllApplicationFeatures();

        IEnumerable<ApplicationFeaturesRecord> GetApplicationFeaturesForCategory(long? categoryId);
    }

}
