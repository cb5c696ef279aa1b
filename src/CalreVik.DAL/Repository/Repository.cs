/*
 * Gives typed data access to synonym, transition, translation, workflow field value and user,
 * group, role and setting records, with one repository class per record type. Each class derives
 * from CreateUpdateRepositoryBase over the CalreVik7Entities context, and its constructor only
 * forwards a CalreVikContextProvider to that base, so context handling and create/update behaviour
 * sit in the base. Each lookup builds a predicate over record columns and hands it to the
 * inherited GetFirst for one record or to GetList for several. No class keeps state of its own, so
 * what comes back on no match or on several matches is decided by the base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;
using System.Linq;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;

    using CalreVik.Framework.Criteria.Criteria;


    /// <summary>
    /// Repository from writing/reading the Synonym table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SynonymsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, SynonymsRecord>, ISynonymsRecordRepository
    {
        /// <summary>
        /// The provider is the only dependency and goes straight to the base, so a repository built
        /// with a different provider reads and writes through that provider's context.
        /// </summary>
        public SynonymsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public SynonymsRecord GetById(long id)
        {
            // Matches SynonymId exactly. GetFirst yields one record, so if the predicate ever
            // matched several rows, only the first one the base returns would come back.
            return GetFirst(e => e.SynonymId == id);
        }

        public IList<SynonymsRecord> GetAllNonDeleted()
        {
            // The explicit type argument resolves this call to the inherited generic
            // GetAllNonDeleted rather than to this non-generic method. Without it, overload
            // resolution would pick this method again and it would call itself without end. Which
            // records count as deleted is decided in the base.
            return this.GetAllNonDeleted<SynonymsRecord>();
        }
    }

    /// <summary>
    /// Repository from writing/reading the TransitionAction table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TransitionActionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TransitionActionsRecord>, ITransitionActionsRecordRepository
    {
        public TransitionActionsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TransitionActionsRecord GetById(long id)
        {
            // Single-record lookup keyed on TransitionActionId. This repository adds no other
            // query.
            return GetFirst(e => e.TransitionActionId == id);
        }



    }

    /// <summary>
    /// Repository from writing/reading the Transition table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TransitionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TransitionsRecord>, ITransitionsRecordRepository
    {
        public TransitionsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TransitionsRecord GetById(long id)
        {
            // Lookup by TransitionId, through the same GetFirst path as every other key lookup
            // here.
            return GetFirst(e => e.TransitionId == id);
        }

        public IList<TransitionsRecord> GetAllNonDeleted()
        {
            // Same routing as the synonym repository: the type argument selects the base generic
            // method, so this wrapper only fixes the record type.
            return this.GetAllNonDeleted<TransitionsRecord>();
        }
    }

    /// <summary>
    /// Repository from writing/reading the TransitionsStartState table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TransitionsStartStatesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TransitionsStartStatesRecord>, ITransitionsStartStatesRecordRepository
    {
        public TransitionsStartStatesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TransitionsStartStatesRecord GetById(long id)
        {
            // The key property here is TransitionsStartStatesId, so the predicate names that
            // column rather than a singular form.
            return GetFirst(e => e.TransitionsStartStatesId == id);
        }
    }

    /// <summary>
    /// Repository from writing/reading the TranslationGroup table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TranslationGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TranslationGroupsRecord>, ITranslationGroupsRecordRepository
    {
        public TranslationGroupsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TranslationGroupsRecord GetById(long id)
        {
            // Looks up a group by its numeric TranslationGroupId.
            return GetFirst(e => e.TranslationGroupId == id);
        }

        public TranslationGroupsRecord GetByKey(string groupKey)
        {
            // Looks up a group by exact equality on the TranslationGroupKey string rather than by
            // number. If two groups shared a key, GetFirst would still return only one of them.
            return GetFirst(g => groupKey == g.TranslationGroupKey);
        }
    }

    /// <summary>
    /// Repository from writing/reading the TranslationItem table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TranslationItemsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TranslationItemsRecord>, ITranslationItemsRecordRepository
    {
        public TranslationItemsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TranslationItemsRecord GetById(long id)
        {
            return GetFirst(e => e.TranslationItemId == id);
        }

        public TranslationItemsRecord GetByGroupAndKey(long groupId, string itemKey)
        {
            // An item is identified within its group: both the group id and ElementStringKey must
            // match. For example, groupId 5 with key "Title" will not return the "Title" item of
            // group 6.
            return GetFirst(i => i.TranslationGroupId == groupId && itemKey == i.ElementStringKey);
        }

        public TranslationItemsRecord GetByGroupAndElementId(long groupId, long? elementId)
        {
            // elementId is nullable and compared with == against ElementId. In C# terms a null
            // argument equals only a null ElementId and a value never equals null, so passing null
            // asks for the group's item that has no element id.
            return GetFirst(i => i.TranslationGroupId == groupId && i.ElementId == elementId);
        }

    }

    /// <summary>
    /// Repository from writing/reading the TranslationLabel table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TranslationLabelsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TranslationLabelsRecord>, ITranslationLabelsRecordRepository
    {
        public TranslationLabelsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TranslationLabelsRecord GetById(long id)
        {
            // Lookup by TranslationLabelId. This repository adds only this key lookup.
            return GetFirst(e => e.TranslationLabelId == id);
        }

    }

    /// <summary>
    /// Repository from writing/reading the TranslationType table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TranslationTypesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, TranslationTypesRecord>, ITranslationTypesRecordRepository
    {
        public TranslationTypesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public TranslationTypesRecord GetById(long id)
        {
            // Lookup by the numeric TranslationTypeId.
            return GetFirst(e => e.TranslationTypeId == id);
        }

        public TranslationTypesRecord GetByName(string name)
        {
            // Matches InternalName by string equality and returns a single type record through
            // GetFirst.
            return GetFirst(t => name == t.InternalName);
        }
    }

    /// <summary>
    /// Repository from writing/reading the UpdateWorkflowFieldValues table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UpdateWorkflowFieldValuesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UpdateWorkflowFieldValuesRecord>, IUpdateWorkflowFieldValuesRecordRepository
    {
        public UpdateWorkflowFieldValuesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public UpdateWorkflowFieldValuesRecord GetById(long id)
        {
            // Lookup by UpdateWorkflowFieldValuesId, the only query this repository adds.
            return GetFirst(e => e.UpdateWorkflowFieldValuesId == id);
        }



    }

    /// <summary>
    /// Repository from writing/reading the UserAction table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserActionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserActionsRecord>, IUserActionsRecordRepository
    {
        public UserActionsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {

        }

        public UserActionsRecord GetById(long id)
        {
            // Lookup by UserActionId.
            return GetFirst(e => e.UserActionId == id);
        }

    }


    /// <summary>
    /// Repository from writing/reading the UserGridOptions table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserGridOptionsRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserGridOptionsRecord>, IUserGridOptionsRepository
    {

        public UserGridOptionsRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {

        }

        public UserGridOptionsRecord GetById(long id)
        {
            // The key property is UserGridOptionId, singular, although the class and table names
            // are plural.
            return GetFirst(e => e.UserGridOptionId == id);
        }



    }

    /// <summary>
    /// Repository for writing/reading the UserGroupInUserGroups table.
    /// Handles relationship records between user groups.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserGroupInUserGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserGroupInUserGroupsRecord>, IUserGroupInUserGroupsRecordRepository
    {
        public UserGroupInUserGroupsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {

        }

        public UserGroupInUserGroupsRecord GetById(long id)
        {
            // Fetches a nesting link by its own row id, not by the group ids it connects.
            return GetFirst(e => e.UserGroupInUserGroupId == id);
        }

        /// <summary>
        /// Returns the association record, where the parent belongs to (that means the access is inherited from), if it exists.
        /// </summary>
        /// <param name="parentUserGroupId">the groupId of the parent group.</param>
        /// <param name="childUserGroupId">the groupId of the child group.</param>
        /// <returns>returns the association.</returns>
        public UserGroupInUserGroupsRecord GetAssociation(long parentUserGroupId, long childUserGroupId)
        {
            // Argument order matters: parentUserGroupId is matched against ParentUserGroupId and
            // childUserGroupId against ChildUserGroupId. GetAssociation(1, 2) therefore finds the
            // link for group 2 nested in group 1, not the reverse link.
            return GetFirst(ugiug => ugiug.ParentUserGroupId == parentUserGroupId && ugiug.ChildUserGroupId == childUserGroupId);
        }
    }


    /// <summary>
    /// Repository from writing/reading the UserGroupRoles table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserGroupRolesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserGroupRolesRecord>, IUserGroupRolesRecordRepository
    {
        public UserGroupRolesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public UserGroupRolesRecord GetById(long id)
        {
            // Lookup by UserGroupRoleId, the assignment row's own key.
            return GetFirst(e => e.UserGroupRoleId == id);
        }

        public IEnumerable<UserGroupRolesRecord> GetByRoleId(long id)
        {
            // Lists every group assignment of the role through GetList and exposes it as an
            // IEnumerable, so callers only enumerate it.
            return GetList(u => u.RoleId == id);
        }

        /// <summary>
        /// Returns the association record for a specific role assignment to a user group, if it exists.
        /// </summary>
        /// <param name="userGroupId">the groupId of the user group.</param>
        /// <param name="roleId">the roleId of the role.</param>
        /// <param name="domainId">The domain of the role assignment.</param>
        /// <returns>returns the association.</returns>
        public UserGroupRolesRecord GetAssociation(long userGroupId, long roleId, long domainId)
        {
            // All three ids must match. A group holding the same role in domain 3 is not returned
            // when domainId is 4, so each domain's assignment is a separate record.
            return GetFirst(ugr => ugr.UserGroupId == userGroupId && ugr.RoleId == roleId && ugr.DomainId == domainId);
        }
    }


    /// <summary>
    /// Repository from writing/reading the UserGroups table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserGroupsRecord>, IUserGroupsRecordRepository
    {

        public UserGroupsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public UserGroupsRecord GetById(long id)
        {
            // Lookup by UserGroupId.
            return GetFirst(e => e.UserGroupId == id);
        }

        public UserGroupsRecord GetByInternalName(string userGroupName)
        {
            // Finds a group by InternalName equality, in the same way that
            // TranslationTypesRecordRepository.GetByName finds a type.
            return GetFirst(r => r.InternalName == userGroupName);
        }
    }

    /// <summary>
    /// Repository from writing/reading the UserInUserGroups table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserInUserGroupsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserInUserGroupsRecord>, IUserInUserGroupsRecordRepository
    {

        public UserInUserGroupsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        public UserInUserGroupsRecord GetById(long id)
        {
            // Lookup by UserInUserGroupId, the membership row's key; this repository defines no
            // lookup by user or group.
            return GetFirst(e => e.UserInUserGroupId == id);
        }

        

    }

    /// <summary>
    /// Repository from writing/reading the UserRoles table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserRolesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserRolesRecord>, IUserRolesRecordRepository
    {
        public UserRolesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }


        public UserRolesRecord GetById(long id)
        {
            // Lookup by UserRoleId.
            return GetFirst(e => e.UserRoleId == id);
        }

        public IEnumerable<UserRolesRecord> GetByRoleId(long id)
        {
            // Like the group-role version, this lists every user assignment of the given role
            // through GetList.
            return GetList(u => u.RoleId == id);
        }

    }

    /// <summary>
    /// Repository from writing/reading the UserSetting table.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UserSettingsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UserSettingsRecord>, IUserSettingsRecordRepository
    {
        public UserSettingsRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public UserSettingsRecord GetById(long id)
        {
            // Lookup by UserSettingId.
            return GetFirst(e => e.UserSettingId == id);
        }

        public List<UserSettingsRecord> GetByUserId(long userId)
        {
            // Returns GetList's result directly as a List, so GetList's return type must convert
            // to List<UserSettingsRecord>; callers get all setting rows whose UserId matches.
            return GetList(s => s.UserId == userId);
        }

        public UserSettingsRecord GetForDefinition(long settingDefinitionId, long userId)
        {
            // Pairs a setting definition with a user. If several rows match that pair, only the
            // first one GetFirst yields is returned.
            return GetFirst(e => e.SettingDefinitionId == settingDefinitionId && e.UserId == userId);
        }


    }
}
