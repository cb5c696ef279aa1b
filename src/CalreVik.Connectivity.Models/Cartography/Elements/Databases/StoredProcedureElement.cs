/*
 * A stored procedure element that keeps its own private lists of source and target elements,
 * separate from the element collection of the base class. Single adders drop null arguments, while
 * the bulk adders copy every entry, nulls included. The public getters filter out nulls and keep
 * only exact-type matches. The protected generic getters use OfType, which skips nulls and also
 * accepts subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Connectivity.Models.Cartography.Constants;
using System.Diagnostics.Metrics;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements.Databases;

public class StoredProcedureElement : TableElementBase, IHasTargetElements
{
    /// <summary>
    /// Both lists are filled only through the adders below and carry no DataMember attribute.
    /// </summary>
    private readonly List<ICartographyElement?> _targetElements;
    private readonly List<ICartographyElement?> _sourceElements;

    public StoredProcedureElement()
    {
        _sourceElements = new List<ICartographyElement?>();
        _targetElements = new List<ICartographyElement?>();
    }

    [DataMember]
    public string? SQLDefinition { get; set; }

    [DataMember]
    public ProcedureLanguageEnum ProcedureLanguage { get; set; }


    public void AddTargetElement(ICartographyElement? element)
    {
        if (element is not null)
            _targetElements.Add(element);
    }

    /// <summary>
    /// A null sequence is ignored, but null entries inside a non-null sequence are stored as they
    /// are.
    /// </summary>
    public void AddTargetElements(IEnumerable<ICartographyElement?>? elements)
    {
        if (elements is not null)
            _targetElements.AddRange(elements);
    }

    /// <summary>
    /// OfType matches subclasses too, so a TasksElement would appear here when asked for
    /// ViewElement, unlike in the public getters.
    /// </summary>
    protected IEnumerable<TElement> GetTargetElements<TElement>()
    {
        return _targetElements.OfType<TElement>();
    }

    public void AddSourceElement(ICartographyElement? element)
    {
        if (element is not null)
            _sourceElements.Add(element);
    }

    public void AddSourceElements(IEnumerable<ICartographyElement?>? elements)
    {
        if (elements is not null)
            _sourceElements.AddRange(elements);
    }

    protected IEnumerable<TElement> GetSourceElements<TElement>()
    {
        return _sourceElements.OfType<TElement>();
    }

    /// <summary>
    /// This override reads only the private source list, so elements added through the base
    /// TableSources property are not returned here. A ViewElement passed to AddSourceElement is
    /// stored but left out, because only TableElement and StoredProcedureElement match exactly.
    /// </summary>
    public override List<ICartographyElement?> GetSourceElements()
    {
        // Nulls stored through the bulk adder are skipped here.
        return _sourceElements.Where(e => e is not null && new Type[]
                {
                    typeof(TableElement),
                    typeof(StoredProcedureElement)
                }.Contains(e.GetType()))
            .ToList();
    }

    /// <summary>
    /// Only exact TableElement targets are returned; nulls are skipped likewise.
    /// </summary>
    public List<ICartographyElement?> GetTargetElements()
    {
        return _targetElements.Where(e => e is not null && new Type[]
                {
                    typeof(TableElement)
                }.Contains(e.GetType()))
            .ToList();
    }
}
