/*
 * Holds one domain row: internal name and description, common and user-deletable flags, optional
 * display order, and creation and delete stamps. It also references two users and the records
 * linked to the domain. The constructor starts six collections as empty HashSets. IsNew and
 * EntityId are derived from DomainId, where 0 means not yet stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'Domains'.
/// </summary>
[DebuggerDisplay("DomainsRecord Id={DomainId}")]
public class DomainsRecord : IKeyedEntity, ILogicalDeleteEntity
{
    /// <summary>
    /// All six sets start empty, so a new domain can take linked records without null checks.
    /// DomainInDomainGroupsRecord has no Equals or GetHashCode override, so its set compares by
    /// reference rather than by DomainInDomainGroupsId.
    /// </summary>
    public DomainsRecord()
    {
        DomainInDomainGroups = new HashSet<DomainInDomainGroupsRecord>();
        FieldDomainProperties = new HashSet<FieldDomainPropertiesRecord>();
        Schedules = new HashSet<SchedulesRecord>();
        UserGroupRoles = new HashSet<UserGroupRolesRecord>();
        UserRoles = new HashSet<UserRolesRecord>();
        UserGridOptions = new HashSet<UserGridOptionsRecord>();
    }

    public long DomainId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public bool IsCommon { get; set; }
    public bool UserDeletable { get; set; }
    public int? DisplayOrder { get; set; }
    public DateTime CreationTime { get; set; }
    public long? CreationUserId { get; set; }
    public DateTime? DeleteTime { get; set; }
    public long? DeleteUserId { get; set; }

    /// <summary>
    /// Users and Users1 are both UsersRecord references, and the names alone do not tell which one
    /// matches CreationUserId and which matches DeleteUserId.
    /// </summary>
    public virtual UsersRecord Users { get; set; }

    public virtual UsersRecord Users1 { get; set; }

    public virtual ICollection<DomainInDomainGroupsRecord> DomainInDomainGroups { get; set; }

    public virtual ICollection<FieldDomainPropertiesRecord> FieldDomainProperties { get; set; }

    public virtual ICollection<SchedulesRecord> Schedules { get; set; }

    public virtual ICollection<UserGroupRolesRecord> UserGroupRoles { get; set; }

    public virtual ICollection<UserRolesRecord> UserRoles { get; set; }

    public virtual ICollection<UserGridOptionsRecord> UserGridOptions { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DomainId == default(long) ? null : (long?)DomainId; } }

    #endregion
}
