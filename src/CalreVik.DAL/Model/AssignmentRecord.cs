using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'Assignments'.
/// </summary>
[DebuggerDisplay("AssignmentRecord Id={AssignmentId}")]
public class AssignmentRecord : IKeyedEntity, ILogicalDeleteEntity
{
    /// <summary>
    /// Zero marks an unsaved assignment, and deletion is logical through DeleteTime rather than
    /// removing the row.
    /// </summary>
    public long AssignmentId { get; set; } // Primary Key
    public long TaskId { get; set; }
    /// <summary>
    /// UserId and RoleId are both nullable, so an assignment can point at a user, at a role, or at
    /// neither.
    /// </summary>
    public long? UserId { get; set; }
    public long? RoleId { get; set; }
    public long? CreationUserId { get; set; }
    public DateTime CreationTime { get; set; }
    public long? DeleteUserId { get; set; }
    /// <summary>
    /// A value other than null here marks the assignment as logically deleted, and DeleteUserId
    /// records who did it.
    /// </summary>
    public DateTime? DeleteTime { get; set; }
    public string Comment { get; set; }

    /// <summary>
    /// Three user navigations exist for the creation, deletion and assignee user keys, and the
    /// mapping elsewhere decides which is which.
    /// </summary>
    public virtual UsersRecord Users1 { get; set; }

    public virtual UsersRecord Users2 { get; set; }

    public virtual RolesRecord Roles { get; set; }

    public virtual TasksRecord Tasks { get; set; }

    public virtual UsersRecord Users { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssignmentId == default(long) ? null : (long?)AssignmentId; } }

    #endregion
}
