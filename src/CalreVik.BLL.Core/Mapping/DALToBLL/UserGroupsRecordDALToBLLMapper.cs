/*
 * Converts user group records into UserGroup entities and back. The flags, the directory
 * identifiers, the display order and the internal texts are copied field by field with no services
 * or validation. The reading path sets name and description through SetInternalFields, while the
 * writing path copies them as plain properties.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="UserGroupsRecord"/>
    /// </summary>
    public class UserGroupsRecordDALToBLLMapper : BaseMapper<UserGroupsRecord, UserGroup>
    {
        /// <inheritdoc/>
        public override UserGroup Map(UserGroupsRecord source)
        {
            var target = new UserGroup();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserGroupsRecord ReverseMap(UserGroup source)
        {
            var target = new UserGroupsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserGroupsRecord source, UserGroup target)
        {
            target.Id = source.UserGroupId;
            // Name and description are set in one call here rather than as two separate
            // assignments.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.IsAdministrator = source.IsAdministrator;
            target.IsTechnicalAdministrator = source.IsTechnicalAdministrator;
            target.VisibleForCustomer = source.VisibleForCustomer;
            // The three directory identifiers are copied as they are; nothing checks that they are
            // consistent with IsActiveDirectoryGroup.
            target.LDAPGuid1 = source.LDAPGuid1;
            target.LDAPGuid2 = source.LDAPGuid2;
            target.LDAPId = source.LDAPId;
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            target.IsActiveDirectoryGroup = source.IsActiveDirectoryGroup;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserGroup source, UserGroupsRecord target)
        {
            // The group id is written only when present, so an unsaved group leaves the record's
            // key at its default.
            if (source.Id.HasValue)
            {
                target.UserGroupId = source.Id.Value;
            }

            // The field order differs from MapToInstance, but every field read there is written
            // back here.
            target.InternalName = source.InternalName;
            target.IsAdministrator = source.IsAdministrator;
            target.IsTechnicalAdministrator = source.IsTechnicalAdministrator;
            target.VisibleForCustomer = source.VisibleForCustomer;
            target.LDAPGuid1 = source.LDAPGuid1;
            target.LDAPGuid2 = source.LDAPGuid2;
            target.LDAPId = source.LDAPId;
            target.InternalDescription = source.InternalDescription;
            target.UserDeletable = source.UserDeletable;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            target.IsActiveDirectoryGroup = source.IsActiveDirectoryGroup;
        }
    }
}
