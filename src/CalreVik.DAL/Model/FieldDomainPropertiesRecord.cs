/*
 * Ties a field to an optional domain and an optional value list. Both of those ids are nullable,
 * so either navigation can be absent while FieldId is required. The empty constructor leaves every
 * navigation null.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;

[DebuggerDisplay("FieldDomainPropertiesRecord Id={FieldDomainPropertyId}")]
public class FieldDomainPropertiesRecord : IKeyedEntity
{
    public FieldDomainPropertiesRecord()
    {
    }

    public long FieldDomainPropertyId { get; set; }
    public long FieldId { get; set; }
    public Nullable<long> DomainId { get; set; }
    public Nullable<long> ValueListId { get; set; }

    public virtual DomainsRecord Domains { get; set; }
    public virtual FieldsRecord Fields { get; set; }
    public virtual ValueListsRecord ValueLists { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => FieldDomainPropertyId != default ? FieldDomainPropertyId : null;
}
