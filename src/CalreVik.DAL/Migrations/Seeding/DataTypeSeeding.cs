/*
 * Seeds sixteen data type records, each with a French and an English translation. Every step calls
 * GetOrCreateDataType with an internal name and a description. It then passes the returned record
 * to CreateTranslation, which keys the translation by that record's InternalName. A third boolean
 * argument is passed for four of the types and left out for the other twelve. No step depends on
 * another, because none of them reads a record returned by an earlier step.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class DataTypeSeeding : DataSeedingBase
    {
        /// <summary>
        /// Creates or returns the data type records whose InternalName values become the
        /// translation keys.
        /// </summary>
        private readonly IDataTypeSeedingOperations _dataTypeOperations;
        /// <summary>
        /// Receives one translation call per data type through CreateTranslation.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        public DataTypeSeeding(
            CalreVikContextProvider contextProvider,
            IDataTypeSeedingOperations dataTypeOperations,
            ITranslationSeedingOperations translationSeedingOperations
        ) : base(contextProvider)
        {
            this._dataTypeOperations = dataTypeOperations;
            this._translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // The internal name is what becomes the translation key; the French and English labels
            // are only the text stored against it.
            DataTypesRecord dataTypeString = this._dataTypeOperations.GetOrCreateDataType("String", "String fields");
            this.CreateTranslation(dataTypeString, "Chaîne de caractères", "String", "Champ de type chaîne de caractères", "String field");

            DataTypesRecord dataTypeMultilineText = this._dataTypeOperations.GetOrCreateDataType("MultilineText", "Multiline text field");
            this.CreateTranslation(dataTypeMultilineText, "Texte multi ligne", "Multi line text", "Champ de type texte multi ligne", "Multi line field");

            DataTypesRecord dataTypeRichMultiline = this._dataTypeOperations.GetOrCreateDataType("RichMultilineText", "Multiline text field with rich text editor");
            this.CreateTranslation(dataTypeRichMultiline, "Texte multi ligne riche", "Rich multi line text", "Champ de type texte multi ligne riche (avec balise html)",
                "Rich multi line field (with html tag)");

            DataTypesRecord dataTypeBoolean = this._dataTypeOperations.GetOrCreateDataType("Boolean", "Boolean fields");
            this.CreateTranslation(dataTypeBoolean, "Booléen", "Boolean", "Champ booléen", "Boolean field");

            // The internal name 'LongInteger' is labelled 'Nombre'/'Number', and 'Decimal' below
            // is labelled 'Numérique'/'Numeric'. The labels therefore do not match the internal
            // names.
            DataTypesRecord dataTypeNumber = this._dataTypeOperations.GetOrCreateDataType("LongInteger", "Integers (64 bits) fields");
            this.CreateTranslation(dataTypeNumber, "Nombre", "Number", "Champ nombre", "Number field");

            DataTypesRecord dataTypeDecimal = this._dataTypeOperations.GetOrCreateDataType("Decimal", "Decimal (128 bits) fields");
            this.CreateTranslation(dataTypeDecimal, "Numérique", "Numeric", "Champ numérique", "Numeric field");


            DataTypesRecord dataTypeDate = this._dataTypeOperations.GetOrCreateDataType("Date", "Date field");
            this.CreateTranslation(dataTypeDate, "Date", "Date", "Champ Date", "Date field");

            DataTypesRecord dataTypeTime = this._dataTypeOperations.GetOrCreateDataType("Time", "Time field");
            this.CreateTranslation(dataTypeTime, "Heure", "Time", "Champ heure", "Time field");

            DataTypesRecord dataTypeDateTime = this._dataTypeOperations.GetOrCreateDataType("DateTime", "DateTime field");
            this.CreateTranslation(dataTypeDateTime, "Date:Heure", "DateTime", "Champ Date:heure", "DateTime field");

            DataTypesRecord dataTypePredefinedList = this._dataTypeOperations.GetOrCreateDataType("PredefinedList", "Predefined list");
            this.CreateTranslation(dataTypePredefinedList, "Liste prédéfinie", "Predefined list", "Champ liste prédéfinie", "Predefined list field");


            // Icon is the first type to pass true as the third argument. ProtectedString, Json and
            // Url also pass it, while the remaining twelve types omit it.
            DataTypesRecord dataTypeIcon = this._dataTypeOperations.GetOrCreateDataType("Icon", "Icon", true);
            this.CreateTranslation(dataTypeIcon, "Icône", "Icon", "Champ icône", "Icon field");

            DataTypesRecord dataTypeProtectedString = this._dataTypeOperations.GetOrCreateDataType("ProtectedString", "Protected string data type (for example password).", true);
            this.CreateTranslation(dataTypeProtectedString, "Texte crypté", "Encrypted text", "Champ texte crypté", "Encrypted text field");

            DataTypesRecord dataTypeFileAttachment = this._dataTypeOperations.GetOrCreateDataType("FileAttachment", "File attachment data type");
            this.CreateTranslation(dataTypeFileAttachment, "Fichier en pièce jointe", "Attachment files", "Champ pièce jointe", "attachment file field");

            DataTypesRecord dataTypeJson = this._dataTypeOperations.GetOrCreateDataType("Json", "Json data type", true);
            // Json uses the same text for both labels and both descriptions.
            this.CreateTranslation(dataTypeJson, "Json", "Json", "Json", "Json");

            DataTypesRecord dataTypeReferenceField = this._dataTypeOperations.GetOrCreateDataType("ReferenceField", "Json data type");
            this.CreateTranslation(dataTypeReferenceField, "Champ d'un parent", "Parent's field", "Champ d'une instance de métadonnée parent", "Field of a parent metadata instance");

            DataTypesRecord dataTypeUrl = this._dataTypeOperations.GetOrCreateDataType("Url", "Url data type", true);
            this.CreateTranslation(dataTypeUrl, "Url", "Url", "Champ Url", "Url Field");
        }

        /// <summary>
        /// Both description parameters default to null, but every call in this class supplies all
        /// four strings.
        /// </summary>
        private void CreateTranslation(DataTypesRecord domain, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            this._translationSeedingOperations.CreateTranslationForEntity(domain, domain.InternalName, french, english, frenchDescription, englishDescription);
        }

        #region Dependency

        public override int Priority => 60000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
