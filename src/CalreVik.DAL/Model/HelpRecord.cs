/*
 * Keeps default help text keyed by Area, Controller and Action strings, with optional update audit
 * values. It collects the HelpComplementRecord rows that refer to it in a collection the
 * constructor creates empty. IsNew is true while HelpId is 0.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("HelpRecord Id={HelpId}")]
public class HelpRecord : IKeyedEntity
{
    public HelpRecord()
    {
        this.HelpComplement = new HashSet<HelpComplementRecord>();
    }

    public long HelpId { get; set; }
    public string Area { get; set; }
    public string Controller { get; set; }
    public string Action { get; set; }
    public string DefaultHelp { get; set; }
    public Nullable<DateTime> UpdateTime { get; set; }
    public Nullable<long> UpdateUserId { get; set; }

    public virtual UsersRecord Users { get; set; }
    public virtual ICollection<HelpComplementRecord> HelpComplement { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => HelpId != default ? HelpId : null;
}
