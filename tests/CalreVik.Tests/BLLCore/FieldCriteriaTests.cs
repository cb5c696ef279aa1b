/*
 * Checks the predicate built by FieldCriteria against four fields held in memory. Fields are
 * selected by metadata type id, by association definition id, and by a field name combined with
 * the main-label flag.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    public class FieldCriteriaTests
    {
        private static Field NewField(string name, long? metadataTypeId, long? associationDefinitionId, bool isMainLabel = false)
        {
            // Fields are built without their services: the criteria only read plain properties.
            var field = (Field)RuntimeHelpers.GetUninitializedObject(typeof(Field));
            // The name set here is what the assertions read back through InternalName.
            field.SetInternalFields(name);
            field.MetadataTypeId = metadataTypeId;
            field.AssociationDefinitionId = associationDefinitionId;
            field.IsMainLabel = isMainLabel;
            return field;
        }

        /// <summary>
        /// Id 1 is used both by a metadata type (the first two fields) and by an association
        /// definition (the last field), so the second test can tell the two kinds apart. Each of
        /// the two types has a main-label field named Name.
        /// </summary>
        private static readonly Field[] Fields =
        {
            NewField("Name", 1, null, isMainLabel: true),
            NewField("Description", 1, null),
            NewField("Name", 2, null, isMainLabel: true),
            NewField("Weight", null, 1),
        };

        [Fact]
        public void The_fields_of_a_metadata_type_are_selected_by_its_id()
        {
            var criteria = new FieldCriteria(new FieldAssociableElement(1, FieldAssociableElementTypes.MetadataType, "Table"));

            var selected = Fields.Where(criteria.WherePredicate()).ToList();

            // Sequence equality also checks order, which Where keeps from the array.
            Assert.Equal(new[] { "Name", "Description" }, selected.Select(f => f.InternalName));
            Assert.All(selected, f => Assert.Equal(1, f.MetadataTypeId));
        }

        [Fact]
        public void An_association_definition_selects_its_fields_and_not_those_of_the_type_with_the_same_id()
        {
            var criteria = new FieldCriteria(new FieldAssociableElement(1, FieldAssociableElementTypes.AssociationDefinition, string.Empty));

            // Only Weight passes, although both type 1 fields also carry id 1.
            Assert.Equal(new[] { "Weight" }, Fields.Where(criteria.WherePredicate()).Select(f => f.InternalName));
        }

        [Fact]
        public void Name_and_main_label_conditions_add_up_and_names_ignore_case()
        {
            var criteria = new FieldCriteria(new FieldAssociableElement(2, FieldAssociableElementTypes.MetadataType, "View"), null, "NAME") { IsMainLabel = true };

            var selected = Fields.Where(criteria.WherePredicate()).ToList();

            // Type 1 also has a main-label Name, so a single result shows that the type id still
            // applies together with the name and label conditions.
            Assert.Single(selected);
            Assert.Equal(2, selected[0].MetadataTypeId);
        }
    }
}
