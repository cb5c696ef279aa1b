/*
 * Holds one field category together with the fields gathered under it. AddField appends to the
 * list the constructor creates, which Fields exposes only as an enumerable.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Common.Structure
{
    public class FieldCategoryStructureBase : IFieldCategoryStructure
    {
        public FieldCategoryStructureBase()
        {
            Fields = new List<Field>();
        }

        public FieldCategory FieldCategory { get; set; }

        public IEnumerable<Field> Fields { get; }

        public void AddField(Field field)
        {
            ((List<Field>) Fields).Add(field);
        }

    }
}
