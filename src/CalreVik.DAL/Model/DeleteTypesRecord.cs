using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'DeleteTypes'.
/// </summary>
[DebuggerDisplay("DeleteTypesRecord Id={DeleteTypeId}")]
public class DeleteTypesRecord : IKeyedEntity
{
    public DeleteTypesRecord()
    {
        // A collection expression is used here, and the type it creates depends on how the
        // compiler builds ICollection.
        Deletions = [];
    }

    /// <summary>
    /// Zero marks an unsaved delete type for IsNew and EntityId.
    /// </summary>
    public long DeleteTypeId { get; set; }
    public string InternalName { get; set; }

    public virtual ICollection<DeletionsRecord> Deletions { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return DeleteTypeId == default(long) ? null : (long?)DeleteTypeId; } }

    #endregion
}
