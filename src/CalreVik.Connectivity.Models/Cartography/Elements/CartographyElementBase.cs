/*
 * Base for every cartography node: one private list holds children of any type, and subclasses
 * expose typed views of it through list properties that copy matching items on read and append on
 * write. Name, identifiers and messages sit alongside, and BuildTextSummary walks the children
 * recursively to render an indented outline. Neither private list is a DataMember, so children
 * reach the data-contract form only through the subclasses' typed properties.
 */
using CalreVik.Connectivity.Models.Cartography.ExtendedInformations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    [DebuggerDisplay("{TypeName, nq} : {Name, nq}")]
    [DataContract]
    public abstract class CartographyElementBase : ICartographyElement
    {
        /// <summary>
        /// Holds children of every kind together; subclass properties such as Worksheets filter it
        /// by type when read and append to it when set.
        /// </summary>
        private readonly List<ICartographyElement> _elements = new();
        private readonly List<ExtendedInformation> _extendedInformations = new();

        protected CartographyElementBase()
        {
            _elements = new List<ICartographyElement>();
            _extendedInformations = new List<ExtendedInformation>();
            MessageElements = new MessageElements();
        }

        #region ICartographyElement Members
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ProviderComment { get; set; }

        [DataMember]
        public string Uid { get; set; }

        /// <summary>
        /// Runtime class name, e.g. "DashboardElement"; it is used both for sorting children and in
        /// the summary header.
        /// </summary>
        public virtual string TypeName
        {
            get
            {
                return this.GetType().Name;
            }
        }

        [DataMember]
        public string InternalIdentifiant { get; set; }

        [DataMember]
        public MessageElements MessageElements { get; set; }

        [DataMember]
        public bool UndeletableMetaDataAndAssociation { get; set; }



        /// <summary>
        /// Lazy, so nothing runs until enumeration. Header example: "- ServerElement : S1 with 2
        /// element(s) :"; the lines for each child follow, children sorted by TypeName then Name,
        /// with one more leading tab per level. The children must form a tree for the recursion to
        /// end.
        /// </summary>
        public virtual IEnumerable<string> BuildTextSummary()
        {   
            var children = GetElements()
                                        .OrderBy(c => c.TypeName)
                                        .ThenBy(c => c.Name).ToList();

            yield return $"- {TypeName} : {Name}" + (children.Any() ? $" with {children.Count()} element(s) :" : string.Empty);
            if (children.Any())
            {
                foreach (ICartographyElement element in children)
                {
                    foreach (string summary in element.BuildTextSummary())
                    {
                        yield return "\t" + summary;
                    }
                }
            }
        }
        public void AddExtendedInformation(ExtendedInformation information)
        {
            _extendedInformations.Add(information);
        }

        public IEnumerable<ExtendedInformation> GetExtendedInformation()
        {
            return _extendedInformations;
        }

        #endregion

        public void AddElement(ICartographyElement element)
        {
            _elements.Add(element);
        }

        public void AddElements(IEnumerable<ICartographyElement> elements)
        {
            if(elements != null)
                _elements.AddRange(elements);
        }

        protected IEnumerable<ICartographyElement> GetElements()
        {
            return _elements;
        }
        /// <summary>
        /// OfType also matches subclasses, unlike the exact GetType() checks that subclasses use in
        /// GetChildElements and GetSourceElements.
        /// </summary>
        protected IEnumerable<TElement> GetElements<TElement>()
        {
            return _elements.OfType<TElement>();
        }

    }
}
