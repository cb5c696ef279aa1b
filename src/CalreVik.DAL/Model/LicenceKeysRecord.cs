/*
 * Holds one licence key string tied to a required module through ModuleId and the Modules
 * navigation; a KeyId of 0 marks it as new.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System.Diagnostics;

[DebuggerDisplay("LicenceKeysRecord Id={KeyId}")]
public class LicenceKeysRecord : IKeyedEntity
{
    public LicenceKeysRecord()
    {
    }

    public long KeyId { get; set; }
    public string Key { get; set; }
    public long ModuleId { get; set; }

    public virtual LicenceModulesRecord Modules { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => KeyId != default ? KeyId : null;
}
