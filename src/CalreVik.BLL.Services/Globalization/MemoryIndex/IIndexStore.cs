/*
 * Internal disposable store filled from a sequence of elements; the in modifier makes it
 * contravariant, so a store of a base type can stand in for a store of a derived type.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Globalization.MemoryIndex
{
    interface IIndexStore<in TIndexable> : IDisposable
    {
        void Build(IEnumerable<TIndexable> elements);
    }
}
