/*
 * Seeds the catalogue of association definitions, meaning which pairs of metadata types may be
 * linked and which termination role each end of the link plays. InnerExecute first fetches or
 * creates a translation group. LoadEntities then caches the admin user, five link terminations and
 * fifty metadata types in instance fields. Only after that do the Create methods read those cached
 * fields and pass them to the association-definition operations. Every lookup and write in this
 * class goes through the injected seeding-operation interfaces, so the class itself keeps only the
 * cached records for the length of a run.
 */
using System.Collections.Generic;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Migrations.Types.Associations;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Seeder that plugs into DataSeedingBase through the InnerExecute, Priority and Category
    /// overrides. Its fields stay null until LoadEntities runs, so CreateAssociationDefinitions and
    /// CreateDataQualityAssociationDefinitions only produce meaningful calls when that load has
    /// already happened on the same instance, as InnerExecute arranges.
    /// </summary>
    public class AssociationDefinitionsSeeding : DataSeedingBase
    {
        /// <summary>
        /// Operation services supplied by the constructor. No method here touches the database
        /// context directly; reads of users, terminations, metadata types and translations, and
        /// every definition write, are delegated to these interfaces.
        /// </summary>
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        private readonly IAssociationParametersSeedingOperations _associationParametersOperations;
        private readonly IAssociationDefinitionsSeedingOperations _associationDefinitionOperations;
        private readonly IUserSeedingOperations _userSeedingOperations;
        private readonly ITranslationSeedingOperations _translationSeedingOperations;

        /// <summary>
        /// Filled by LoadUserAdmin and passed as the user argument of every definition call below.
        /// If it is still null, each of those calls receives null.
        /// </summary>
        private UsersRecord _user;
        /// <summary>
        /// The five termination records looked up by name in LoadLinkTerminations. The definition
        /// calls use them in three combinations: Parent with Child, Source with Target, and Neutral
        /// on both ends. The first termination of a call always goes with the first metadata type
        /// of that call.
        /// </summary>
        private AssociationLinkTerminationsRecord _terminationParent, _terminationChild, _terminationSource, _terminationTarget, _terminationNeutral;
        /// <summary>
        /// Fifty metadata-type records filled one by one in LoadMetadataTypes. Several field names
        /// differ from the internal name used for the lookup: _applications comes from
        /// "BusinessApplications", _databases from "Bases", _query from "Querys" and
        /// _dataCategories from "DataCategory". _task ("Task") and _tasks ("Tasks") are two
        /// separate types, so they must not be swapped when editing the definition lists.
        /// </summary>
        private MetadataTypesRecord _governanceProject, _policies, _standards, _owners, _processes, _steps, _task, _businessDomains, _subjects, _informations, _applications, _applicationInformation, _controls, _campaigns, _qualityIncidents, _remediations, _projectGDPR, _dataTreatments, _dataCategories, _treatmentPurposes, _trackingCnil, _containers, _servers, _databases, _dBlinks, _datasets, _schema, _dataProducts, _files, _tables, _views, _synonyms, _columns, _functions, _storedProcedures, _streams, _tasks, _projects, _treatments, _packages, _parameters, _transformations, _interfaces, _shortcuts, _documents, _dashboards, _sheets, _semanticLayers, _query, _objects;
        /// <summary>
        /// Assigned at the start of InnerExecute from GetOrCreateGroup.
        /// </summary>
        private TranslationGroupsRecord _entitiesTranslation;

        /// <summary>
        /// Only stores the services; no lookups happen here. All seeding data is fetched later, in
        /// InnerExecute. The context provider is handed straight to DataSeedingBase.
        /// </summary>
        public AssociationDefinitionsSeeding(CalreVikContextProvider contextProvider, IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations, IAssociationParametersSeedingOperations associationParametersOperations, IAssociationDefinitionsSeedingOperations associationDefinitionOperations, ITranslationSeedingOperations translationSeedingOperations, IUserSeedingOperations userSeedingOperations) : base(contextProvider)
        {
            _translationSeedingOperations = translationSeedingOperations;
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
            _associationParametersOperations = associationParametersOperations;
            _associationDefinitionOperations = associationDefinitionOperations;
            _translationSeedingOperations = translationSeedingOperations;
            _userSeedingOperations = userSeedingOperations;
        }

        /// <summary>
        /// Entry point called through DataSeedingBase. The order is fixed: translation group, then
        /// cached lookups, then the ordinary definitions, then the data-quality definition. Each
        /// step after LoadEntities reads the fields that LoadEntities fills.
        /// </summary>
        protected override void InnerExecute()
        {
            // The group key "Entities.AssociationDefinitions" and its description are passed
            // together with the entity translation type returned by GetTypeEntities and a true
            // flag. The group is created or fetched before any definition is written.
            _entitiesTranslation = _translationSeedingOperations.GetOrCreateGroup("Entities.AssociationDefinitions", "Labels for association definition in administration Area", _translationSeedingOperations.GetTypeEntities(), true);

            // Must come before the two Create calls. Otherwise every termination, type and user
            // argument they pass is still null.
            LoadEntities(); 
            CreateAssociationDefinitions();
            CreateDataQualityAssociationDefinitions();
        }

        /// <summary>
        /// Public so the lookups can be triggered outside InnerExecute. The three loaders read only
        /// the injected services and never each other's fields, so their order relative to each
        /// other does not matter.
        /// </summary>
        public void LoadEntities()
        {
            LoadUserAdmin();
            LoadLinkTerminations();
            LoadMetadataTypes();
        }

        /// <summary>
        /// Caches the admin user returned by IUserSeedingOperations. It becomes the user argument
        /// of every definition created in this class.
        /// </summary>
        public void LoadUserAdmin()
        {
            _user = _userSeedingOperations.GetAdminUser();
        } 

        /// <summary>
        /// Looks up the five terminations by their fixed names. Renaming a termination elsewhere
        /// means changing the matching string here, because nothing else in this class refers to
        /// them by name.
        /// </summary>
        public void LoadLinkTerminations()
        {
            _terminationParent = _associationParametersOperations.GetAssociationLinkTermination("Parent");
            _terminationChild = _associationParametersOperations.GetAssociationLinkTermination("Child");
            _terminationSource = _associationParametersOperations.GetAssociationLinkTermination("Source");
            _terminationTarget = _associationParametersOperations.GetAssociationLinkTermination("Target");
            _terminationNeutral = _associationParametersOperations.GetAssociationLinkTermination("Neutral");
        }

        /// <summary>
        /// One GetMetadataType call per field, each with a fixed internal name. The types are read
        /// once per run and reused by every definition call, so a type missing from this list
        /// cannot appear in any definition.
        /// </summary>
        public void LoadMetadataTypes()
        {
            _governanceProject = _metadataCategorizationSeedingOperations.GetMetadataType("GovernanceProject");
            _policies = _metadataCategorizationSeedingOperations.GetMetadataType("Policies");
            _standards = _metadataCategorizationSeedingOperations.GetMetadataType("Standards");
            _owners = _metadataCategorizationSeedingOperations.GetMetadataType("Owners");
            _processes = _metadataCategorizationSeedingOperations.GetMetadataType("Processes");
            _steps = _metadataCategorizationSeedingOperations.GetMetadataType("Steps");
            _task = _metadataCategorizationSeedingOperations.GetMetadataType("Task");
            _businessDomains = _metadataCategorizationSeedingOperations.GetMetadataType("BusinessDomains");
            _subjects = _metadataCategorizationSeedingOperations.GetMetadataType("Subjects");
            _informations = _metadataCategorizationSeedingOperations.GetMetadataType("Informations");
            // The field is called _applications but the lookup name is "BusinessApplications".
            _applications = _metadataCategorizationSeedingOperations.GetMetadataType("BusinessApplications");
            _applicationInformation = _metadataCategorizationSeedingOperations.GetMetadataType("ApplicationInformation");
            _controls = _metadataCategorizationSeedingOperations.GetMetadataType("Controls");
            _campaigns = _metadataCategorizationSeedingOperations.GetMetadataType("Campaigns");
            _qualityIncidents = _metadataCategorizationSeedingOperations.GetMetadataType("QualityIncidents");
            _remediations = _metadataCategorizationSeedingOperations.GetMetadataType("Remediations");
            _projectGDPR = _metadataCategorizationSeedingOperations.GetMetadataType("ProjectsGDPR");
            _dataTreatments = _metadataCategorizationSeedingOperations.GetMetadataType("DataTreatments");
            _dataCategories = _metadataCategorizationSeedingOperations.GetMetadataType("DataCategory");
            _treatmentPurposes = _metadataCategorizationSeedingOperations.GetMetadataType("TreatmentPurposes");
            _trackingCnil = _metadataCategorizationSeedingOperations.GetMetadataType("IncidentTrackingCNIL");
            _servers = _metadataCategorizationSeedingOperations.GetMetadataType("Servers");
            _containers = _metadataCategorizationSeedingOperations.GetMetadataType("Containers");
            // The lookup name is "Bases", even though the field is _databases.
            _databases = _metadataCategorizationSeedingOperations.GetMetadataType("Bases");
            _dBlinks = _metadataCategorizationSeedingOperations.GetMetadataType("DBLink");
            _datasets = _metadataCategorizationSeedingOperations.GetMetadataType("Dataset");
            _schema = _metadataCategorizationSeedingOperations.GetMetadataType("Schema");
            _dataProducts = _metadataCategorizationSeedingOperations.GetMetadataType("DataProduct");
            _files = _metadataCategorizationSeedingOperations.GetMetadataType("Files");
            _tables = _metadataCategorizationSeedingOperations.GetMetadataType("Tables");
            _views = _metadataCategorizationSeedingOperations.GetMetadataType("View");
            _synonyms = _metadataCategorizationSeedingOperations.GetMetadataType("Synonyms");
            _columns = _metadataCategorizationSeedingOperations.GetMetadataType("Columns");
            _functions = _metadataCategorizationSeedingOperations.GetMetadataType("Function");
            _storedProcedures = _metadataCategorizationSeedingOperations.GetMetadataType("StoredProcedure");
            _streams = _metadataCategorizationSeedingOperations.GetMetadataType("Streams");
            // "Tasks" fills _tasks, which is linked to schemas and tables. The singular "Task" in
            // _task is a different type, linked from steps.
            _tasks = _metadataCategorizationSeedingOperations.GetMetadataType("Tasks");
            _projects = _metadataCategorizationSeedingOperations.GetMetadataType("Projects");
            _treatments = _metadataCategorizationSeedingOperations.GetMetadataType("Treatments");
            _packages = _metadataCategorizationSeedingOperations.GetMetadataType("Package");
            _parameters = _metadataCategorizationSeedingOperations.GetMetadataType("Parameters");
            _transformations = _metadataCategorizationSeedingOperations.GetMetadataType("Transformations");
            _interfaces = _metadataCategorizationSeedingOperations.GetMetadataType("Interfaces");
            _shortcuts = _metadataCategorizationSeedingOperations.GetMetadataType("Shortcuts");
            _documents = _metadataCategorizationSeedingOperations.GetMetadataType("Documents");
            _dashboards = _metadataCategorizationSeedingOperations.GetMetadataType("Dashboard");
            _sheets = _metadataCategorizationSeedingOperations.GetMetadataType("Sheets");
            _semanticLayers = _metadataCategorizationSeedingOperations.GetMetadataType("SemanticLayer");
            // The lookup string is "Querys", spelled exactly as shown, and it fills _query.
            _query = _metadataCategorizationSeedingOperations.GetMetadataType("Querys");
            _objects = _metadataCategorizationSeedingOperations.GetMetadataType("Objects");
        }

        /// <summary>
        /// Issues every two-type definition, grouped by the termination pair passed as the third
        /// and fourth arguments. The pairs are Parent/Child first, then Source/Target, and finally
        /// Neutral/Neutral. In each call the first metadata type takes the first termination and
        /// the second type takes the second. For example, in the servers/databases call servers get
        /// Parent and databases get Child. The hierarchicalChild flag is always named.
        /// hierarchicalSource is only passed in some calls; where it is omitted, the call takes
        /// whatever default the operation declares.
        /// </summary>
        public void CreateAssociationDefinitions()
        {
            //********DaMa Hierarchical Data
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_servers, _databases, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            // Together with the servers/databases call above, this begins a containment chain:
            // server to database, database to schema, schema to tables, views, synonyms and other
            // objects, and tables, views, synonyms and files to columns. Changing one link changes
            // which parent a type can hang under.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_databases, _schema, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_databases, _dataProducts, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _synonyms, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _tables, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _views, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _functions, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _storedProcedures, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _streams, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _tasks, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_schema, _semanticLayers, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _columns, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _columns, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_files, _columns, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _columns, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_datasets, _objects, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_servers, _files, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            // First Parent/Child definitions in this block with hierarchicalChild set to true.
            // Semantic layers over objects and datasets, and business applications over
            // application information, are flagged this way, while the database containment calls
            // above pass false.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_semanticLayers, _objects, _terminationParent, _terminationChild, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_semanticLayers, _datasets, _terminationParent, _terminationChild, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _applicationInformation, _terminationParent, _terminationChild, _user, hierarchicalChild:true);
            // A type can be linked to itself. Here transformations are parent and child of each
            // other. The same pair appears again under Source/Target further down.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _transformations, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_qualityIncidents, _remediations, _terminationParent, _terminationChild, _user, hierarchicalChild:false);

            
            //********GBCP : for Indexing processing optimization
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _databases, _terminationParent, _terminationChild, _user, hierarchicalChild:false);


            //********DaTo : for Indexing processing optimization
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_documents, _parameters, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            // Containers sit between servers and files, and the next call links servers to
            // containers. Both of these calls exist alongside the direct servers/files definition
            // above, so a file can hang under either a server or a container.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_containers, _files, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_servers, _containers, _terminationParent, _terminationChild, _user, hierarchicalChild:false);
            // Columns can be parent and child of columns. The pair is passed again with
            // Source/Target in the mapping block, so the same two types carry two definitions that
            // differ only in their terminations.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _columns, _terminationParent, _terminationChild, _user, hierarchicalChild: false);

            //********GoPro : Governance Project
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _subjects, _terminationParent, _terminationChild, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_processes, _steps, _terminationParent, _terminationChild, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_subjects, _informations, _terminationParent, _terminationChild, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_subjects, _subjects, _terminationParent, _terminationChild, _user, hierarchicalChild: true);

            //********DaMa Mappings
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _dataProducts, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _dataProducts, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Business applications and databases were already paired with Parent/Child in the
            // indexing section above. This call adds a second definition for the same pair with
            // Source/Target terminations.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _databases, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _columns, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_campaigns, _controls, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_documents, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_objects, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_documents, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dashboards, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_sheets, _dashboards, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_files, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_datasets, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dataTreatments, _files, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dataTreatments, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_informations, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_files, _semanticLayers, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _semanticLayers, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _semanticLayers, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _semanticLayers, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _objects, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_informations, _objects, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_objects, _objects, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            // First call that names hierarchicalSource explicitly, here as false, while
            // hierarchicalChild is also false.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _databases, _terminationSource, _terminationTarget, _user, hierarchicalChild:false, hierarchicalSource: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _processes, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dataCategories, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dataTreatments, _dataCategories, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_trackingCnil, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _dataTreatments, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_shortcuts, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_steps, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_steps, _task, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _synonyms, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Subjects to tables passes both hierarchical flags as false, like the
            // owners/databases call above.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_subjects, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild:false, hierarchicalSource:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _synonyms, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _views, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Lineage pairs are written in both directions, transformations to columns and then
            // columns to transformations, because source and target are fixed by argument
            // position. Leaving out one direction removes only that direction.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _columns, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _files, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_files, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _synonyms, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _views, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Transformations to transformations again, this time with Source/Target. It sits
            // beside the Parent/Child self-link in the first block.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _files, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_files, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_parameters, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _shortcuts, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _synonyms, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _views, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Treatments, views and tables each get a Source/Target self-link so that an item can
            // feed another item of the same type.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _synonyms, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _views, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _views, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Sheets and documents are linked in both directions with different flags. Sheets to
            // documents passes hierarchicalChild true, and the reverse call on the next line
            // passes false.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_sheets, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild:true); 
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_documents, _sheets, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_objects, _sheets, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_projects, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_projects, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Projects reach treatments and transformations both directly and through packages,
            // because projects to packages and packages to treatments and transformations are
            // separate definitions.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_projects, _packages, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_packages, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_packages, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_projects, _files, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Parameters are the source here and projects the target. Elsewhere treatments and
            // objects are the source and parameters the target.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_parameters, _projects, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_objects, _query, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_query, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_datasets, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_views, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_synonyms, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_projects, _datasets, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);



            //********GBCP Mappings : for Indexing processing optimization
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_informations, _applicationInformation, _terminationSource, _terminationTarget, _user, hierarchicalChild:true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applicationInformation, _columns, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            // Self-link between business applications with both flags left at the default for
            // hierarchicalSource.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applications, _treatments, _terminationSource, _terminationTarget, _user, hierarchicalChild:false);


            //********DATA OPERATION GDPR
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _dashboards, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_dataTreatments, _treatmentPurposes, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            // Quality incidents point to campaigns and controls as targets. The
            // incident-to-remediation link is instead a Parent/Child definition in the first
            // block.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_qualityIncidents, _campaigns, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_qualityIncidents, _controls, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);


            //********MetaData Platform

            //-> ApplicationInformation
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_applicationInformation, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild: true);

            //-> Entity
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_informations, _dashboards, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _parameters, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_processes, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild: false);
            // One of the few calls with both hierarchicalChild and hierarchicalSource set to true.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_servers, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild: true, hierarchicalSource: true);
            // Subjects to owners reverses the Parent/Child owners-to-subjects definition in the
            // governance block, using Source/Target and different flags.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_subjects, _owners, _terminationSource, _terminationTarget, _user, hierarchicalChild:true, hierarchicalSource:false);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _applicationInformation, _terminationSource, _terminationTarget, _user, hierarchicalChild: true, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_treatments, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_interfaces, _columns, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_interfaces, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_businessDomains, _subjects, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _businessDomains, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_owners, _informations, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_steps, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_objects, _parameters, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            // Stored procedures are linked in both directions with transformations and with
            // tables, and to themselves. Every call in this run passes hierarchicalSource true.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_transformations, _storedProcedures, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_storedProcedures, _transformations, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_storedProcedures, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _storedProcedures, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_storedProcedures, _storedProcedures, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_qualityIncidents, _applicationInformation, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _streams, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            // Tables to tasks and tasks to tables use _tasks ("Tasks"), not the _task type that
            // steps point to.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tables, _tasks, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_tasks, _tables, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_storedProcedures, _objects, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_semanticLayers, _documents, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);

            //********GBCP Governance
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_governanceProject, _policies, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_governanceProject, _standards, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_governanceProject, _owners, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_governanceProject, _processes, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_policies, _applications, _terminationSource, _terminationTarget, _user, hierarchicalChild: false, hierarchicalSource: true);

            //********MetaData Neutral : Neutral (no parent, no source)
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_columns, _informations, _terminationNeutral, _terminationNeutral, _user, hierarchicalChild: false, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_controls, _applicationInformation, _terminationNeutral, _terminationNeutral, _user, hierarchicalChild: false, hierarchicalSource: true);
            // Steps to subjects and steps to documents are the only Neutral definitions with
            // hierarchicalChild true.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_steps, _subjects, _terminationNeutral, _terminationNeutral, _user, hierarchicalChild: true, hierarchicalSource: true);
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_steps, _documents, _terminationNeutral, _terminationNeutral, _user, hierarchicalChild: true, hierarchicalSource: true);
            // The final false is positional after the named hierarchicalChild argument. C# accepts
            // this only because hierarchicalChild sits in its own position, and the extra false
            // then binds to the next parameter by position. Reordering the operation's parameters
            // would change what this false means.
            _associationDefinitionOperations.GetOrCreateAssociationDefinition(_informations, _applications, _terminationNeutral, _terminationNeutral, _user, hierarchicalChild: false, false);
        }
        

        /// <summary>
        /// Builds the multi-element data-quality definitions. At present it is called only for
        /// application information; adding another type means adding another
        /// CreateDataQualityAssociationDefinition call here.
        /// </summary>
        private void CreateDataQualityAssociationDefinitions()
        {
            // Relies on _applicationInformation, _controls, _campaigns, _terminationNeutral and
            // _user having been filled by LoadEntities.
            CreateDataQualityAssociationDefinition(_applicationInformation);
        }

        /// <summary>
        /// Builds one definition with three elements: the given type, controls and campaigns, each
        /// with the Neutral termination. It passes them to
        /// GetOrCreateAssociationDefinitionNElements and then attaches French and English labels
        /// derived from the type's InternalName.
        /// </summary>
        private void CreateDataQualityAssociationDefinition(MetadataTypesRecord metadataType)
        {
            var elements = new List<AssociationDefinitionElement>();
            // The element list keeps insertion order: the given type first, then controls, then
            // campaigns. All three use the same Neutral termination, so no element is marked as
            // parent or source.
            elements.Add(new AssociationDefinitionElement(metadataType, _terminationNeutral));
            elements.Add(new AssociationDefinitionElement(_controls, _terminationNeutral));
            elements.Add(new AssociationDefinitionElement(_campaigns, _terminationNeutral));

            // Reading InternalName requires metadataType to be non-null. A null argument throws a
            // NullReferenceException here, after the element list has been built but before any
            // definition is requested.
            var label = metadataType.InternalName;
            // The false and true arguments are passed positionally. The returned definition is
            // what the translation on the next line is attached to.
            var assoc = _associationDefinitionOperations.GetOrCreateAssociationDefinitionNElements(elements, _user, false, true);

            // Argument order follows CreateTranslationFields: entity, comment, French label,
            // English label, French description, English description. For a type whose
            // InternalName is "Orders", the labels become "Contrôles Orders Campagnes" and
            // "Controls Orders Campaigns", and the descriptions become "Qualité de données pour le
            // type Orders" and "Data quality for Orders".
            _translationSeedingOperations.CreateTranslationForEntity(
                assoc,
                "Data quality default association definition",
                "Contrôles " + label + " Campagnes",
                "Controls " + label + " Campaigns",
                "Qualité de données pour le type " + label,
                "Data quality for " + label
                );
        }
        
        #region DataSeedingBase  overriding
        
        /// <summary>
        /// Value reported to DataSeedingBase. This class reads users, link terminations, metadata
        /// types and a translation type that it does not create itself, so any change here must
        /// keep it ordered after whatever seeds those records.
        /// </summary>
        public override int Priority => 35000;

        /// <summary>
        /// Category reported to DataSeedingBase: entity seeding.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        #region Utilities

        /// <summary>
        /// Helper that attaches French and English label and description translations to a field
        /// seeding result, labelled with the field's InternalName and a caller-supplied comment.
        /// </summary>
        private void CreateTranslationFields(FieldSeedingResult fieldResult, string french, string english, string frenchDescription, string englishDescription, string comment)
        {
            // A result whose Operation is Update returns without adding translations. Only results
            // with any other operation value get them.
            if (fieldResult.Operation==EntitiesOperationEnum.Update)
            {
                return;
            }
            var internalCreatedField = fieldResult.Field;
            // The comment passed to the translation quotes both parts. For a field named "Code"
            // and comment "Tables", it reads "Code" for "Tables", with the double quotes included
            // in the string.
            _translationSeedingOperations.CreateTranslationForEntity(internalCreatedField, $"\"{internalCreatedField.InternalName}\" for \"{comment}\"", french, english, frenchDescription, englishDescription);
        }
        #endregion
    }
}
