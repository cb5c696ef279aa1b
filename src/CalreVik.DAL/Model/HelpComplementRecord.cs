/*
 * Holds extra help text attached to one HelpRecord, with an optional update time and updating
 * user. HelpId is required, while the update pair stays null until set. A HelpComplementId of 0
 * makes IsNew true.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;

[DebuggerDisplay("HelpComplementRecord Id={HelpComplementId}")]
public class HelpComplementRecord : IKeyedEntity
{
    public HelpComplementRecord()
    {
    }

    public long HelpComplementId { get; set; }
    public long HelpId { get; set; }
    public string DefaultComplement { get; set; }
    public Nullable<DateTime> UpdateTime { get; set; }
    public Nullable<long> UpdateUserId { get; set; }

    public virtual HelpRecord Help { get; set; }
    public virtual UsersRecord Users { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => HelpComplementId != default ? HelpComplementId : null;
}
