/*
 * Groups category structures of a chosen type and searches across all their fields. A field can be
 * found by name ignoring case or by the domain id flag, and the category that contains a given
 * field can be looked up.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Criteria.Meta;

namespace CalreVik.BLL.Services.Common.Structure
{
    public abstract class MetadataStructureBase<TFieldCategoryStructureBase> where TFieldCategoryStructureBase : IFieldCategoryStructure
    {
        protected MetadataStructureBase()
        {
            FieldCategories = new List<TFieldCategoryStructureBase>();
        }

        public IEnumerable<TFieldCategoryStructureBase> FieldCategories { get; }

        /// <summary>
        /// This cast works only because the constructor stores a List. Categories keep their
        /// insertion order, which decides the first match each search returns.
        /// </summary>
        public void AddCategory(TFieldCategoryStructureBase category)
        {
            ((List<TFieldCategoryStructureBase>)FieldCategories).Add(category);
        }

        public IEnumerable<Field> AllFields()
        {
            return FieldCategories.SelectMany(f => f.Fields);
        }

        public Field FindField(string fieldName)
        {
            // A name matches regardless of case, so "CustomerId" finds "customerid". Null is
            // returned when nothing matches.
            return AllFields().FirstOrDefault(f => string.Equals(f.InternalName, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        public TFieldCategoryStructureBase FindRelatedCategory(Field field)
        {
            return FieldCategories.FirstOrDefault(c => c.Fields.Contains(field));
        }

        public Field FindDomainField()
        {
            return AllFields().FirstOrDefault(f => f.IsDomainIdField);
        }
    }
}
