/*
 * Common base for table-like elements that keeps columns and source tables in the single element
 * collection inherited from CartographyElementBase. It exposes that collection through three views
 * for tree and lineage walkers: columns as children, the schema as parent, and a fixed set of
 * table-like types as sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CalreVik.Connectivity.Models.Cartography.Constants;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

[DataContract]
public class TableElementBase : CartographyElementBase, IHasChildElements, IHasParent, IHasSourceElements
{
    [DataMember]
    public SchemaElement? Schema { get; set; }

    [DataMember]
    public List<ColumnElement> Columns
    {
        get => GetElements<ColumnElement>().ToList();
        set => AddElements(value);
    }

    [DataMember]
    public string? Alias { get; set; }

    [DataMember]
    public TableElementTypeEnum ElementType { get; set; }

    [DataMember]
    public bool ForceCreation { get; set; }

    /// <summary>
    /// Reads and writes the same collection as Columns; the getter returns a fresh list on each
    /// read.
    /// </summary>
    [DataMember]
    public List<TableElementBase> TableSources
    {
        get => GetElements<TableElementBase>().ToList();
        set => AddElements(value);
    }

    /// <summary>
    /// Keeps only elements whose runtime type is exactly ColumnElement, so column subclasses are
    /// left out.
    /// </summary>
    public List<ICartographyElement?> GetChildElements()
    {
        return GetElements()
            .Where(e => new Type[]
                {
                    typeof(ColumnElement)
                }.Contains(e.GetType()))
            .ToList();
    }

    public ICartographyElement? GetParent()
    {
        return Schema;
    }

    /// <summary>
    /// The match is on exact type, so a plain TableElementBase instance or any unlisted subclass is
    /// not returned. Columns are excluded because ColumnElement is absent from the array.
    /// StoredProcedureElement overrides this method to read its own list instead.
    /// </summary>
    public virtual List<ICartographyElement?> GetSourceElements()
    {
        return GetElements()
            .Where(e => new Type[]
            {
            typeof(FunctionElement),
            typeof(TableElement),
            typeof(ViewElement),
            typeof(SynonymElement),
            typeof(StoredProcedureElement),
            typeof(StreamElement),
            typeof(TasksElement)
            }.Contains(e.GetType()))
            .ToList();
    }
}
