/*
 * Declares access to field data types: a generic get-or-create and a lookup by name, plus one
 * parameterless accessor per built-in kind such as boolean, string, dates, icons, lists,
 * attachments, JSON and URL.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IDataTypeSeedingOperations {

        /// <summary>
        /// internalDataTypes is false whenever a caller omits it.
        /// </summary>
        DataTypesRecord GetOrCreateDataType(string name, string internalDescription, bool internalDataTypes = false);

        DataTypesRecord BooleanFieldType();

        DataTypesRecord StringFieldType();

        DataTypesRecord IntegerFieldType();

        DataTypesRecord DecimalFieldType();

        DataTypesRecord DateFieldType();

        DataTypesRecord TimeFieldType();

        DataTypesRecord DateTimeFieldType();

        DataTypesRecord MultiLineFieldType();

        DataTypesRecord RichMultiLineFieldType();

        DataTypesRecord IconFieldType();

        DataTypesRecord ProtectedStringFieldType();

        DataTypesRecord GetDataType(string name);

        DataTypesRecord PredefinedListFieldType();

        DataTypesRecord AttachmentFieldType();

        DataTypesRecord JsonType();

        DataTypesRecord UrlType();
    }

}
