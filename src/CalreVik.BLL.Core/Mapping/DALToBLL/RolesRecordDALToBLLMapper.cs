/*
 * Converts between RolesRecord and Role, including the role's delete time and delete user. Map
 * builds a Role and fills it through MapToInstance, which sets name and description via
 * SetInternalFields; ReverseMapToInstance reads them back from the InternalName and
 * InternalDescription properties. Every value other than the key is copied in both directions
 * without null checks.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps RolesRecord rows to Role entities and back.
    /// </summary>
    public class RolesRecordDALToBLLMapper : BaseMapper<RolesRecord, Role>
    {

        public override Role Map(RolesRecord source)
        {
            var target = new Role();
            MapToInstance(source, target);
            return target;
        }

        public override RolesRecord ReverseMap(Role source)
        {
            var target = new RolesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        public override void MapToInstance(RolesRecord source, Role target)
        {
            target.Id = source.RoleId;
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.UserDeletable = source.UserDeletable;
            target.PriorityOrder = source.PriorityOrder;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            // DeleteTime and DeleteUserId are mapped like any other field, so a deleted role comes
            // through Map with both values set; nothing is filtered here.
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(Role source, RolesRecord target)
        {
            // A Role without an Id leaves RoleId untouched, so a new role keeps the record's
            // default key.
            if (source.Id.HasValue)
            {
                target.RoleId = source.Id.Value;
            }

            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.UserDeletable = source.UserDeletable;
            target.PriorityOrder = source.PriorityOrder;
            target.IsVisible = source.IsVisible;
            target.DisplayOrder = source.DisplayOrder;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}
