/*
 * Declares making a field value from a field, a string value and a user.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IFieldValuesSeedingOperations {

        FieldValuesRecord MakeFieldValue(FieldsRecord field, string value, UsersRecord user);
    }

}
