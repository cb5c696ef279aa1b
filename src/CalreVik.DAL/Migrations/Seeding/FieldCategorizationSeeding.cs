/*
 * Seeds field categories and field definitions, with French and English translations, for metadata
 * types and association definitions. InnerExecute first loads shared records into private fields:
 * data types, metadata types, a neutral link termination and two association definitions. It then
 * stores the two field categories, and only after that creates fields, because every field
 * creation reads those fields. Each field is built with MakeFieldInstance and passed to
 * GetOrCreateField. Its translation is written only when the result's Operation is not Update.
 * Predefined-list fields are also linked to a value list through field domain properties.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Seeding step whose private record fields act as shared state between phases; they are null
    /// until InnerExecute's loading and category steps have run, so the public CreateSpecificFields
    /// methods depend on that order too.
    /// </summary>
    public class FieldCategorizationSeeding : DataSeedingBase
    {
        /// <summary>
        /// Category used for user-facing fields (name, description, type-specific fields, comments,
        /// thresholds); assigned in CreateFieldCategories.
        /// </summary>
        private FieldCategoriesRecord _simpleCategory;

        /// <summary>
        /// Category used for domain, URL and quality value/date fields; assigned in
        /// CreateFieldCategories.
        /// </summary>
        private FieldCategoriesRecord _internalCategory;

        /// <summary>
        /// Data type records fetched once in LoadDataTypes and reused for every field;
        /// IsTranslatable inspects their InternalName.
        /// </summary>
        private DataTypesRecord _dataTypeBool;
        private DataTypesRecord _dataTypeDateTime;
        private DataTypesRecord _dataTypeString;
        private DataTypesRecord _dataTypeInt;
        private DataTypesRecord _dataTypeDate;
        private DataTypesRecord _dataTypeDecimal;
        private DataTypesRecord _dataTypePredefinedList;
        private DataTypesRecord _dataTypeAttachment;
        private DataTypesRecord _dataTypeMultilineText;
        private DataTypesRecord _dataTypeRichMultilineText;

        /// <summary>
        /// Metadata type records looked up by internal name in LoadMetadataTypes;
        /// _applicationInformations, _controls and _campaigns feed LoadAssociationDefinitions.
        /// </summary>
        private MetadataTypesRecord _informations;
        private MetadataTypesRecord _applicationInformations;
        private MetadataTypesRecord _campaigns;
        private MetadataTypesRecord _controls;

        /// <summary>
        /// Single termination reused for both ends of the binary association and for all three
        /// elements of the three-element one.
        /// </summary>
        private AssociationLinkTerminationsRecord _terminationNeutral;

        /// <summary>
        /// Two-ended association between controls and application information; receives the
        /// threshold fields.
        /// </summary>
        private AssociationDefinitionsRecord _controlApplicationInformation;
        /// <summary>
        /// Three-element association (application information, controls, campaigns); receives the
        /// quality value, date and comment fields.
        /// </summary>
        private AssociationDefinitionsRecord _applicationInformationDataQuality;

        /// <summary>
        /// Injected operation services; the constructor stores them as given, without null checks.
        /// </summary>
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly IFieldCategorizationSeedingOperations _fieldCategorizationOperation;
        private readonly IFieldSeedingOperations _fieldSeedingOperations;
        private readonly IDataTypeSeedingOperations _dataTypeOperations;
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        private readonly IAssociationDefinitionsSeedingOperations _associationDefinitionOperations;
        private readonly IAssociationParametersSeedingOperations _associationParametersOperations;
        private readonly IValueListSeedingOperations _valueListSeedingOperations;
        private readonly IFieldDomainPropertiesSeedingOperations _fieldDomainPropertiesSeedingOperations;
        /// <summary>
        /// Takes the context provider for the base class plus one operations service per kind of
        /// record this seeding touches.
        /// </summary>
        public FieldCategorizationSeeding(CalreVikContextProvider contextProvider, ITranslationSeedingOperations translationSeedingOperations, IFieldCategorizationSeedingOperations fieldCategorizationOperation, IFieldSeedingOperations fieldSeedingOperations, IDataTypeSeedingOperations dataTypeOperations, IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations, IAssociationDefinitionsSeedingOperations associationDefinitionOperations, IAssociationParametersSeedingOperations associationParametersOperations, IValueListSeedingOperations valueListSeedingOperations, IFieldDomainPropertiesSeedingOperations fieldDomainPropertiesSeedingOperations)
            : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
            _fieldCategorizationOperation = fieldCategorizationOperation;
            _fieldSeedingOperations = fieldSeedingOperations;
            _dataTypeOperations = dataTypeOperations;
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
            _associationDefinitionOperations = associationDefinitionOperations;
            _associationParametersOperations = associationParametersOperations;
            _valueListSeedingOperations = valueListSeedingOperations;
            _fieldDomainPropertiesSeedingOperations = fieldDomainPropertiesSeedingOperations;
        }

        /// <summary>
        /// Phases must run in this order: loading fills the record fields, categories must exist
        /// before fields reference them, and association fields need the association definitions
        /// loaded here.
        /// </summary>
        protected override void InnerExecute()
        {
            // Chargement des entités avant la categorie de métadonnée
            LoadEntities();
            // Without this step before field creation, _simpleCategory and _internalCategory would
            // still be null when passed to MakeFieldInstance and the field helpers.
            CreateFieldCategories();
            CreateMetadataTypesFields();
            // Runs last; both the description loop and the data quality fields rely on the
            // association definitions and categories set earlier.
            CreateAssociationDefinitionFields();
        }

        private void CreateFieldCategories()
        {
            // The General category is requested with two extra arguments (false, 100), while
            // Internal below uses the shorter overload.
            var simpleResult = _fieldCategorizationOperation.GetOrCreateFieldCategory("General", "getting simplistic information", false, 100);
            // Translation is added only if the call above did not report an Update operation; see
            // CreateTranslationFieldCategory.
            CreateTranslationFieldCategory(simpleResult, "Général", "General", "Obtention d'informations simplistes", "getting simplistic information");
            _simpleCategory = simpleResult.FieldCategory;

            var internalResult = _fieldCategorizationOperation.GetOrCreateFieldCategory("Internal", "getting internal information");
            CreateTranslationFieldCategory(internalResult, "Interne", "Internal", "Obtention d'informations internes", "getting internal informations");
            _internalCategory = internalResult.FieldCategory;
        }

        /// <summary>
        /// Charge les instances de 
        /// "Type de donnée", 
        /// "Type de métadonnée", 
        /// "Terminaison d'association",
        /// "Définition d'association" 
        /// </summary>
        private void LoadEntities()
        {
            // Termination and metadata types must load before LoadAssociationDefinitions, which
            // passes _controls, _applicationInformations, _campaigns and _terminationNeutral to
            // the lookups.
            LoadDataTypes();
            LoadMetadataTypes();
            LoadLinkTerminations();
            LoadAssociationDefinitions();
        }

        /// <summary>
        /// Charge les instances des types de données
        /// </summary>
        private void LoadDataTypes()
        {
            // Each accessor returns a record that later selects the field's data type; the
            // MultiLine and RichMultiLine ones back IsTranslatable's true cases only through their
            // InternalName.
            _dataTypeBool = _dataTypeOperations.BooleanFieldType();
            _dataTypeDateTime = _dataTypeOperations.DateTimeFieldType();
            _dataTypeString = _dataTypeOperations.StringFieldType();
            _dataTypeInt = _dataTypeOperations.IntegerFieldType();
            _dataTypeDate = _dataTypeOperations.DateFieldType();
            _dataTypeDecimal = _dataTypeOperations.DecimalFieldType();
            _dataTypePredefinedList = _dataTypeOperations.PredefinedListFieldType();
            _dataTypeAttachment = _dataTypeOperations.AttachmentFieldType();
            _dataTypeMultilineText = _dataTypeOperations.MultiLineFieldType();
            _dataTypeRichMultilineText = _dataTypeOperations.RichMultiLineFieldType();
        }

        /// <summary>
        /// Charge les instances des métadonnées
        /// </summary>
        private void LoadMetadataTypes()
        {
            // Records are looked up by internal name string; a name that does not match leaves the
            // field with whatever GetMetadataType returns.
            _informations = _metadataCategorizationSeedingOperations.GetMetadataType("Informations");
            _applicationInformations = _metadataCategorizationSeedingOperations.GetMetadataType("ApplicationInformation");

            _campaigns = _metadataCategorizationSeedingOperations.GetMetadataType("Campaigns");
            _controls = _metadataCategorizationSeedingOperations.GetMetadataType("Controls");
        }

        /// <summary>
        /// Charge les instances des terminaisons de liens sur les associations
        /// </summary>
        private void LoadLinkTerminations()
        {
            // Neutral is the only termination loaded; every association lookup below uses it.
            _terminationNeutral = _associationParametersOperations.GetAssociationLinkTermination("Neutral");
        }

        /// <summary>
        /// Charge les instances de définiton d'association
        /// </summary>
        private void LoadAssociationDefinitions()
        {
            // Association d'objectif qualité
            _controlApplicationInformation = _associationDefinitionOperations.GetAssociationDefinition(_controls, _applicationInformations, _terminationNeutral, _terminationNeutral);

            // Association de resultat de mesure
            var elements = new List<AssociationDefinitionElement>
            {
                new AssociationDefinitionElement(_applicationInformations, _terminationNeutral),
                new AssociationDefinitionElement(_controls, _terminationNeutral),
                new AssociationDefinitionElement(_campaigns, _terminationNeutral)
            };

            // Elements are listed as application information, controls, campaigns, each with the
            // neutral termination; this list describes the definition to look up.
            _applicationInformationDataQuality = _associationDefinitionOperations.GetAssociationDefinitionNElements(elements);
        }

        /// <summary>
        /// Création des différents champs des associations de définition
        /// </summary>
        private void CreateAssociationDefinitionFields()
        {
            // Description fields for ordinary associations first, then the data quality specific
            // fields.
            CreateRegularAssociationDefinitionFields();
            CreateDataQualityAssociationsFields();
        }

        private void CreateDataQualityAssociationsFields()
        {
            // Passes the binary control/application-information definition and the three-element
            // definition loaded earlier.
            CreateDataQualityAssociationFields(_controlApplicationInformation, _applicationInformationDataQuality);
        }

        /// <summary>
        /// Adds three fields on the three-element association (QualityValue, QualityDate, Comment)
        /// and three on the binary one (ThresholdValue, OptimumThresholdValue, ThresholdType), the
        /// last tied to a value list.
        /// </summary>
        private void CreateDataQualityAssociationFields(AssociationDefinitionsRecord metadataControl, AssociationDefinitionsRecord tripletAssociationDefinition)
        {
            //INSTANCE DES CHAMPS SUR LE TRIPLET
            //champ onglet
            var field = _fieldSeedingOperations.MakeFieldInstance(tripletAssociationDefinition, _internalCategory, "QualityValue", "Quality value", _dataTypeDecimal, true, false, true, true, null, true, true);
            // QualityValue is a decimal in the internal category; its long positional argument
            // list differs from the threshold fields, which use the short overload.
            var fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            // The last argument becomes the translation key suffix; with an id of 7 the key reads
            // "QualityValue" for "AssociationDefinitionId : 7".
            CreateTranslationFields(fieldResult, "Valeur", "Value", "Valeur de la qualité", "Quality value", "AssociationDefinitionId : " + tripletAssociationDefinition.AssociationDefinitionId);

            // champ date
            field = _fieldSeedingOperations.MakeFieldInstance(tripletAssociationDefinition, _internalCategory, "QualityDate", "Date of quality value", _dataTypeDateTime, false, false, true, true, null, true, true);
            // Set on the instance after MakeFieldInstance and before GetOrCreateField receives it,
            // so the flag is part of what is sent to GetOrCreateField.
            field.IsPartOfCompositeKey = true;
            fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            CreateTranslationFields(fieldResult, "Date valeur", "Value date", "Date de la valeur de la qualité", "Date of quality value", "AssociationDefinitionId : " + tripletAssociationDefinition.AssociationDefinitionId);

            // champ commentaire
            field = _fieldSeedingOperations.MakeFieldInstance(tripletAssociationDefinition, _simpleCategory, "Comment", "Comment", _dataTypeString, true, true);
            // Comment is a string in the simple category, built through a shorter overload with
            // two boolean arguments.
            fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            CreateTranslationFields(fieldResult, "Commentaire", "Comment", "Commentaire", "Comment", "AssociationDefinitionId : " + tripletAssociationDefinition.AssociationDefinitionId);

            // field threshold value :
            field = _fieldSeedingOperations.MakeFieldInstance(metadataControl, _simpleCategory, "ThresholdValue", "data quality threshold", _dataTypeDecimal);
            // Threshold fields attach to metadataControl, not to the triplet, so their translation
            // keys use that definition's id.
            fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            CreateTranslationFields(fieldResult, "Seuil admissible", "Allowable threshold", "Seuil admissible de la qualité de données", "data quality allowable threshold", "AssociationDefinitionId : " + metadataControl.AssociationDefinitionId);

            // field optimum threshold value :
            field = _fieldSeedingOperations.MakeFieldInstance(metadataControl, _simpleCategory, "OptimumThresholdValue", "data quality optimum threshold", _dataTypeDecimal);
            fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            CreateTranslationFields(fieldResult, "Seuil optimum", "Optimum threshold", "Seuil de la qualité de données optimum", "data quality optimum threshold", "AssociationDefinitionId : " + metadataControl.AssociationDefinitionId);

            //field threshold type :
            field = _fieldSeedingOperations.MakeFieldInstance(metadataControl, _simpleCategory, "ThresholdType", "data quality threshold type", _dataTypePredefinedList);
            fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            CreateTranslationFields(fieldResult, "Type de seuil", "Threshold type", "type du seuil de la qualité de données", "data quality threshold type", "AssociationDefinitionId : " + metadataControl.AssociationDefinitionId);

            // The value list is looked up or created under the key ThresholdType with translations
            // enabled.
            ValueListResult valueListResult = _valueListSeedingOperations.GetOrCreateValueList("ThresholdType", hasTranslations: true);
            // Links the value list to the ThresholdType field by id; the second argument is passed
            // as null.
            _fieldDomainPropertiesSeedingOperations.GetOrCreateFieldDomainProperties(valueListResult.ValueList.ValueListId, null, fieldId: fieldResult.Field.FieldId);
        }

        /// <summary>
        /// Gives every default association definition a Description field, except those flagged as
        /// data quality.
        /// </summary>
        private void CreateRegularAssociationDefinitionFields()
        {
            // DESCRIPTION POUR TOUTES LES ASSOCIATIONS
            foreach (var associationDefinition in _associationDefinitionOperations.GetDefaultAssociationDefinitions())
            {
                // Definitions with IsDataQuality set get no Description field here; their fields
                // come from CreateDataQualityAssociationFields.
                if (!associationDefinition.IsDataQuality)
                {
                    var fieldDescriptionResult = _fieldSeedingOperations.CreateDescriptionField(associationDefinition, _simpleCategory);
                    // Key suffix has no space after the colon, e.g. "Description" for
                    // "AssociationDefinitionId :7", unlike the data quality fields' format.
                    CreateTranslationFields(fieldDescriptionResult, "Description", "Description", "Description de la metadonnée", "Metadata Description", "AssociationDefinitionId :" + associationDefinition.AssociationDefinitionId);
                }
            }
        }

        /// <summary>
        /// Création des différents champs des métadonnées
        /// </summary>
        private void CreateMetadataTypesFields()
        {
            // Generic fields for every delivered metadata type run before the family-specific
            // ones.
            CreateRegularMetadataTypeFields();
            CreateMetadataTypeSpecificFields();
        }

        /// <summary>
        /// Walks families delivered with the application, then their categories, then their
        /// metadata types, adding four fields to each type; e.g. 2 families × 3 categories × 4
        /// types = 24 types and 96 fields.
        /// </summary>
        private void CreateRegularMetadataTypeFields()
        {
            // DOMAIN POUR TOUTES LES TYPAGES DE METADONNEES
            foreach (var family in _metadataCategorizationSeedingOperations.GetAllFamiliesDeliveredWithApplication())
            {
                foreach (MetadataCategoriesRecord categories in _metadataCategorizationSeedingOperations.GetCategories(family.MetadataFamilyId))
                {
                    foreach (MetadataTypesRecord metadataType in _metadataCategorizationSeedingOperations.GetMetadataTypes(categories.MetadataCategoryId))
                    {
                        // TAB "INVISIBLE" ON MDT TYPE FIELD
                        var fieldDomainResult = _fieldSeedingOperations.CreateDomainField(metadataType, _internalCategory);
                        // Domain and URL fields use the internal category; the translation key
                        // suffix is the metadata type's InternalName.
                        CreateTranslationFields(fieldDomainResult, "Domaine", "Domain", "Domaine de la métadonnée (champ invisible)", "Metadata domain (invisible field)", metadataType.InternalName);
                        // TAB "INVISIBLE" ON URL FIELD
                        var fieldUrlResult = _fieldSeedingOperations.CreateUrlField(metadataType, _internalCategory);
                        CreateTranslationFields(fieldUrlResult, "Url de l'outil", "Tool Url", "Url de l'outil", "Url of the tool", metadataType.InternalName);
                        // TAB "GENERAL" ON NAME FIELD
                        var fieldNameResult = _fieldSeedingOperations.CreateNameField(metadataType, _simpleCategory);
                        // Name and Description go in the simple category.
                        CreateTranslationFields(fieldNameResult, "Nom", "Name", "Nom de la metadonnée", "Metadata Name", metadataType.InternalName);
                        // TAB "GENERAL" ON DESCRIPTION FIELD
                        var fieldDescriptionResult = _fieldSeedingOperations.CreateDescriptionField(metadataType, _simpleCategory);
                        CreateTranslationFields(fieldDescriptionResult, "Description", "Description", "Description de la metadonnée", "Metadata Description", metadataType.InternalName);
                    }
                }
            }
        }

        /// <summary>
        /// Each family method looks up its metadata types by name and adds fields through the
        /// factory helpers; families are processed in this fixed order.
        /// </summary>
        private void CreateMetadataTypeSpecificFields()
        {
            // DOMAINS PAR FAMILLE DE METADONNEES
            CreateSpecificFieldsForOrganizationalMetadataTypes();
            CreateSpecificFieldsForFunctionalMetadataTypes();
            CreateSpecificFieldsForApplicativeMetadataTypes();
            CreateSpecificFieldsForDataQualityMetadataTypes();
            CreateSpecificFieldsForGDPRMetadataTypes();
            CreateSpecificFieldsForCartographyMetadataTypes();
            // Restitution is last and adds only the dashboard link.
            CreateSpecificFieldsForRestitutionMetadataTypes();
        }

        private void CreateSpecificFieldsForOwner()
        {
            // OWNER FIELD
            var owners = _metadataCategorizationSeedingOperations.GetMetadataType("Owners");
            // Email is a string shown in the list at display order 3.
            CreateSimpleCategoryField("Email", "Email", "Email", owners, _dataTypeString, true, 3);
        }

        private void CreateSpecificFieldsForGovernanceProject()
        {
            // GOVERNANCE FIELD
            var governance = _metadataCategorizationSeedingOperations.GetMetadataType("GovernanceProject");
            // Number is an integer shown in the list at display order 5; the next fields continue
            // at 6 to 11.
            CreateSimpleCategoryField("Number", "Numéro", "Number", governance, _dataTypeInt, true, 5);
            // Value list key equals the field name here; the Category field below uses the
            // different key CategoryOrFunction.
            CreateSimpleCategoryPredefinedListField("ProjectStep", "Etape du projet", "Project step", "ProjectStep", governance, true, 6);
            CreateSimpleCategoryPredefinedListField("Category", "Catégorie", "Category", "CategoryOrFunction", governance, true, 7);
            // Named displayOrder skips displayInList, which keeps its default of false.
            CreateSimpleCategoryField("DescriptionDetails", "Détails description", "Description details", governance, _dataTypeMultilineText, displayOrder: 8);
            CreateSimpleCategoryField("Document", "Document", "Document", governance, _dataTypeAttachment, displayOrder: 9);
            CreateSimpleCategoryField("Picture", "Image", "Picture", governance, _dataTypeAttachment, displayOrder: 10);
            // Rich multiline type makes this field translatable through IsTranslatable.
            CreateSimpleCategoryField("CalreVikLink", "Lien CalreVik", "CalreVik link", governance, _dataTypeRichMultilineText, displayOrder: 11);
        }

        private void CreateSpecificFieldsForPolicies()
        {
            // POLICIES FIELD
            var policies = _metadataCategorizationSeedingOperations.GetMetadataType("Policies");
            // Documentation (attachment, order 5) and Details (multiline, order 10) are defined
            // identically for Policies and Standards.
            CreateSimpleCategoryField("Documentation", "Documentation", "Documentation", policies, _dataTypeAttachment, displayOrder: 5);
            CreateSimpleCategoryField("Details", "Détails", "Details", policies, _dataTypeMultilineText, displayOrder: 10);
        }

        private void CreateSpecificFieldsForStandards()
        {
            // STANDARDS FIELD
            var standards = _metadataCategorizationSeedingOperations.GetMetadataType("Standards");
            CreateSimpleCategoryField("Documentation", "Documentation", "Documentation", standards, _dataTypeAttachment, displayOrder: 5);
            CreateSimpleCategoryField("Details", "Détails", "Details", standards, _dataTypeMultilineText, displayOrder: 10);
        }

        /// <summary>
        /// Public entry point for the organizational family; like the other family methods it needs
        /// the loaded data types and _simpleCategory.
        /// </summary>
        public void CreateSpecificFieldsForOrganizationalMetadataTypes()
        {
            CreateSpecificFieldsForOwner();
            CreateSpecificFieldsForGovernanceProject();
            CreateSpecificFieldsForPolicies();
            CreateSpecificFieldsForStandards();
        }

        private void CreateSpecificFieldsForInformation()
        {
            // INFORMATION FIELD
            var information = _metadataCategorizationSeedingOperations.GetMetadataType("Informations");
            // Informations is looked up by name again here, and fields are added from display
            // order 3.
            CreateSimpleCategoryField("BusinessRule", "Règle de gestion", "Business rule", information, _dataTypeRichMultilineText, displayOrder: 3);
            CreateSimpleCategoryField("Synonyms", "Synonymes", "Synonyms", information, _dataTypeString, displayOrder: 4);
            // Predefined list backed by the InformationType value list and shown in the list.
            CreateSimpleCategoryPredefinedListField("InformationType", "Type de l'information", "Type of information", "InformationType", information, true, 5);
            CreateSimpleCategoryField("KPI", "KPI", "KPI", information, _dataTypeBool, true, 6);
            // Boolean fields resolve to non-translatable through IsTranslatable.
            CreateSimpleCategoryField("PersonalData", "Donnée personnelle", "Personal data", information, _dataTypeBool, true, 7);
            // Display order jumps from 7 to 11; values are passed as given.
            CreateSimpleCategoryField("Attachment", "Pièce jointe", "Attachment", information, _dataTypeAttachment, displayOrder: 11);
        }

        public void CreateSpecificFieldsForFunctionalMetadataTypes()
        {
            // Functional family currently covers only the Informations type.
            CreateSpecificFieldsForInformation();
        }

        private void CreateSpecificFieldsForBusinessApplication()
        {
            // BUSINESS APP FIELD
            var businessApp = _metadataCategorizationSeedingOperations.GetMetadataType("BusinessApplications");
            CreateSimpleCategoryField("Type", "Type", "Type", businessApp, _dataTypeString, true, 3);
            CreateSimpleCategoryField("Editor", "Editeur", "Editor", businessApp, _dataTypeString, true, 4);
            // CommissioningDate uses the date-only type, not date-time.
            CreateSimpleCategoryField("CommissioningDate", "Date de mise en service", "Date of commissioning", businessApp, _dataTypeDate, true, 5);
        }

        private void CreateSpecificFieldsForApplicationInformation()
        {
            // APPLICATION INFORMATION FIELD
            var applicationInformation = _metadataCategorizationSeedingOperations.GetMetadataType("ApplicationInformation");
            // Two boolean flags on ApplicationInformation, both shown in the list.
            CreateSimpleCategoryField("ReferenceData", "Donnée de référence", "Reference data", applicationInformation, _dataTypeBool, true, 3);
            CreateSimpleCategoryField("InputData", "Donnée de saisie", "Input data", applicationInformation, _dataTypeBool, true, 4);
        }

        public void CreateSpecificFieldsForApplicativeMetadataTypes()
        {
            CreateSpecificFieldsForBusinessApplication();
            CreateSpecificFieldsForApplicationInformation();
        }

        private void CreateSpecificFieldsForQualityIncident()
        {
            // QUALITY INCIDENTS FIELD
            var qualityIncident = _metadataCategorizationSeedingOperations.GetMetadataType("QualityIncidents");
            CreateSimpleCategoryField("Number", "Numéro", "Number", qualityIncident, _dataTypeInt, true, 3);
            // Prioritization list and the State list below are tied to the field through
            // GetOrCreateFieldDomainProperties.
            CreateSimpleCategoryPredefinedListField("Prioritization", "Priorisation", "Prioritization", "Prioritization", qualityIncident, true, 4);
            CreateSimpleCategoryField("LossFigures", "Chiffrage perte", "Loss figures", qualityIncident, _dataTypeInt, true, 5);
            // Remediations also requests the State key, so both fields are linked to the
            // ValueListId returned for that key.
            CreateSimpleCategoryPredefinedListField("State", "Etat", "State", "State", qualityIncident, true, 6);
        }

        private void CreateSpecificFieldsForRemediation()
        {
            // REMEDIATION FIELD
            var remed = _metadataCategorizationSeedingOperations.GetMetadataType("Remediations");
            CreateSimpleCategoryField("IncidentNumber", "Numéro de l'incident", "Incident number", remed, _dataTypeInt, true, 3);
            CreateSimpleCategoryField("Step", "Etape", "Step", remed, _dataTypeInt, true, 4);
            // Value list key responsibleList is passed with its lowercase first letter, as
            // written.
            CreateSimpleCategoryPredefinedListField("Responsible", "Responsable", "Responsible", "responsibleList", remed, true, 5);
            CreateSimpleCategoryField("StartDate", "Date de début", "Start date", remed, _dataTypeDate, true, 6);
            CreateSimpleCategoryField("EndDate", "Date de fin", "End date", remed, _dataTypeDate, true, 7);
            CreateSimpleCategoryPredefinedListField("State", "Etat", "State", "State", remed, true, 8);
        }

        /// <summary>
        /// Data quality family: incidents and remediations, each with integer, list and date
        /// fields.
        /// </summary>
        public void CreateSpecificFieldsForDataQualityMetadataTypes()
        {
            CreateSpecificFieldsForQualityIncident();
            CreateSpecificFieldsForRemediation();
        }

        private void CreateSpecificFieldsForGDPRProject()
        {
            // PROJECT GDPR FIELD
            var project = _metadataCategorizationSeedingOperations.GetMetadataType("ProjectsGDPR");
            // Phase and SubPhase are integers shown in the list.
            CreateSimpleCategoryField("Phase", "Phase", "Phase", project, _dataTypeInt, true, 3);
            CreateSimpleCategoryField("SubPhase", "Sous-phase", "Sub-phase", project, _dataTypeInt, true, 4);
        }

        private void CreateSpecificFieldsForDataTreatment()
        {
            // DATA TREATMENT FIELD
            var dataTreatment = _metadataCategorizationSeedingOperations.GetMetadataType("DataTreatments");
            // DataTreatments gets sixteen fields at display orders 3 to 18; only
            // TreatmentResponsible, TransferOutsideEU and SecurityMeasures set displayInList.
            CreateSimpleCategoryField("MainPurpose", "Finalité principale", "Main purpose", dataTreatment, _dataTypeString, displayOrder: 3);
            CreateSimpleCategoryField("Issues", "Enjeux", "Issues", dataTreatment, _dataTypeString, displayOrder: 4);
            CreateSimpleCategoryField("TreatmentResponsible", "Responsable du traitement", "Responsible for the treatment", dataTreatment, _dataTypeString, true, 5);
            CreateSimpleCategoryField("Subcontractors", "Sous-traitants", "Subcontractors", dataTreatment, _dataTypeString, displayOrder: 6);
            CreateSimpleCategoryField("Recipients", "Destinataires", "Recipients", dataTreatment, _dataTypeString, displayOrder: 7);
            // The only boolean among these fields, so the only non-translatable one.
            CreateSimpleCategoryField("TransferOutsideEU", "Transfert hors UE", "Transfer outside the EU", dataTreatment, _dataTypeBool, true, 8);
            CreateSimpleCategoryField("ExplanatoryDocument", "Document explicatif", "Explanatory document", dataTreatment, _dataTypeString, displayOrder: 9);
            CreateSimpleCategoryField("DataLimitation", "Prioriser - Limitation des données", "Prioritizing - Data Limitation", dataTreatment, _dataTypeString, displayOrder: 10);
            CreateSimpleCategoryField("Informations", "Mentions d'information", "Informations", dataTreatment, _dataTypeString, displayOrder: 11);
            CreateSimpleCategoryField("LegalBasis", "Base juridique", "Legal basis", dataTreatment, _dataTypeString, displayOrder: 12);
            CreateSimpleCategoryField("ExercisingRightsModality", "Modalité exercice des droits", "Modality of exercising rights", dataTreatment, _dataTypeString, displayOrder: 13);
            CreateSimpleCategoryField("SecurityMeasures", "Mesures de sécurité", "Security measures", dataTreatment, _dataTypeString, true, 14);
            CreateSimpleCategoryField("ElementToBeProtected", "Gérer - Eléments à protéger", "Manage - Elements to be protected", dataTreatment, _dataTypeString, displayOrder: 15);
            CreateSimpleCategoryField("Supports", "Les supports", "The supports", dataTreatment, _dataTypeString, displayOrder: 16);
            CreateSimpleCategoryField("RiskSources", "Sources de risques", "Sources of risk", dataTreatment, _dataTypeString, displayOrder: 17);
            CreateSimpleCategoryField("PersonConcernedCategory", "Catégories de personnes concernées", "Categories of persons concerned", dataTreatment, _dataTypeString, displayOrder: 18);
        }

        private void CreateSpecificFieldsForDataCategory()
        {
            // DATA CATEGORY FIELD
            var dataCategory = _metadataCategorizationSeedingOperations.GetMetadataType("DataCategory");
            // Order is an integer; PersonalDataType is a string, and both are shown in the list.
            CreateSimpleCategoryField("Order", "Ordre", "Order", dataCategory, _dataTypeInt, true, 3);
            CreateSimpleCategoryField("PersonalDataType", "Type de DCP", "Type of personal data", dataCategory, _dataTypeString, true, 4);
        }

        public void CreateSpecificFieldsForGDPRMetadataTypes()
        {
            CreateSpecificFieldsForGDPRProject();
            CreateSpecificFieldsForDataTreatment();
            CreateSpecificFieldsForDataCategory();
        }

        private void CreateSpecificFieldsForServer()
        {
            // SERVER FIELD
            var server = _metadataCategorizationSeedingOperations.GetMetadataType("Servers");
            CreateSimpleCategoryField("Environment", "Environnement", "Environment", server, _dataTypeString, true, 3);
            CreateSimpleCategoryField("IPAddress", "Adresse IP", "IP address", server, _dataTypeString, displayOrder: 4);
            // English label LocationArea differs from the internal name; labels are stored as
            // given.
            CreateSimpleCategoryField("GeographicalLocation", "Localisation géographique", "LocationArea", server, _dataTypeString, true, 5);
            // Hosting is a free-text string; the allowed kinds appear only in its labels.
            CreateSimpleCategoryField("Hosting", "Hébergement (cloud, saas, onprem)", "Hosting (cloud, saas, onprem)", server, _dataTypeString, true, 6);
        }

        private void CreateSpecificFieldsForFile()
        {
            // FILE FIELD
            var file = _metadataCategorizationSeedingOperations.GetMetadataType("Files");
            CreateSimpleCategoryField("Type", "Type", "Type", file, _dataTypeString, true, 3);
        }

        private void CreateSpecificFieldsForColumn()
        {
            // COLUMN FIELD
            var column = _metadataCategorizationSeedingOperations.GetMetadataType("Columns");
            // Columns get fields at display orders 4 and 8 only.
            CreateSimpleCategoryField("AutomaticIncrementation", "Incrémentation automatique", "Automatic incrementation", column, _dataTypeBool, true, 4);
            CreateSimpleCategoryField("ValueList", "Liste de valeurs", "List of values", column, _dataTypeString, displayOrder: 8);
        }

        private void CreateSpecificFieldsForTreatment()
        {
            // TREATMENT FIELD
            var treatment = _metadataCategorizationSeedingOperations.GetMetadataType("Treatments");
            // Treatments fields start at display order 5.
            CreateSimpleCategoryField("Type", "Type", "Type", treatment, _dataTypeString, true, 5);
            CreateSimpleCategoryField("Frequency", "Fréquence", "Frequency", treatment, _dataTypeString, true, 6);
        }

        private void CreateSpecificFieldsForInterface()
        {
            // INTERFACE FIELD
            var interf = _metadataCategorizationSeedingOperations.GetMetadataType("Interfaces");
            // Interfaces reuse the Frequency internal name also used by Treatments; each belongs
            // to its own metadata type.
            CreateSimpleCategoryField("Frequency", "Fréquence", "Frequency", interf, _dataTypeString, true, 3);
        }

        /// <summary>
        /// Cartography family: servers, files, columns, treatments and interfaces, in that order.
        /// </summary>
        public void CreateSpecificFieldsForCartographyMetadataTypes()
        {
            CreateSpecificFieldsForServer();
            CreateSpecificFieldsForFile();
            CreateSpecificFieldsForColumn();
            CreateSpecificFieldsForTreatment();
            CreateSpecificFieldsForInterface();
        }

        private void CreateSpecificFieldsForDashboard()
        {
            // Dashboard
            var dashboard = _metadataCategorizationSeedingOperations.GetMetadataType("Dashboard");
            // Link stored as rich multiline text, so it is translatable.
            CreateSimpleCategoryField("Link", "Lien", "Link", dashboard, _dataTypeRichMultilineText, displayOrder: 3);
        }

        public void CreateSpecificFieldsForRestitutionMetadataTypes()
        {
            CreateSpecificFieldsForDashboard();
        }

        #region Factory Methods
        /// <summary>
        /// Builds a simple-category field whose display name equals its internal name, computes
        /// translatability from the data type, saves it through GetOrCreateField and translates it
        /// using the labels as descriptions. For internalName Email on a type named Owners, the key
        /// is "Email" for "Owners".
        /// </summary>
        private FieldSeedingResult CreateSimpleCategoryField(string internalName, string frenchLabel, string englishLabel, MetadataTypesRecord metadataType, DataTypesRecord dataType, bool displayInList = false, int? displayOrder = default, bool isMainLabel = default)
        {
            // Note: others fields default to true for "isVisible" and "isGeneratedbyDefaultWhenAddingMetadataType"
            var isTranslatable = IsTranslatable(dataType);
            // Positional order matters: internalName twice, then isMainLabel, a fixed true,
            // isTranslatable, another fixed true, displayInList and displayOrder.
            var field = _fieldSeedingOperations.MakeFieldInstance(metadataType, _simpleCategory, internalName, internalName, dataType, isMainLabel, true, isTranslatable, true, displayInList, displayOrder);
            var fieldResult = _fieldSeedingOperations.GetOrCreateField(field);
            // French and English labels double as the descriptions.
            CreateTranslationFields(fieldResult, frenchLabel, englishLabel, frenchLabel, englishLabel, metadataType.InternalName);
            return fieldResult;
        }

        /// <summary>
        /// Creates a predefined-list field through CreateSimpleCategoryField, then links it to the
        /// value list named by valueListKey; isMainLabel stays false.
        /// </summary>
        private void CreateSimpleCategoryPredefinedListField(string internalName, string frenchLabel, string englishLabel, string valueListKey, MetadataTypesRecord metadataType, bool displayInList = false, int? displayOrder = default)
        {
            // The data type is fixed to predefined list, so IsTranslatable returns false for it
            // unless that record's InternalName is one of the three text names.
            var fieldResult = CreateSimpleCategoryField(internalName, frenchLabel, englishLabel, metadataType, _dataTypePredefinedList, displayInList, displayOrder);
            var valueListResult = _valueListSeedingOperations.GetOrCreateValueList(valueListKey, hasTranslations: true);
            // Uses the id of the field just created; the second argument is null, as in the
            // ThresholdType case.
            _fieldDomainPropertiesSeedingOperations.GetOrCreateFieldDomainProperties(valueListResult.ValueList.ValueListId, null, fieldId: fieldResult.Field.FieldId);
        }

        /// <summary>
        /// Case-sensitive comparison of the record's InternalName: String, MultilineText and
        /// RichMultilineText give true, and any other name gives false.
        /// </summary>
        private bool IsTranslatable(DataTypesRecord dataType)
        {
            return dataType.InternalName == "String" ||
                   dataType.InternalName == "MultilineText" ||
                   dataType.InternalName == "RichMultilineText";
        }
        #endregion

        #region Translations

        /// <summary>
        /// Translates a category using its InternalName as the key; skipped when the seeding result
        /// reports an Update.
        /// </summary>
        private void CreateTranslationFieldCategory(FieldCategorySeedingResult fieldCategoriesResult, string french, string english, string frenchDescription, string englishDescription)
        {
            // If already existing then don't create it again
            if (fieldCategoriesResult.Operation == EntitiesOperationEnum.Update)
                return;

            // Reading FieldCategory is safe only after the Update check, since that is the case
            // where translations are already assumed present.
            var entity = fieldCategoriesResult.FieldCategory;

            _translationSeedingOperations.CreateTranslationForEntity(entity, entity.InternalName, french, english,
                frenchDescription, englishDescription);
        }

        /// <summary>
        /// Same early exit as for categories; an Update result writes no translation, so label
        /// changes here do not reach already seeded fields.
        /// </summary>
        private void CreateTranslationFields(FieldSeedingResult fieldResult, string french, string english, string frenchDescription, string englishDescription, string nameMetadataType)
        {
            // If already existing then don't create it again
            if (fieldResult.Operation == EntitiesOperationEnum.Update)
                return;

            var entity = fieldResult.Field;

            // Key format is the quoted field name, then "for", then the quoted owner text, e.g.
            // "Name" for "Servers".
            _translationSeedingOperations.CreateTranslationForEntity(entity, $"\"{entity.InternalName}\" for \"{nameMetadataType}\"", french, english,
                frenchDescription, englishDescription);
        }
        #endregion

        /// <summary>
        /// Priority and category are reported to DataSeedingBase as fixed values.
        /// </summary>
        public override int Priority => 35000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
