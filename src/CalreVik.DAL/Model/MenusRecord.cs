/*
 * Describes one menu entry of a given menu type, with an optional parent, ordering, a picture key,
 * a Clickable flag, and Area, Controller, Action and Parameters strings. It refers to its own type
 * through MenusRecord navigations. It links to application features, metadata types and schedule
 * technologies through join collections the constructor creates empty.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("MenusRecord Id={MenuId}")]
public class MenusRecord : IKeyedEntity
{
    public MenusRecord()
    {
        this.ApplicationFeatureMenus = new HashSet<ApplicationFeatureMenusRecord>();
        this.Menus1 = new HashSet<MenusRecord>();
        this.MetadataTypeMenus = new HashSet<MetadataTypeMenusRecord>();
        this.ScheduleTechnologyMenus = new HashSet<ScheduleTechnologyMenusRecord>();
    }

    public long MenuId { get; set; }
    public long MenuTypeId { get; set; }
    /// <summary>
    /// Nullable, so a menu may have no ParentMenuId at all.
    /// </summary>
    public Nullable<long> ParentMenuId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    public string PictureKey { get; set; }
    public bool Clickable { get; set; }
    public string Area { get; set; }
    public string Controller { get; set; }
    public string Action { get; set; }
    public string Parameters { get; set; }

    public virtual MenuTypesRecord MenuTypes { get; set; }
    /// <summary>
    /// Menus2 is a single MenusRecord and Menus1 is a collection of MenusRecord, both on this same
    /// type.
    /// </summary>
    public virtual MenusRecord Menus2 { get; set; }
    public virtual ICollection<ApplicationFeatureMenusRecord> ApplicationFeatureMenus { get; set; }
    public virtual ICollection<MenusRecord> Menus1 { get; set; }
    public virtual ICollection<MetadataTypeMenusRecord> MetadataTypeMenus { get; set; }
    public virtual ICollection<ScheduleTechnologyMenusRecord> ScheduleTechnologyMenus { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => MenuId != default ? MenuId : null;
}
