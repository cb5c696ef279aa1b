/*
 * Holds one role: its name, description, visibility, ordering and delete stamp, plus collections
 * of the assignments, rights and user or group memberships that refer to it. The constructor fills
 * every collection with an empty HashSet. EntityId and IsNew treat RoleId 0 as not yet stored.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("RolesRecord Id={RoleId}")]
public class RolesRecord : ILogicalDeleteEntity, IKeyedEntity
{
    public RolesRecord()
    {
        Assignment = new HashSet<AssignmentRecord>();
        RoleRightFeatures = new HashSet<RoleRightFeaturesRecord>();
        RoleRightMetadata = new HashSet<RoleRightMetadataRecord>();
        RoleRightWorkflowTransitions = new HashSet<RoleRightWorkflowTransitionsRecord>();
        UserGroupRoles = new HashSet<UserGroupRolesRecord>();
        UserRoles = new HashSet<UserRolesRecord>();
    }

    public long RoleId { get; set; }

    public string InternalName { get; set; }

    public string InternalDescription { get; set; }

    /// <summary>
    /// UserDeletable is only a stored flag; this class does not check it when DeleteTime is set.
    /// </summary>
    public bool UserDeletable { get; set; }

    /// <summary>
    /// PriorityOrder and DisplayOrder are nullable, so a role may carry neither ranking.
    /// </summary>
    public int? PriorityOrder { get; set; }

    public bool IsVisible { get; set; }

    public int? DisplayOrder { get; set; }

    /// <summary>
    /// DeleteTime and DeleteUserId are nullable, and both are null on a new role.
    /// </summary>
    public DateTime? DeleteTime { get; set; }

    public long? DeleteUserId { get; set; }

    public virtual UsersRecord DeleteUser { get; set; }

    public virtual ICollection<AssignmentRecord> Assignment { get; set; }

    public virtual ICollection<RoleRightFeaturesRecord> RoleRightFeatures { get; set; }

    public virtual ICollection<RoleRightMetadataRecord> RoleRightMetadata { get; set; }

    public virtual ICollection<RoleRightWorkflowTransitionsRecord> RoleRightWorkflowTransitions { get; set; }

    public virtual ICollection<UserGroupRolesRecord> UserGroupRoles { get; set; }

    public virtual ICollection<UserRolesRecord> UserRoles { get; set; }

    public bool IsNew
    {
        get
        {
            return !EntityId.HasValue;
        }
    }

    public long? EntityId
    {
        get
        {
            return this.RoleId == 0 ? (long?)null : this.RoleId;
        }
    }
}
