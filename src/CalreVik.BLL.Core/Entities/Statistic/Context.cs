/*
 * Lookup row for a tracking context with an optional display order. IsViewContext treats three
 * internal names as view contexts, compared exactly and case-sensitively, so any other spelling
 * returns false.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.Helpers;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Statistic;

[DebuggerDisplay("{PrintableIdentifier}")]
public class Context : IIdentifiable
{
    public long? Id { get; set; }

    public string InternalName { get; set; }

    public int? DisplayOrder { get; set; }

    public string PrintableIdentifier => $"Context:{Id.SafeToString("null")}";

    public bool IsNew => !Id.HasValue;

    public bool IsViewContext => InternalName == "Advanced Module" || InternalName == "Portal" || InternalName == "Data Marketplace";

}
