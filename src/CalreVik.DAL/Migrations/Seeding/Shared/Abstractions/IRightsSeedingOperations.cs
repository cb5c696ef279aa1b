/*
 * Declares how users join groups and roles and how roles receive rights on application features
 * and metadata types. Feature rights and bulk metadata rights take the RoleSeedingResult returned
 * by role creation, while the single metadata right takes a RolesRecord plus a field category.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IRightsSeedingOperations {

        void AddUserToGroup(UsersRecord user, UserGroupsRecord group);

        void AddUserToRole(UsersRecord user, RolesRecord role, DomainsRecord domain);

        void CreateRoleFeatureRight(RoleSeedingResult roleSeedingResult, ApplicationFeaturesRecord feature);

        void CreateRoleFeatureRights(RoleSeedingResult roleSeedingResult, IEnumerable<ApplicationFeaturesRecord> features);

        void CreateRoleMetadataRights(RoleSeedingResult roleSeedingResult, IEnumerable<MetadataTypesRecord> types, bool reading, bool creation, bool update, bool disabling);

        void CreateRoleMetadataRight(RolesRecord role, MetadataTypesRecord type, FieldCategoriesRecord fieldCategory, bool read, bool edition, bool extendedEdition, bool delete);
    }
}
