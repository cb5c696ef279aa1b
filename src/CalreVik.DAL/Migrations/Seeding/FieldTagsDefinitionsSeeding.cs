/*
 * Seeds eight field tag definitions, each with French and English labels and descriptions, as one
 * step of a seeding run driven by DataSeedingBase. InnerExecute follows a fixed sequence. For each
 * tag it asks the field-tag operations for a record, passing a dotted or plain name, an English
 * label, a null argument, a calculated flag and a freshly built list of data-type records. It then
 * hands that record to CreateTranslation, which forwards the record, its InternalName and the four
 * strings to the translation operations. The three injected operation objects and one reused local
 * record variable are the only state the steps share.
 */
using System.Collections.Generic;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding;

/// <summary>
/// Fits into DataSeedingBase by overriding InnerExecute, Priority and Category. The constructor
/// hands the context provider to the base class, and InnerExecute is protected, so code outside the
/// class hierarchy cannot call it directly.
/// </summary>
public class FieldTagsDefinitionsSeeding : DataSeedingBase
{
    /// <summary>
    /// Used only inside CreateTranslation, which makes every translation call in this class go
    /// through one argument layout.
    /// </summary>
    private readonly ITranslationSeedingOperations _translationSeedingOperations;
    /// <summary>
    /// Each GetOrCreateFieldTagsDefinitions call returns the record that the following
    /// CreateTranslation call attaches its text to.
    /// </summary>
    private readonly IFieldTagsDefinitionsOperations _fieldTagsDefinitionsOperations;
    /// <summary>
    /// Its methods are called again for every tag, so each definition gets its own new list of
    /// data-type records rather than a shared one.
    /// </summary>
    private readonly IDataTypeSeedingOperations _dataTypeSeedingOperations;

    /// <summary>
    /// The dependencies are stored exactly as passed, with no null checks, so a null dependency
    /// only shows up when InnerExecute first uses it.
    /// </summary>
    public FieldTagsDefinitionsSeeding(CalreVikContextProvider contextProvider,
        ITranslationSeedingOperations translationSeedingOperations,
        IFieldTagsDefinitionsOperations fieldTagsDefinitionsOperations,
        IDataTypeSeedingOperations dataTypeSeedingOperations)
        : base(contextProvider)
    {
        _translationSeedingOperations = translationSeedingOperations;
        _fieldTagsDefinitionsOperations = fieldTagsDefinitionsOperations;
        _dataTypeSeedingOperations = dataTypeSeedingOperations;
    }

    /// <summary>
    /// Each block pairs one definition call with one translation call. The translation must come
    /// after its definition because it needs the returned record and reads its InternalName. The
    /// one local variable is overwritten in every block, so moving a CreateTranslation below a
    /// later definition call would attach that text to the wrong tag.
    /// </summary>
    protected override void InnerExecute()
    {
        // The four CurrentUser tags and the three current date and time tags pass calculated:
        // true. Every CurrentUser tag accepts exactly the same three types: string, multi-line and
        // rich multi-line.
        var fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentUser.LastName",
                                                                      "Current user last name",
                                                                      null,
                                                                      calculated: true, 
                                                                      new List<DataTypesRecord>{
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                                          _dataTypeSeedingOperations.RichMultiLineFieldType(),
                                                                      });
        // Arguments run French label, English label, French description, English description. Here
        // each description repeats its label, so both languages get identical label and
        // description text.
        CreateTranslation(fieldCategoriesRecord, 
                          "Nom utilisateur courant", 
                          "Current user last name",
                          "Nom utilisateur courant", 
                          "Current user last name");

        // Same call shape and same three text types as the last-name block; only the name and
        // label strings change.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentUser.FirstName",
                                                                      "Current user first name",
                                                                      null,
                                                                      calculated: true,
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // The French label and description are the same string, as are the English ones.
        CreateTranslation(fieldCategoriesRecord,
                          "Prénom utilisateur courant",
                          "Current user first name",
                          "Prénom utilisateur courant",
                          "Current user first name");

        // Login uses the same three text types as the other CurrentUser tags.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentUser.Login",
                                                                      "Current user login",
                                                                      null,
                                                                      calculated: true,
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // Unlike the blocks above, this one passes a French description that differs from the
        // French label; the English pair is still identical.
        CreateTranslation(fieldCategoriesRecord,
                          "Login utilisateur courant",
                          "Current user login",
                          "Login de l'utilisateur courant'",
                          "Current user login");

        // Mail uses the same three text types as the other CurrentUser tags.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentUser.Mail",
                                                                      "Email current user",
                                                                      null,
                                                                      calculated: true,
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // The English label here puts the word order as given in the definition call, and the same
        // string is reused as its description.
        CreateTranslation(fieldCategoriesRecord,
                          "Email utilisateur courant",
                          "Email current user",
                          "Email utilisateur courant",
                          "Email current user");

        // The date, time and date-time tags each list their own specific type first and then add
        // the same three text types, giving four types per tag instead of three.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentDate",
                                                                      "Current date",
                                                                      null,
                                                                      calculated: true,
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.DateFieldType(),
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // Label and description strings match in both languages.
        CreateTranslation(fieldCategoriesRecord,
                          "Date courante",
                          "Current date",
                          "Date courante",
                          "Current date");

        // TimeFieldType takes the place that DateFieldType has in the previous block; the three
        // text types that follow are unchanged.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentTime",
                                                                      "Current time",
                                                                      null,
                                                                      calculated: true,
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.TimeFieldType(),
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // Label and description strings match in both languages.
        CreateTranslation(fieldCategoriesRecord,
                          "Heure courante",
                          "Current time",
                          "Heure courante",
                          "Current time");

        // DateTimeFieldType leads this list, followed by the same three text types.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("CurrentDateTime",
                                                                      "Current datetime",
                                                                      null,
                                                                      calculated: true, 
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.DateTimeFieldType(),
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // Label and description strings match in both languages.
        CreateTranslation(fieldCategoriesRecord,
                          "Date+Heure courante",
                          "Current datetime",
                          "Date+Heure courante",
                          "Current datetime");

        // Metadata.Id is the only tag here with calculated: false. It is also the only one that
        // accepts numeric types: decimal and integer next to string and the two multi-line types,
        // five types in all.
        fieldCategoriesRecord = _fieldTagsDefinitionsOperations.GetOrCreateFieldTagsDefinitions("Metadata.Id",
                                                                      "Metadata Id",
                                                                      null,
                                                                      calculated: false, 
                                                                      new List<DataTypesRecord>
                                                                      {
                                                                          _dataTypeSeedingOperations.StringFieldType(),
                                                                          _dataTypeSeedingOperations.DecimalFieldType(),
                                                                          _dataTypeSeedingOperations.IntegerFieldType(),
                                                                          _dataTypeSeedingOperations.MultiLineFieldType(),
                                                                          _dataTypeSeedingOperations.RichMultiLineFieldType()
                                                                      });
        // As with login, the French description is longer than the French label, while the English
        // label and description stay identical.
        CreateTranslation(fieldCategoriesRecord,
                          "Identifiant métadonnée",
                          "Metadata Id",
                          "Identifiant de la métadonnée",
                          "Metadata Id");
    }
        
    /// <summary>
    /// Keeps each block to four strings. The record itself and its InternalName are passed
    /// together, and the last two arguments are always null from this class.
    /// </summary>
    private void CreateTranslation(FieldTagsDefinitionsRecord fieldCategoriesRecord, string french, 
                                   string english, string frenchDescription, string englishDescription)
    {
        _translationSeedingOperations.CreateTranslationForEntity(fieldCategoriesRecord, 
                                                                 fieldCategoriesRecord.InternalName,
                                                                 french, english, 
                                                                 frenchDescription, englishDescription, 
                                                                 null, null);
    }

    /// <summary>
    /// A fixed value exposed to DataSeedingBase through the override. Changing it alters only what
    /// the base class receives here.
    /// </summary>
    public override int Priority => 50000;
    /// <summary>
    /// Places this seeding class in the Entities category that the base class reads.
    /// </summary>
    public override SeedingClassCategories Category => SeedingClassCategories.Entities;
}
