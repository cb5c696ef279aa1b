/*
 * Checks that FieldValueValueEqualityComparer treats two values as equal only when field, language
 * and text all match, with case counting in the text, and never when one side is null. Values are
 * built through the same mapper used for database rows.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Model;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    public class FieldValueRulesTests
    {
        // Values are read the way they come from the database, through their mapper.
        private static FieldValue Value(long fieldId, long? languageId, string value) =>
            new FieldValuesRecordDALToBLLMapper(null).Map(new FieldValuesRecord { FieldId = fieldId, LanguageId = languageId, Value = value, CreationTime = System.DateTime.UtcNow });

        [Fact]
        public void A_value_equal_to_the_stored_one_is_no_change()
        {
            var comparer = new FieldValueValueEqualityComparer();

            Assert.True(comparer.Equals(Value(4, 1, "Customers"), Value(4, 1, "Customers")));
            // Equal values must give equal hash codes. Otherwise hash-based sets and dictionaries
            // that use this comparer would miss matches.
            Assert.Equal(comparer.GetHashCode(Value(4, 1, "Customers")), comparer.GetHashCode(Value(4, 1, "Customers")));
        }

        [Fact]
        public void Case_language_and_field_all_make_a_change()
        {
            var comparer = new FieldValueValueEqualityComparer();
            var stored = Value(4, 1, "Customers");

            Assert.False(comparer.Equals(Value(4, 1, "customers"), stored));
            Assert.False(comparer.Equals(Value(4, 2, "Customers"), stored));
            Assert.False(comparer.Equals(Value(5, 1, "Customers"), stored));
            // A null value must give false rather than an exception.
            Assert.False(comparer.Equals(null, stored));
        }
    }
}
