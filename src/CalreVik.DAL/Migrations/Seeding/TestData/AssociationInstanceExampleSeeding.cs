/*
 * Seeds sample association instances between metadata records that are already in the database,
 * but only when test data creation is enabled. InnerExecute first calls InitializeRelatedData,
 * which loads the link terminations, metadata types, association definitions (including one
 * N-metadata definition) and the admin user into instance fields. It then runs three creation
 * steps that look up metadata by type and name and link them. Pairwise links go through
 * get-or-create, while each data-quality series is written only when no instance yet exists for
 * its element set. Each creation step checks its own metadata and returns early on its own, so a
 * gap in one group does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;
using CalreVik.Framework.Consts;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.TestData
{
    /// <summary>
    /// This seeding class is used to seed sample association instances
    /// </summary>
    public class AssociationInstanceExampleSeeding : DataSeedingBase
    {
        /// <summary>
        /// Injected collaborators, each assigned once in the constructor. They cover the lookups
        /// and writes for one kind of entity that the steps below use.
        /// </summary>
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        private readonly IAssociationDefinitionsSeedingOperations _associationDefinitionsSeedingOperations;
        private readonly IAssociationParametersSeedingOperations _associationParametersSeedingOperations;
        private readonly IMetadataInstanceSeedingOperations _metadataInstanceSeedingOperations;
        private readonly IAssociationInstanceSeedingOperations _associationInstanceSeedingOperations;
        private readonly IUserSeedingOperations _userSeedingOperations;
        private readonly IFieldSeedingOperations _fieldSeedingOperations;
        private readonly IFieldValuesSeedingOperations _fieldValuesSeedingOperations;

        /// <summary>
        /// A single logger shared by all instances, used to report why a step was skipped.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        // Association definitions
        private AssociationDefinitionsRecord _subjectInformation;
        /// <summary>
        /// Links the Informations type to itself with Source and Target ends, so each of its links
        /// has a direction between two information records.
        /// </summary>
        private AssociationDefinitionsRecord _informationInformation;
        /// <summary>
        /// Links Subjects to Subjects with Parent and Child ends, which lets subjects form a
        /// hierarchy.
        /// </summary>
        private AssociationDefinitionsRecord _subjectSubject;
        private AssociationDefinitionsRecord _columnTransformation;
        private AssociationDefinitionsRecord _tableView;
        private AssociationDefinitionsRecord _campaignControl;
        /// <summary>
        /// Resolved with neutral terminations on both ends, pairing the Controls type with the
        /// application-information type.
        /// </summary>
        private AssociationDefinitionsRecord _controlInfoAppli;
        /// <summary>
        /// Like the other three cartography definitions below it, this one was resolved child type
        /// first, with the child termination, and parent type second.
        /// </summary>
        private AssociationDefinitionsRecord _baseServer;
        private AssociationDefinitionsRecord _fileServer;
        private AssociationDefinitionsRecord _columnFile;
        private AssociationDefinitionsRecord _columnTable;
        /// <summary>
        /// An N-element definition rather than a pairwise one. The data-quality series are stored
        /// against it with their three field values.
        /// </summary>
        private AssociationDefinitionsRecord _dataQualityDefinition;

        // Types
        private MetadataTypesRecord _informations;
        private MetadataTypesRecord _subjects;
        /// <summary>
        /// Unlike Informations and Subjects, this type is resolved with "Applicative" as its second
        /// argument. The data-quality step looks up its information record under this type, not
        /// under _informations.
        /// </summary>
        private MetadataTypesRecord _informationsApplication;
        private MetadataTypesRecord _campaigns;
        private MetadataTypesRecord _controls;
        private MetadataTypesRecord _servers;
        private MetadataTypesRecord _bases;
        /// <summary>
        /// Tables take part in two definitions: as the source of table-to-view links and as the
        /// parent in column-to-table links.
        /// </summary>
        private MetadataTypesRecord _tables;
        private MetadataTypesRecord _views;
        private MetadataTypesRecord _files;
        /// <summary>
        /// Columns take part in three definitions: column-to-transformation, column-to-file and
        /// column-to-table.
        /// </summary>
        private MetadataTypesRecord _columns;
        private MetadataTypesRecord _transformations;

        // Users
        private UsersRecord _user;

        // Terminations
        private AssociationLinkTerminationsRecord _terminationSource;
        /// <summary>
        /// Each termination is loaded by its exact name. The pair used on a link decides which end
        /// is the source, parent or child.
        /// </summary>
        private AssociationLinkTerminationsRecord _terminationTarget;
        private AssociationLinkTerminationsRecord _terminationParent;
        private AssociationLinkTerminationsRecord _terminationChild;
        /// <summary>
        /// Used on both ends of control-to-information links, and for every element of the
        /// N-metadata definition and its instances.
        /// </summary>
        private AssociationLinkTerminationsRecord _terminationNeutral;

        /// <summary>
        /// Instantiates an object of type <see cref="AssociationInstanceExampleSeeding" />
        /// </summary>
        /// <param name="contextProvider">The context provider.</param>
        /// <param name="metadataCategorizationSeedingOperations">The metadataCategorizationSeedingOperations.</param>
        /// <param name="associationDefinitionsSeedingOperations">The associationDefinitionsSeedingOperations.</param>
        /// <param name="associationParametersSeedingOperations">The associationParametersSeedingOperations.</param>
        /// <param name="metadataInstanceSeedingOperations">The metadataInstanceSeedingOperations.</param>
        /// <param name="associationInstanceSeedingOperations">The associationInstanceSeedingOperations.</param>
        /// <param name="userSeedingOperations">The userSeedingOperations.</param>
        /// <param name="fieldSeedingOperations">The fieldSeedingOperations.</param>
        /// <param name="fieldValuesSeedingOperations">The fieldValuesSeedingOperations.</param>
        public AssociationInstanceExampleSeeding(CalreVikContextProvider contextProvider, IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations, IAssociationDefinitionsSeedingOperations associationDefinitionsSeedingOperations, IAssociationParametersSeedingOperations associationParametersSeedingOperations, 
                                                IMetadataInstanceSeedingOperations metadataInstanceSeedingOperations, IAssociationInstanceSeedingOperations associationInstanceSeedingOperations, IUserSeedingOperations userSeedingOperations, IFieldSeedingOperations fieldSeedingOperations, IFieldValuesSeedingOperations fieldValuesSeedingOperations) 
            : base(contextProvider)
        {
            // Arguments are stored as given, with no null check. A missing collaborator only shows
            // up when a step first calls it.
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
            _associationDefinitionsSeedingOperations = associationDefinitionsSeedingOperations;
            _associationParametersSeedingOperations = associationParametersSeedingOperations;
            _metadataInstanceSeedingOperations = metadataInstanceSeedingOperations;
            _associationInstanceSeedingOperations = associationInstanceSeedingOperations;
            _userSeedingOperations = userSeedingOperations;
            _fieldSeedingOperations = fieldSeedingOperations;
            _fieldValuesSeedingOperations = fieldValuesSeedingOperations;
        }

        /// <summary>
        /// Executes the specific implementation.
        /// </summary>
        protected override void InnerExecute()
        {
            // Sample associations are only written when test data is enabled. Otherwise the
            // seeding ends before any lookup runs.
            if (!CreateTestData)
            {
                // Logged at Info rather than Warn because skipping is the expected outcome when
                // test data is off.
                Logger.Info("CreateTestData is false : exiting AssociationInstanceExampleSeeding");
                return;
            }

            // If any termination, type or definition is missing, nothing is created, because every
            // creation step depends on them.
            if (!InitializeRelatedData())
            {
                // InitializeRelatedData has already logged which group was missing. This line only
                // records that the whole seeding was abandoned.
                Logger.Warn("Unable to load some of mandatory data : exiting AssociationInstanceExampleSeeding");
                return;
            }

            // Creation
            CreateSampleAssociationSourceToTargetInstances();
            CreateSampleAssociationParentToChildInstances();
            CreateSampleAssociationDataQualityInstances();
        }

    #region CreateMetadataMethods
        /// <summary>
        /// Loads subject, technical and information records by type and name, then checks them. It
        /// creates subject hierarchies, subject-to-information links, one
        /// information-to-information link and two technical source-to-target links.
        /// </summary>
        private void CreateSampleAssociationSourceToTargetInstances()
        {
            // Get metadata instances
            MetadataRecord product = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Produit");
            MetadataRecord policyholder = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Apporteur");
            MetadataRecord contract = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Contrat");
            MetadataRecord warranty = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Garantie");
            MetadataRecord insuredInfo = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Infos Assuré");
            MetadataRecord claim = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Sinistre");
            MetadataRecord declaration = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Déclaration");
            MetadataRecord provision = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Prestation");
            MetadataRecord contribution = _metadataInstanceSeedingOperations.GetMetadataInstance(_subjects.MetadataTypeId, "Cotisation");

            // "Table 1" and "Colonne 1" are looked up again in the parent-to-child step. Both
            // steps therefore link the same table and column records.
            MetadataRecord columnApporteurGcName = _metadataInstanceSeedingOperations.GetMetadataInstance(_columns.MetadataTypeId, "Colonne 1");
            MetadataRecord viewApporteurGcProduction = _metadataInstanceSeedingOperations.GetMetadataInstance(_views.MetadataTypeId, "Vue 1");
            MetadataRecord tableApporteurGc = _metadataInstanceSeedingOperations.GetMetadataInstance(_tables.MetadataTypeId, "Table 1");
            MetadataRecord trans1 = _metadataInstanceSeedingOperations.GetMetadataInstance(_transformations.MetadataTypeId, "Transformation 1");

            // These records are looked up under the Informations type. A record with the same name
            // under another type would not be found here.
            MetadataRecord informationColorOfProduct = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Coloris du produit");
            MetadataRecord informationPantone = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Pantone");
            MetadataRecord informationAge = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Age du client");
            MetadataRecord informationPhoneNumber = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Téléphone (O/N)");
            MetadataRecord informationPortableNumber = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Portable (O/N)");
            MetadataRecord informationCustomerClass = _metadataInstanceSeedingOperations.GetMetadataInstance(_informations.MetadataTypeId, "Classe Client");

            // Check Metadatas
            if (product == null || policyholder== null || contract == null || insuredInfo == null || claim == null || declaration == null || provision == null || contribution == null ||
               informationColorOfProduct == null || informationPantone == null || informationAge == null || informationPhoneNumber == null || informationPortableNumber == null || informationCustomerClass == null ||
                trans1 == null || 
                viewApporteurGcProduction == null || tableApporteurGc == null)
            {
                // The check runs before any create call, so a missing record means this method
                // creates nothing. The next two steps still run.
                Logger.Warn("Exiting CreateSampleAssociationSourceToTargetInstances because one or more metadata are missing. Maybe the required data have not been properly loaded by CSV import system.");
                return;
            }

            // Create instances 
            CreateAssociationInstance(_subjectSubject, policyholder, contract, _terminationParent, _terminationChild);
            // Contract is the parent of warranty and provision here, and the child of policyholder
            // and insuredInfo. The subject links therefore form a hierarchy more than one level
            // deep.
            CreateAssociationInstance(_subjectSubject, contract, warranty, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectSubject, contract, provision, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectSubject, insuredInfo, contract, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectSubject, insuredInfo, claim, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectSubject, insuredInfo, declaration, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectSubject, insuredInfo, contribution, _terminationParent, _terminationChild);

            // The subject sits at the Parent end and the information at the Child end, matching
            // the order in which _subjectInformation was resolved. Product gets one information,
            // and insuredInfo gets four below.
            CreateAssociationInstance(_subjectInformation, product, informationColorOfProduct, _terminationParent, _terminationChild);

            CreateAssociationInstance(_subjectInformation, insuredInfo, informationAge, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectInformation, insuredInfo, informationPhoneNumber, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectInformation, insuredInfo, informationPortableNumber, _terminationParent, _terminationChild);
            CreateAssociationInstance(_subjectInformation, insuredInfo, informationCustomerClass, _terminationParent, _terminationChild);

            // Colour of product is the source and Pantone the target. Swapping the arguments would
            // reverse the stated direction.
            CreateAssociationInstance(_informationInformation, informationColorOfProduct, informationPantone, _terminationSource, _terminationTarget);

            // Column 1 feeds Transformation 1, and Table 1 feeds View 1. Both use Source and
            // Target ends, matching how these definitions were resolved.
            CreateAssociationInstance(_columnTransformation, columnApporteurGcName, trans1, _terminationSource, _terminationTarget);
            CreateAssociationInstance(_tableView, tableApporteurGc, viewApporteurGcProduction, _terminationSource, _terminationTarget);
        }

        /// <summary>
        /// Builds a small technical map with two parallel chains. Server 1 holds Base 1 and File 1,
        /// and Server 2 holds Base 2 and File 2. Each column belongs to one file and one table.
        /// </summary>
        private void CreateSampleAssociationParentToChildInstances()
        {
            // Get metadata instances
            MetadataRecord serveur1 = _metadataInstanceSeedingOperations.GetMetadataInstance(_servers.MetadataTypeId, "Serveur 1");
            MetadataRecord serveur2 = _metadataInstanceSeedingOperations.GetMetadataInstance(_servers.MetadataTypeId, "Serveur 2");
            // The "1" and "2" records are paired by number in the links below, so each chain stays
            // within one server.
            MetadataRecord baseApporteurGc = _metadataInstanceSeedingOperations.GetMetadataInstance(_bases.MetadataTypeId, "Base 1");
            MetadataRecord baseProduction = _metadataInstanceSeedingOperations.GetMetadataInstance(_bases.MetadataTypeId, "Base 2");
            MetadataRecord tableApporteurGc = _metadataInstanceSeedingOperations.GetMetadataInstance(_tables.MetadataTypeId, "Table 1");
            MetadataRecord tableProduction = _metadataInstanceSeedingOperations.GetMetadataInstance(_tables.MetadataTypeId, "Table 2");
            MetadataRecord fichierApporteurGc = _metadataInstanceSeedingOperations.GetMetadataInstance(_files.MetadataTypeId, "Fichier 1");
            MetadataRecord fichierProduction = _metadataInstanceSeedingOperations.GetMetadataInstance(_files.MetadataTypeId, "Fichier 2");
            MetadataRecord columnApporteurGcName = _metadataInstanceSeedingOperations.GetMetadataInstance(_columns.MetadataTypeId, "Colonne 1");
            MetadataRecord columnProductionName = _metadataInstanceSeedingOperations.GetMetadataInstance(_columns.MetadataTypeId, "Colonne 2");

            // Check Metadatas
            if (serveur1 == null || serveur2 == null || baseApporteurGc == null || baseProduction == null || columnApporteurGcName == null || columnProductionName == null || tableApporteurGc == null || tableProduction == null || fichierApporteurGc == null || fichierProduction == null)
            {
                // As in the previous step, the check comes before any link, so a single missing
                // record leaves this whole map uncreated.
                Logger.Warn("Exiting CreateSampleAssociationParentToChildInstances because one or more metadata are missing. Maybe the required data have not been properly loaded by CSV import system.");
                return;
            }

            // Create instances        
            CreateAssociationInstance(_baseServer, baseApporteurGc, serveur1, _terminationChild, _terminationParent);
            // The child record is passed first with _terminationChild, which matches the order
            // used to resolve _baseServer. Passing the server first would put the wrong
            // termination on each record.
            CreateAssociationInstance(_baseServer, baseProduction, serveur2, _terminationChild, _terminationParent);
            CreateAssociationInstance(_fileServer, fichierApporteurGc, serveur1, _terminationChild, _terminationParent);
            CreateAssociationInstance(_fileServer, fichierProduction, serveur2, _terminationChild, _terminationParent);
            // Each column is linked to both a file and a table. A column record therefore ends up
            // under two parents of different types.
            CreateAssociationInstance(_columnFile, columnApporteurGcName, fichierApporteurGc, _terminationChild, _terminationParent);
            CreateAssociationInstance(_columnFile, columnProductionName, fichierProduction, _terminationChild, _terminationParent);
            CreateAssociationInstance(_columnTable, columnApporteurGcName, tableApporteurGc, _terminationChild, _terminationParent);
            CreateAssociationInstance(_columnTable, columnProductionName, tableProduction, _terminationChild, _terminationParent);
        }

        /// <summary>
        /// Loads two campaigns, three controls and one application-information record, then creates
        /// pairwise campaign-to-control and control-to-information links. It then writes four dated
        /// series of quality measurements against the N-metadata definition, one series per
        /// campaign, control and information triple.
        /// </summary>
        private void CreateSampleAssociationDataQualityInstances()
        {
            // Get metadata instances
            MetadataRecord campaign1 = _metadataInstanceSeedingOperations.GetMetadataInstance(_campaigns.MetadataTypeId, "Campagne CRM marketing 2018");
            MetadataRecord campaign2 = _metadataInstanceSeedingOperations.GetMetadataInstance(_campaigns.MetadataTypeId, "Campagne CRM marketing 2019");


            // Controls are looked up under the Controls type. Each control name below appears in
            // both the pairwise links and the N-metadata sets.
            MetadataRecord controlInformationFulfilled = _metadataInstanceSeedingOperations.GetMetadataInstance(_controls.MetadataTypeId, "Information fournie");
            MetadataRecord controlFormatRespected = _metadataInstanceSeedingOperations.GetMetadataInstance(_controls.MetadataTypeId, "Format français respecté");
            MetadataRecord controlCustomDataType = _metadataInstanceSeedingOperations.GetMetadataInstance(_controls.MetadataTypeId, "Contrôle du domaine Custom");
            
            // Looked up under _informationsApplication because _controlInfoAppli and the
            // N-metadata definition were resolved against that type, not against _informations.
            MetadataRecord informationPhoneNumber = _metadataInstanceSeedingOperations.GetMetadataInstance(_informationsApplication.MetadataTypeId, "Numéro de téléphone client (avec qualité données)");
            
            // Check Metadatas
            if (campaign1 == null || campaign2 == null || controlInformationFulfilled == null || controlFormatRespected == null || informationPhoneNumber == null)
            {
                // Nothing is linked when the check fails, neither the pairwise links nor the
                // quality series.
                Logger.Warn("Exiting CreateSampleAssociationDataQualityInstances because one or more metadata are missing. Maybe the required data have not been properly loaded by CSV import system.");
                return;
            }

            // Create instances
            CreateAssociationInstance(_campaignControl, campaign1, controlInformationFulfilled, _terminationSource, _terminationTarget);
            // Campaign 2 is linked to three controls and campaign 1 to one. The four N-metadata
            // sets below repeat exactly these four campaign and control pairs.
            CreateAssociationInstance(_campaignControl, campaign2, controlFormatRespected, _terminationSource, _terminationTarget);
            CreateAssociationInstance(_campaignControl, campaign2, controlInformationFulfilled, _terminationSource, _terminationTarget);
            CreateAssociationInstance(_campaignControl, campaign2, controlCustomDataType, _terminationSource, _terminationTarget);

            // Control-to-information links are neutral on both ends, so the order of the two
            // metadata carries no direction.
            CreateAssociationInstance(_controlInfoAppli, controlInformationFulfilled, informationPhoneNumber, _terminationNeutral, _terminationNeutral);
            CreateAssociationInstance(_controlInfoAppli, controlFormatRespected, informationPhoneNumber, _terminationNeutral, _terminationNeutral);
            CreateAssociationInstance(_controlInfoAppli, controlCustomDataType, informationPhoneNumber, _terminationNeutral, _terminationNeutral);

            // Create 4 sets of association elements for the N-metadata dataQualityDefinition
            var elements1 = new List<MetadataRecord>() { campaign1, controlInformationFulfilled, informationPhoneNumber}.Select(m => new AssociationElement(m, _terminationNeutral)).ToList();
            // Every set lists one campaign, one control and the same information record, each at a
            // neutral end. This list order differs from the definition's element order, which is
            // information, controls, then campaigns.
            var elements2 = new List<MetadataRecord>() { campaign2, controlInformationFulfilled, informationPhoneNumber }.Select(m => new AssociationElement(m, _terminationNeutral)).ToList();
            var elements3 = new List<MetadataRecord>() { campaign2, controlFormatRespected, informationPhoneNumber }.Select(m => new AssociationElement(m, _terminationNeutral)).ToList();
            var elements4 = new List<MetadataRecord>() { campaign2, controlCustomDataType, informationPhoneNumber }.Select(m => new AssociationElement(m, _terminationNeutral)).ToList();

            // These fields are looked up by name on the N-metadata definition. Their results are
            // not checked for null before MakeFieldValue uses them.
            var fieldQualityValue = _fieldSeedingOperations.GetAssociationDefinitionField("QualityValue", _dataQualityDefinition.AssociationDefinitionId, false);
            // The date value is stored as a string, formatted below with the shared storage
            // format.
            var fieldDateValue = _fieldSeedingOperations.GetAssociationDefinitionField("QualityDate", _dataQualityDefinition.AssociationDefinitionId, false);
            var fieldComment = _fieldSeedingOperations.GetAssociationDefinitionField("Comment", _dataQualityDefinition.AssociationDefinitionId, false);

            // The existence check is done once per element set, not per month. If any instance
            // already exists for this set, all eleven months are skipped. If a run fails partway
            // through the loop, it leaves a partial series that later runs will not complete.
            if (!_associationInstanceSeedingOperations.GetAssociationInstanceNMetadata(_dataQualityDefinition, elements1).Any())
            {
                // Create quality data in db, increasing by 3 each month
                for (int i = 0; i < 11; i++)
                {
                    // A fresh list per step, so each instance receives its own three field values
                    // and no list is shared between instances.
                    var fieldValuesSample = new List<FieldValuesRecord>();
                    // Quality rises by 3 each month starting at 10. For example, i = 10 gives 40,
                    // which is stored as "40.00" because N2 formatting uses the invariant culture.
                    var quality = 10 + i * 3;
                    // Formatting an int with N2 adds two zero decimals. For example, i = 0 gives
                    // "10.00".
                    var qualityString = quality.ToString("N2", CultureInfo.InvariantCulture);
                    // The quality field is paired with its string value and the admin user, and
                    // the result is added to the list passed to
                    // CreateAssociationInstanceNMetadata.
                    var otherFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldQualityValue, qualityString, _user);
                    fieldValuesSample.Add(otherFieldValue);

                    // The first month is January 2018, and AddMonths(i) moves forward one calendar
                    // month per step. The last step, i = 10, falls in November 2018.
                    var date = new DateTime(2018, 1, 1);
                    // With i = 3, the date is 1 April 2018.
                    date = date.AddMonths(i);
                    // Dates are stored as strings in the shared storage format with the invariant
                    // culture. This lets readers parse them back without depending on the server's
                    // locale.
                    var dateString = date.ToString(StorageFormattingConsts.StringStorageDateTimeFormat, CultureInfo.InvariantCulture);
                    // The date value goes into the same list as the quality value.
                    var dateFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldDateValue, dateString, _user);
                    fieldValuesSample.Add(dateFieldValue);

                    // The message repeats the exact date and quality strings stored in the other
                    // two fields, so the comment matches them.
                    var message = "Record for value at " + dateString + " : " + qualityString + " of control controlInformationFulfilled on metadata informationPhoneNumber";
                    var commentFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldComment, message, _user);
                    fieldValuesSample.Add(commentFieldValue);

                    // This is a create call, not get-or-create. The eleven steps yield eleven
                    // instances with the same elements1 members that differ only in their field
                    // values.
                    _associationInstanceSeedingOperations.CreateAssociationInstanceNMetadata(_dataQualityDefinition, elements1, fieldValuesSample, _user);
                }
            }

            // Checked separately from elements1, so an existing first series does not block this
            // one.
            if (!_associationInstanceSeedingOperations.GetAssociationInstanceNMetadata(_dataQualityDefinition, elements2).Any())
            {
                // This series has ten steps, one fewer than the elements1 series.
                for (int j = 0; j < 10; j++)
                {
                    var fieldValuesSample = new List<FieldValuesRecord>();
                    // Quality starts at 50 and rises by 4 per step, so the last step, j = 9, gives
                    // 86.
                    var quality = 50 + j * 4;
                    // For example, j = 0 gives "50.00".
                    var qualityString = quality.ToString("N2", CultureInfo.InvariantCulture);
                    var otherFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldQualityValue, qualityString, _user);
                    fieldValuesSample.Add(otherFieldValue);

                    // Every step starts from the same base date, and the offset below is added to
                    // it, not to the previous step's date.
                    var date = new DateTime(2019, 1, 1);
                    // This series uses fixed 25-day steps rather than calendar months, so j = 9
                    // lands 225 days after 1 January 2019.
                    date = date.AddDays(j * 25);
                    var dateString = date.ToString(StorageFormattingConsts.StringStorageDateTimeFormat, CultureInfo.InvariantCulture);
                    var dateFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldDateValue, dateString, _user);
                    fieldValuesSample.Add(dateFieldValue);

                    // The comment text names controlInformationFulfilled, which is the control in
                    // elements2.
                    var message = "Record for value at " + dateString + " : " + qualityString + " of control controlInformationFulfilled on metadata informationPhoneNumber";
                    var commentFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldComment, message, _user);
                    fieldValuesSample.Add(commentFieldValue);

                    // Each step adds one more instance for elements2, ten in all when the series
                    // is written.
                    _associationInstanceSeedingOperations.CreateAssociationInstanceNMetadata(_dataQualityDefinition, elements2, fieldValuesSample, _user);
                }
            }

            // A single Random instance is shared by the elements3 and elements4 loops. Their
            // values therefore differ from each other and from one run to the next. Tests must not
            // depend on exact quality numbers or dates for these two sets.
            var rand = new Random();

            // Checked separately, so this series is written even if the elements1 or elements2
            // series already exist.
            if (!_associationInstanceSeedingOperations.GetAssociationInstanceNMetadata(_dataQualityDefinition, elements3).Any())
            {
                // Ten steps, each drawing two random numbers: one for the quality and one for the
                // date gap.
                for (int k = 0; k < 10; k++)
                {
                    var fieldValuesSample = new List<FieldValuesRecord>();
                    // Values run from 20 plus a random 0 to 10 and rise by 7 per step, so k = 9
                    // gives 83 to 93. The Math.Min cap of 100 is never reached with the current
                    // bounds, but it keeps the value in range if the slope or the loop count
                    // grows.
                    var quality = Math.Min(100, rand.NextDouble() * 10 + 20 + k * 7);
                    // The quality here is a double, so N2 keeps real decimals and rounds to two of
                    // them. For example, 23.4567 is stored as "23.46".
                    var qualityString = quality.ToString("N2", CultureInfo.InvariantCulture);
                    var otherFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldQualityValue, qualityString, _user);
                    fieldValuesSample.Add(otherFieldValue);

                    // Each step starts from 5 January 2019 and adds its offset to that base date.
                    var date = new DateTime(2019, 1, 5);
                    // The per-step gap is 20 plus a random truncated offset. Because the cast
                    // truncates toward zero, the offset is an integer from -2 to 2, giving a gap
                    // of 18 to 22 days. Each step draws a new gap and multiplies it by k, so dates
                    // stay roughly ordered but are not strictly increasing. With k = 9, the offset
                    // is 162 to 198 days after 5 January 2019.
                    date = date.AddDays(k * (20 + (int)((rand.NextDouble() * 6) - 3)));
                    // The random dates are formatted exactly as in the fixed series, so readers
                    // parse every series the same way.
                    var dateString = date.ToString(StorageFormattingConsts.StringStorageDateTimeFormat, CultureInfo.InvariantCulture);
                    var dateFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldDateValue, dateString, _user);
                    fieldValuesSample.Add(dateFieldValue);

                    // The comment text names controlFormatRespected for both elements3 and
                    // elements4, even though elements4 links controlCustomDataType.
                    var message = "Record for value at " + dateString + " : " + qualityString + " of control controlFormatRespected on metadata informationPhoneNumber";
                    var commentFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldComment, message, _user);
                    fieldValuesSample.Add(commentFieldValue);

                    // Ten instances are created for elements3, each with the random quality and
                    // date drawn in this step.
                    _associationInstanceSeedingOperations.CreateAssociationInstanceNMetadata(_dataQualityDefinition, elements3, fieldValuesSample, _user);
                }
            }

            // The elements4 series is built with the same formulas as elements3. Because rand
            // continues from where the elements3 loop stopped, its values differ from that series.
            if (!_associationInstanceSeedingOperations.GetAssociationInstanceNMetadata(_dataQualityDefinition, elements4).Any())
            {
                for (int k = 0; k < 10; k++)
                {
                    var fieldValuesSample = new List<FieldValuesRecord>();
                    // With k = 0, the quality falls anywhere from 20 up to, but not including, 30.
                    var quality = Math.Min(100, rand.NextDouble() * 10 + 20 + k * 7);
                    var qualityString = quality.ToString("N2", CultureInfo.InvariantCulture);
                    var otherFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldQualityValue, qualityString, _user);
                    fieldValuesSample.Add(otherFieldValue);

                    var date = new DateTime(2019, 1, 5);
                    // With k = 0, the date is always exactly 5 January 2019, because the random
                    // gap is multiplied by zero.
                    date = date.AddDays(k * (20 + (int)((rand.NextDouble() * 6) - 3)));
                    var dateString = date.ToString(StorageFormattingConsts.StringStorageDateTimeFormat, CultureInfo.InvariantCulture);
                    var dateFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldDateValue, dateString, _user);
                    fieldValuesSample.Add(dateFieldValue);

                    var message = "Record for value at " + dateString + " : " + qualityString + " of control controlFormatRespected on metadata informationPhoneNumber";
                    var commentFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(fieldComment, message, _user);
                    fieldValuesSample.Add(commentFieldValue);

                    // Ten instances are created for elements4, all linked to controlCustomDataType
                    // together with campaign2 and the information record.
                    _associationInstanceSeedingOperations.CreateAssociationInstanceNMetadata(_dataQualityDefinition, elements4, fieldValuesSample, _user);
                }
            }
        }
    #endregion

    #region AssociationMethods
        /// <summary>
        /// All pairwise links go through get-or-create, so running this seeding again does not
        /// duplicate them. termination1 belongs to meta1 and termination2 belongs to meta2.
        /// </summary>
        private AssociationsRecord CreateAssociationInstance(AssociationDefinitionsRecord definition, MetadataRecord meta1, MetadataRecord meta2, AssociationLinkTerminationsRecord termination1, AssociationLinkTerminationsRecord termination2, IEnumerable<FieldValuesRecord> fieldValues = null)
        {
            // The operations call takes each metadata followed by its own termination, so the
            // arguments are reordered here. None of the calls above pass field values, so
            // fieldValues stays null for every pairwise link.
            return _associationInstanceSeedingOperations.GetOrCreateAssociationInstance(definition, meta1, termination1, meta2, termination2, fieldValues, _user);
        }
    #endregion

        /// <summary>
        /// Lookups run in dependency order. Terminations come first because the definitions are
        /// resolved from them, types come next, and definitions follow. The method returns false at
        /// the first missing group so that nothing is seeded from partial setup.
        /// </summary>
        private bool InitializeRelatedData()
        {
            // Get Terminations

            _terminationSource = _associationParametersSeedingOperations.GetAssociationLinkTermination("Source");
            // A termination name that matches nothing leaves its field null, which the check below
            // catches.
            _terminationTarget = _associationParametersSeedingOperations.GetAssociationLinkTermination("Target");
            _terminationParent = _associationParametersSeedingOperations.GetAssociationLinkTermination("Parent");
            _terminationChild = _associationParametersSeedingOperations.GetAssociationLinkTermination("Child");
            _terminationNeutral = _associationParametersSeedingOperations.GetAssociationLinkTermination("Neutral");

            // Check Terminations
            if (_terminationSource == null || _terminationTarget == null || _terminationParent == null || _terminationChild == null || _terminationNeutral == null)
            {
                Logger.Warn("Unable to find one of the terminations");
                return false;
            }

            // Get types and families
            _informations = _metadataCategorizationSeedingOperations.GetMetadataType("Informations", "Functional", "Functional", false);
            // Each type is looked up by its name and two category names. A null result means that
            // combination was not seeded.
            _subjects = _metadataCategorizationSeedingOperations.GetMetadataType("Subjects", "Functional", "Functional", false);
            // The only type resolved with "Applicative" in the second position. It must match how
            // the application-information type was seeded, or the lookup returns null.
            _informationsApplication = _metadataCategorizationSeedingOperations.GetMetadataType("ApplicationInformation", "Applicative", "Functional", false);
            _campaigns = _metadataCategorizationSeedingOperations.GetMetadataType("Campaigns", "DataQuality", "Functional", false);
            _controls = _metadataCategorizationSeedingOperations.GetMetadataType("Controls", "DataQuality", "Functional", false);
            _servers = _metadataCategorizationSeedingOperations.GetMetadataType("Servers", "Cartography", "Technical", false);
            _bases = _metadataCategorizationSeedingOperations.GetMetadataType("Bases", "Cartography", "Technical", false);
            _tables = _metadataCategorizationSeedingOperations.GetMetadataType("Tables", "Cartography", "Technical", false);
            // This type is looked up by the exact name "View", while the other names are plural.
            _views = _metadataCategorizationSeedingOperations.GetMetadataType("View", "Cartography", "Technical", false);
            _files = _metadataCategorizationSeedingOperations.GetMetadataType("Files", "Cartography", "Technical", false);
            _columns = _metadataCategorizationSeedingOperations.GetMetadataType("Columns", "Cartography", "Technical", false);
            _transformations = _metadataCategorizationSeedingOperations.GetMetadataType("Transformations", "Cartography", "Technical", false);

            // Check types and families
            if (_informations == null || _subjects == null || _informationsApplication == null || _campaigns == null  || _controls == null || _servers == null || _bases == null || _tables == null || _files == null || _columns == null || _views == null || _transformations == null)
            {
                // Returning here leaves the definition fields unset. InnerExecute then stops
                // before any creation step reads them.
                Logger.Warn("Unable to find one of the metadata types");
                return false;
            }

            // Get Association definitions 
            _subjectInformation = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_subjects, _informations, _terminationParent, _terminationChild);
            // The same type is used for both sides. The Source and Target terminations are what
            // tell the two ends apart.
            _informationInformation = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_informations, _informations, _terminationSource, _terminationTarget);
            _subjectSubject = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_subjects, _subjects, _terminationParent, _terminationChild);
            _columnTransformation = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_columns, _transformations, _terminationSource, _terminationTarget);
            _tableView = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_tables, _views, _terminationSource, _terminationTarget);
            _campaignControl = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_campaigns, _controls, _terminationSource, _terminationTarget);

            // From here on, each definition is resolved with the child type first and
            // _terminationChild. The pairwise links in the parent-to-child step pass their records
            // in the same order.
            _baseServer = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_bases, _servers, _terminationChild, _terminationParent);
            _fileServer = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_files, _servers, _terminationChild, _terminationParent);
            _columnFile = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_columns, _files, _terminationChild, _terminationParent);
            _columnTable = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_columns, _tables, _terminationChild, _terminationParent);

            // Both ends are neutral, so this definition records a link between a control and an
            // information record without ranking one above the other.
            _controlInfoAppli = _associationDefinitionsSeedingOperations.GetAssociationDefinition(_controls, _informationsApplication, _terminationNeutral, _terminationNeutral);

            // Create a N-metadata definition
            var elements = new List<AssociationDefinitionElement>() 
            {
                new AssociationDefinitionElement(_informationsApplication, _terminationNeutral), 
                new AssociationDefinitionElement(_controls, _terminationNeutral), 
                new AssociationDefinitionElement(_campaigns, _terminationNeutral)
            };

            // The N-metadata definition combines three types, each with a neutral termination.
            // Every data-quality instance below refers to it.
            _dataQualityDefinition = _associationDefinitionsSeedingOperations.GetAssociationDefinitionNElements(elements);

            // Check associations definitions
            if (_subjectInformation == null || _informationInformation == null || _subjectSubject == null || _campaignControl == null || _controlInfoAppli == null || _baseServer == null || _fileServer == null || _columnFile == null || _columnTable == null || _dataQualityDefinition == null)
            {
                // A null definition here means seeding stops before any link is created, including
                // the links whose definitions were found.
                Logger.Warn("Unable to find one of the associations definitions");
                return false;
            }

            // Get an user
            _user = _userSeedingOperations.GetAdminUser();
            // The admin user is loaded only after every earlier check passed, and is the last
            // field set before the creation steps run.
            return true;
        }

        /// <summary>
        /// The value is negative, so this runs relative to other seeding classes according to how
        /// the base orders priorities. It must run after the types, definitions, metadata and users
        /// it reads have been seeded.
        /// </summary>
        public override int Priority => -20000;
        /// <summary>
        /// Groups this seeding with the other entity seedings.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
