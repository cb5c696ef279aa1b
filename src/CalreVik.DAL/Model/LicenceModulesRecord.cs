/*
 * Names a licence module and collects its LicenceKeysRecord rows in Keys, which the constructor
 * creates as an empty HashSet. EntityId is null and IsNew true while ModuleId is 0.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("LicenceModulesRecord Id={ModuleId}")]
public class LicenceModulesRecord : IKeyedEntity
{
    public LicenceModulesRecord()
    {
        this.Keys = new HashSet<LicenceKeysRecord>();
    }

    public long ModuleId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }

    public virtual ICollection<LicenceKeysRecord> Keys { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => ModuleId != default ? ModuleId : null;
}
