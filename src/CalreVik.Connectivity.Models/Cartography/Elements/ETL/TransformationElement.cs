/*
 * Models one transformation step in lineage. It links source and target elements such as columns,
 * tables, views, datasets, files, stored procedures and other transformations. AddSource and
 * AddTarget route each element into the inherited source or target list by its runtime type, and
 * the typed properties read those lists back. Nested transformations are kept apart in the base
 * element collection, and they are what GetChildElements returns.
 */
using System.Runtime.Serialization;

using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.Models.Cartography.Elements.ETL
{
    [DataContract]
    public class TransformationElement : EtlElementBase, IHasChildElements
    {
        [DataMember]
        public DatasetElement Dataset { get; set; }
        [DataMember]
        public TreatmentElement Treatment { get; set; }
        [DataMember]
        public string TypeOfTreatment { get; set; }
        [DataMember]
        public string Path { get; set; }
        /// <summary>
        /// Not a DataMember, unlike the expression fields, so it is not serialized.
        /// </summary>
        public string TargetColumn { get; set; }
        [DataMember]
        public string ExpressionColumn { get; set; }
        [DataMember]
        public string ExpressionFilter { get; set; }
        [DataMember]
        public string ExpressionJoin { get; set; }

        /// <summary>
        /// Uses exact type checks for six types, so a subclass of any of them is dropped, while the
        /// StoredProcedureElement test also accepts its subclasses. Any other element, including
        /// null, is ignored without error.
        /// </summary>
        public void AddTarget(CartographyElementBase cartographyElementBase)
        {
            if (cartographyElementBase is null) return;
            if (cartographyElementBase.GetType() == typeof(DatasetElement))
                AddTargetElement((DatasetElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(TableElement))
                AddTargetElement((TableElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(ViewElement))
                AddTargetElement((ViewElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(ColumnElement))
                AddTargetElement((ColumnElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(TransformationElement))
                AddTargetElement((TransformationElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(FileElement))
                AddTargetElement((FileElement)cartographyElementBase);
            if (cartographyElementBase is StoredProcedureElement spe)
                AddTargetElement(spe);
        }

        /// <summary>
        /// Same routing as AddTarget, but into the source list. Example: AddSource(table), where
        /// table's runtime type is TableElement, passes the second check and lands in the source
        /// list. It then shows up in SourceTables and GetSourceElements. A FunctionElement fails
        /// the first six checks and is stored only if it is also a StoredProcedureElement.
        /// </summary>
        public void AddSource(CartographyElementBase cartographyElementBase)
        {
            if (cartographyElementBase is null) return;
            if (cartographyElementBase.GetType() == typeof(DatasetElement))
                AddSourceElement((DatasetElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(TableElement))
                AddSourceElement((TableElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(ViewElement))
                AddSourceElement((ViewElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(ColumnElement))
                AddSourceElement((ColumnElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(TransformationElement))
                AddSourceElement((TransformationElement)cartographyElementBase);
            if (cartographyElementBase.GetType() == typeof(FileElement))
                AddSourceElement((FileElement)cartographyElementBase);
            if (cartographyElementBase is StoredProcedureElement spe)
                AddSourceElement(spe);
        }

        /// <summary>
        /// A null collection throws when enumerated, unlike AddSourceElements. Null items inside it
        /// are skipped by AddSource.
        /// </summary>
        public void AddSources(IEnumerable<CartographyElementBase> cartographyElementBases)
        {
            foreach (var element in cartographyElementBases)
            {
                AddSource(element);
            }
        }

        /// <summary>
        /// The setter appends directly with AddSourceElements, bypassing the type routing in
        /// AddSource.
        /// </summary>
        [DataMember]
        public List<ColumnElement> SourceColumns
        {
            get => GetSourceElements<ColumnElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<ColumnElement> TargetColumns
        {
            get => GetTargetElements<ColumnElement>().ToList();
            set => AddTargetElements(value);
        }

        /// <summary>
        /// Reads the source list, so these differ from TargetTransformations in the base class and
        /// from ChildTransformations.
        /// </summary>
        [DataMember]
        public List<TransformationElement> SourceTransformations
        {
            get => GetSourceElements<TransformationElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<StoredProcedureElement> SourceStoredProcedure
        {
            get => GetSourceElements<StoredProcedureElement>().ToList();
            set => AddSourceElements(value);
        }

        [DataMember]
        public List<StoredProcedureElement> TargetStoredProcedure
        {
            get => GetTargetElements<StoredProcedureElement>().ToList();
            set => AddTargetElements(value);
        }

        [DataMember]
        public List<TransformationElement> ChildTransformations
        {
            get => GetElements<TransformationElement>().ToList();
            set => AddElements(value);
        }

        /// <summary>
        /// Returns a new list, so adding to it does not change the stored child transformations.
        /// </summary>
        public List<ICartographyElement> GetChildElements() => new(ChildTransformations);
    }
}
