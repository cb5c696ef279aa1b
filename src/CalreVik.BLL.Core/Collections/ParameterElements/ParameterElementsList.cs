/*
 * Stores parameter elements keyed by internal name, with lookups that ignore case. GetElement is
 * the single lookup path: it throws MissingElementException or returns null, depending on
 * allowMissing. Contains calls it with allowMissing set, so Contains never throws for a missing
 * key. Add and Remove change the dictionary directly by InternalName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Core.Collections.ParameterElements
{
    public class ParameterElementsList<TParameterElement>
        where TParameterElement : IParameterElement
    {
        private readonly IDictionary<string, TParameterElement> _parameterElementCollection;

        public ParameterElementsList()
        {
            // With this comparer, "Code" and "CODE" are the same key.
            _parameterElementCollection = new Dictionary<string, TParameterElement>(StringComparer.OrdinalIgnoreCase);
        }

        public ParameterElementsList(IEnumerable<TParameterElement> parameterElementCollection)
        {
            if (parameterElementCollection is null)
            {
                throw new ArgumentNullException(nameof(parameterElementCollection));
            }

            // Names are trimmed before use as keys. Two elements whose trimmed names match
            // ignoring case, such as "Code " and "code", make ToDictionary throw
            // ArgumentException. A null InternalName fails at Trim.
            _parameterElementCollection = parameterElementCollection.ToDictionary(k => k.InternalName.Trim(), s => s, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Retourne un paramètre en fonction du Id
        /// </summary>
        public TParameterElement GetElement(string parameterElementKey, bool allowMissing = false)
        {
            // On a miss TryGetValue leaves the default value; a null key throws
            // ArgumentNullException.
            _parameterElementCollection.TryGetValue(parameterElementKey, out var parameterElement);

            // A missing key returns null only when allowMissing is true; otherwise the exception
            // carries both the key and the element type.
            if (parameterElement is null && !allowMissing)
            {
                throw new MissingElementException(parameterElementKey, typeof(TParameterElement), $"Unable to find parameterElement of type {typeof(TParameterElement).Name} with key {parameterElementKey}");
            }

            return parameterElement;
        }

        /// <summary>
        /// Vérifie si le paramètre existe déjà
        /// </summary>
        public bool Contains(string parameterElementKey)
        {
            return GetElement(parameterElementKey, true) is not null;
        }

        public void Add(TParameterElement parameterElement)
        {
            // Dictionary.Add throws ArgumentException when an element with the same name, ignoring
            // case, is already present.
            _parameterElementCollection.Add(parameterElement.InternalName, parameterElement);
        }

        public void Remove(TParameterElement parameterElement)
        {
            // Removal goes by name, so any stored element with that name is dropped; an absent
            // name is a no-op.
            _parameterElementCollection.Remove(parameterElement.InternalName);
        }

        public bool ExistsAnother(string label, long? currentId)
        {
            // Uses ordinal, case-sensitive == on both InternalName and label. Elements whose Id
            // equals currentId are excluded, so an entity's own entry never counts against it. For
            // example, with currentId 5, a match on Id 5 is ignored but a match on Id 7 returns
            // true.
            return _parameterElementCollection.Values.Any(d => (d.InternalName == label || d.GetLabel() == label) && d.Id != currentId);
        }

        public int Count => _parameterElementCollection.Count;

        public IEnumerable<TParameterElement> GetList()
        {
            // This is the dictionary's live Values view, so enumerating it while calling Add or
            // Remove throws InvalidOperationException.
            return _parameterElementCollection.Values;
        }
    }
}
