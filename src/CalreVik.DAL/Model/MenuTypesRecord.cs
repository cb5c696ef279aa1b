/*
 * Names a kind of menu and collects the MenusRecord rows of that type in Menus, which the
 * constructor creates empty. IsNew is true while MenuTypeId is 0.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("MenuTypesRecord Id={MenuTypeId}")]
public class MenuTypesRecord : IKeyedEntity
{
    public MenuTypesRecord()
    {
        this.Menus = new HashSet<MenusRecord>();
    }

    public long MenuTypeId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }

    public virtual ICollection<MenusRecord> Menus { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => MenuTypeId != default ? MenuTypeId : null;
}
