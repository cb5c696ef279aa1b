/*
 * Base for ETL lineage elements, keeping three separate lists of related elements: sources,
 * targets and neutral ones. Typed properties such as SourceTables or TargetViews are views over
 * these lists. Each getter filters with OfType into a new list and each setter appends, so the
 * same list can be read through several properties. Datasets is the exception, because it uses the
 * base element collection instead of these lists. Project and the author and date fields carry no
 * DataMember and are not serialized.
 */
using System.Runtime.Serialization;

using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class EtlElementBase : CartographyElementBase, IHasSourceElements, IHasTargetElements
    {
        /// <summary>
        /// Readonly references set once in the constructor. The lists themselves are changed in
        /// place by the Add methods and handed out directly by the non-generic getters.
        /// </summary>
        private readonly List<ICartographyElement> _sourceElements;
        private readonly List<ICartographyElement> _neutralElements;
        private readonly List<ICartographyElement> _targetElements;

        protected EtlElementBase()
        {
            _sourceElements = new List<ICartographyElement>();
            _targetElements = new List<ICartographyElement>();
            _neutralElements = new List<ICartographyElement>();
        }


        public ProjectElement Project { get; set; }
        public string CreationAuthor { get; set; }
        public DateTime CreationDate { get; set; }
        public string ModificationAuthor { get; set; }
        public DateTime ModificationDate { get; set; }

        /// <summary>
        /// Null elements are ignored. Duplicates are kept, so adding the same element twice stores
        /// it twice.
        /// </summary>
        public void AddSourceElement(ICartographyElement element)
        {
            if (element != null)
            {
                _sourceElements.Add(element);
            }
        }

        /// <summary>
        /// Ignores a null collection, but copies any null items inside a non-null collection as
        /// they are.
        /// </summary>
        public void AddSourceElements(IEnumerable<ICartographyElement> elements)
        {
            if (elements != null)
            {
                _sourceElements.AddRange(elements);
            }
        }
        /// <summary>
        /// OfType includes derived types and skips null entries, unlike the exact-type filters used
        /// in the subclasses' GetChildElements.
        /// </summary>
        protected IEnumerable<TElement> GetSourceElements<TElement>()
        {
            return _sourceElements.OfType<TElement>();
        }

        /// <summary>
        /// Neutral elements are stored here and read back by GetNeutralElements.
        /// </summary>
        public void AddNeutralElement(ICartographyElement element)
        {
            if (element != null)
            {
                _neutralElements.Add(element);
            }
        }

        /// <summary>
        /// Same null handling as AddSourceElements. No property in this class reads the neutral
        /// list, so only GetNeutralElements exposes it.
        /// </summary>
        public void AddNeutralElements(IEnumerable<ICartographyElement> elements)
        {
            if (elements != null)
            {
                _neutralElements.AddRange(elements);
            }
        }

        protected IEnumerable<TElement> GetNeutralElements<TElement>()
        {
            return _neutralElements.OfType<TElement>();
        }

        public void AddTargetElement(ICartographyElement element)
        {
            if (element != null)
            {
                _targetElements.Add(element);
            }
        }

        public void AddTargetElements(IEnumerable<ICartographyElement> elements)
        {
            if (elements != null)
            {
                _targetElements.AddRange(elements);
            }
        }

        protected IEnumerable<TElement> GetTargetElements<TElement>()
        {
            return _targetElements.OfType<TElement>();
        }
        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers affect this element.
        /// ParameterElement overrides this method to read a different collection.
        /// </summary>
        public virtual List<ICartographyElement> GetSourceElements()
        {
            return _sourceElements;
        }

        /// <summary>
        /// Uses the element's equality, which is by reference unless its type overrides Equals. It
        /// always checks the source list, even where GetSourceElements is overridden.
        /// </summary>
        public bool ContainsSourceElement(ICartographyElement element)
        {
            return _sourceElements.Contains(element);
        }

        /// <summary>
        /// Also the live list: targets added through any typed setter appear here.
        /// </summary>
        public List<ICartographyElement> GetTargetElements()
        {
            return _targetElements;
        }

        public bool ContainsTargetElement(ICartographyElement element)
        {
            return _targetElements.Contains(element);
        }

        /// <summary>
        /// Returns the neutral list filled by AddNeutralElement.
        /// </summary>
        public List<ICartographyElement> GetNeutralElements()
        {
            return _neutralElements;
        }


        /// <summary>
        /// Setters append. Assigning [t1] twice leaves t1 in the target list twice, and this getter
        /// then returns two entries.
        /// </summary>
        [DataMember]
        public List<TreatmentElement> Treatments
        {
            get => GetTargetElements<TreatmentElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<PackageElement> Package
        {
            get => GetTargetElements<PackageElement>().ToList();
            set => AddTargetElements(value);
        }

        /// <summary>
        /// Reads the base element collection, not the source or target lists, so these datasets are
        /// separate from SourceDataset and TargetDataset.
        /// </summary>
        [DataMember]
        public List<DatasetElement> Datasets
        {
            get => GetElements<DatasetElement>().ToList();
            set => AddElements(value);
        }

        [DataMember]
        public List<FileElement> Files
        {
            get => GetTargetElements<FileElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<TransformationElement> TargetTransformations
        {
            get => GetTargetElements<TransformationElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<DatasetElement> SourceDataset
        {
            get => GetSourceElements<DatasetElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<DatasetElement> TargetDataset
        {
            get => GetTargetElements<DatasetElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<TableElement> SourceTables
        {
            get => GetSourceElements<TableElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<TableElement> TargetTables
        {
            get => GetTargetElements<TableElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<ViewElement> SourceViews
        {
            get => GetSourceElements<ViewElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<ViewElement> TargetViews
        {
            get => GetTargetElements<ViewElement>().ToList();
            set => AddTargetElements(value);
        }
    }
}
