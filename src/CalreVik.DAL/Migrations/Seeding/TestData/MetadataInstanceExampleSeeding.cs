/*
 * When test data is enabled, creates a fixed set of sample metadata instances across functional,
 * data quality and technical metadata types. Any instance whose label already exists for its type
 * is skipped. InnerExecute resolves each metadata type and the Custom domain once, then calls
 * CreateMetadataInstance per sample with its label and description, plus an optional domain,
 * update flag and technology key. CreateMetadataInstance turns these into a list of field values:
 * Name, Description, Responsible for two types, DomainId and optionally ToolTechnology. It then
 * passes that list, with the admin user, to the instance seeding operations.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Contracts;
using NLog;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.TestData
{
    /// <summary>
    /// This class is used to add test metadata instances
    /// </summary>
    public class MetadataInstanceExampleSeeding : DataSeedingBase
    {
        /// <summary>
        /// Injected helpers covering metadata type, field, user, value list and domain lookups,
        /// plus the builders that assemble field values and create the instances.
        /// </summary>
        private readonly IMetadataInstanceSeedingOperations _metadataInstanceSeedingOperations;
        private readonly IUserSeedingOperations _userSeedingOperations;
        private readonly IDomainsRecordRepository _domainsRecordRepository;
        private readonly IFieldValuesSeedingOperations _fieldValuesSeedingOperations;
        private readonly IValueListSeedingOperations _valueListSeedingOperations;
        private readonly IFieldSeedingOperations _fieldSeedingOperations;
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;

        /// <summary>
        /// Default constructor, dependency injection uses it.
        /// </summary>
        /// <param name="contextProvider"></param>
        public MetadataInstanceExampleSeeding(CalreVikContextProvider contextProvider,
                                                        IFieldSeedingOperations fieldSeedingOperations,
                                                        IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations,
                                                        IMetadataInstanceSeedingOperations metadataInstanceSeedingOperations,
                                                        IUserSeedingOperations userSeedingOperations,
                                                        IDomainsRecordRepository domainsRecordRepository,
                                                        IFieldValuesSeedingOperations fieldValuesSeedingOperations,
                                                        IValueListSeedingOperations valueListSeedingOperations) : base(contextProvider)
        {
            _metadataInstanceSeedingOperations = metadataInstanceSeedingOperations;
            _userSeedingOperations = userSeedingOperations;
            _domainsRecordRepository = domainsRecordRepository;
            _fieldValuesSeedingOperations = fieldValuesSeedingOperations;
            _valueListSeedingOperations = valueListSeedingOperations;
            _fieldSeedingOperations = fieldSeedingOperations;
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations;
        }

        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void InnerExecute()
        {
            // Guard on the flag from DataSeedingBase: when false, no metadata type is looked up
            // and no instance is created.
            if(!CreateTestData)
            {
                Logger.Info("CreateTestData is false : exiting MetadataInstanceExampleSeeding");
                return;
            }

            // Each lookup passes the internal name, two further strings and false, for example
            // Servers with Cartography and Technical. The returned records supply the
            // MetadataTypeId and InternalName that CreateMetadataInstance relies on.
            var informationMt = _metadataCategorizationSeedingOperations.GetMetadataType("Informations", "Functional", "Functional", false);
            var subjectMt = _metadataCategorizationSeedingOperations.GetMetadataType("Subjects", "Functional", "Functional", false);
            var applicationInfoMt = _metadataCategorizationSeedingOperations.GetMetadataType("ApplicationInformation", "Applicative", "Functional", false);
            var campaignMt = _metadataCategorizationSeedingOperations.GetMetadataType("Campaigns", "DataQuality", "Functional", false);
            var controlMt = _metadataCategorizationSeedingOperations.GetMetadataType("Controls", "DataQuality", "Functional", false);

            var serverMt = _metadataCategorizationSeedingOperations.GetMetadataType("Servers", "Cartography", "Technical", false);
            var basesMt = _metadataCategorizationSeedingOperations.GetMetadataType("Bases", "Cartography", "Technical", false);
            var tableMt = _metadataCategorizationSeedingOperations.GetMetadataType("Tables", "Cartography", "Technical", false);
            var fileMt = _metadataCategorizationSeedingOperations.GetMetadataType("Files", "Cartography", "Technical", false);
            var columnMt = _metadataCategorizationSeedingOperations.GetMetadataType("Columns", "Cartography", "Technical", false);
            var transformationMt = _metadataCategorizationSeedingOperations.GetMetadataType("Transformations", "Cartography", "Technical", false);
            var viewMt = _metadataCategorizationSeedingOperations.GetMetadataType("View", "Cartography", "Technical", false);


            // Fetched once and passed only for the inter-domain control below; every other sample
            // leaves the domain null and so falls back to the common domain.
            var customDomainRecord = _domainsRecordRepository.GetByInternalName(Contracts.Constants.DomainsKeys.Custom);

            //Informations
            CreateMetadataInstance("Chiffre d'affaires Prix de Revient (CA PR)", "Chiffre d'affaires au prix d'achat de revient. Ce prix correspond au prix négocié avec le fournisseur auquel on ajoute les frais annexes (coût de transport, frais de douane…)", informationMt, null);

            //Applications
            CreateMetadataInstance("Numéro de téléphone client (avec qualité données)", "Le numéro de téléphone fourni par le client lors de son inscription.", applicationInfoMt, null);

            //Informations
            CreateMetadataInstance("Coloris du produit", "<font color='#009933'>Coloris </font>du<font color='#ff0000'> produit</font>", informationMt, null);
            CreateMetadataInstance("Pantone", "Référence de la teinte dans le nuancier international des couleurs pantone", informationMt, null);
            // Passing true for fillUpdateInfos forwards that flag to the instance creation call;
            // only this sample and Infos Assuré set it.
            CreateMetadataInstance("Age du client", "Age du client calculé à partir de sa date de naissance.", informationMt, null, true);
            CreateMetadataInstance("Téléphone (O/N)", "Indique si on connait le n° de téléphone fixe de client. Valeur possible : O, N, NR (non renseigné)", informationMt, null);
            CreateMetadataInstance("Portable (O/N)", "Indique si on connait le n° de téléphone portable de client. Valeur possible : O, N, NR (non renseigné)", informationMt, null);
            CreateMetadataInstance("Classe Client", "Qualité du client en fonction de sa RF.. TBC (très bon) : RF 15,14,12,11. BV (bon) : RF 13,10,9,8. M (moyen) : RF 12,11,7,6,5. F (faible) : RF 4,3,2,1", informationMt, null);

           
            //Campagnes
            CreateMetadataInstance("Campagne CRM marketing 2018", "Campagne sur l'outil CRM lancée par le marketing en 2018", campaignMt, null);
            CreateMetadataInstance("Campagne CRM marketing 2019", "Campagne sur l'outil CRM lancée par le marketing en 2019", campaignMt, null);

            //Contrôles
            CreateMetadataInstance("Format français respecté", "Contrôle vrai si l'information semble conforme au format français normalisé", controlMt, null);
            CreateMetadataInstance("Information fournie", "Contrôle vrai si l'information a bien été remplie", controlMt, null);
            // The only call with an explicit domain, so its DomainId value is the Custom domain's
            // id rather than the common domain's.
            CreateMetadataInstance("Contrôle du domaine Custom", "Contrôle utilisé pour la qualité de donnée inter domaine", controlMt, customDomainRecord);

            // Subject samples omit the domain, so they get the common domain; being Subjects, they
            // also receive a Responsible value.
            CreateMetadataInstance("Sujet Test", "Ce sujet sert aux classes de tests, il est créé par le seeding", subjectMt);
            //Subjects
            CreateMetadataInstance("Tiers", "Personne physique ou personne morale ayant signé la demande d’adhésion, répondant aux conditions d’admission à l’assurance et sur laquelle reposent les garanties souscrites.", subjectMt);
            CreateMetadataInstance("Utilisateur", "Utilisateur GalviVia", subjectMt);
            CreateMetadataInstance("Partenaire", "Partenaire", subjectMt);
            CreateMetadataInstance("Souscription", "Souscription", subjectMt);
            CreateMetadataInstance("Infos Assuré", "Infos Assuré", subjectMt, null, true);
            CreateMetadataInstance("Apporteur", "Organisme qui apporte le contrat à la BRIDEVEL, la plupart du temps il s’agit d’une banque. La BRIDEVEL n’assure pas directement les particuliers.", subjectMt);
            CreateMetadataInstance("Agence", "Agence", subjectMt);
            CreateMetadataInstance("Produit", "Un produit est un ensemble de garanties.", subjectMt);
            CreateMetadataInstance("Option", "Option", subjectMt);
            CreateMetadataInstance("Garantie", "Engagement envers un assuré.", subjectMt);
            CreateMetadataInstance("Tarif", "Tarif", subjectMt);
            CreateMetadataInstance("Pièces", "Pièces", subjectMt);
            CreateMetadataInstance("Contrat", "Un contrat est un prêt ou une AFN transformée en contrat. Il concerne un ou plusieurs assurés et une ou plusieurs garanties.", subjectMt);
            CreateMetadataInstance("Sinistre", "Evénement (incendie, vol, dégat des eaux, décès) qui fait jouer les garanties du contrat : indemnité, capital ou rente.", subjectMt);
            CreateMetadataInstance("Déclaration", "Déclaration", subjectMt);
            CreateMetadataInstance("Prestation", "Prestation", subjectMt);
            CreateMetadataInstance("Cotisation", "La cotisation est le prix que le preneur d’assurance doit payer pour pouvoir bénéficier de la couverture d’assurance en cas de sinistre.", subjectMt);


            // Technologies
            CreateMetadataInstance("Serveur 1", "Ce serveur sert aux classes de tests, il est créé par le seeding", serverMt);
            CreateMetadataInstance("Serveur 2", "Ce serveur sert aux classes de tests, il est créé par le seeding", serverMt);
            CreateMetadataInstance("Base 1", "Cette base sert aux classes de tests, il est créé par le seeding", basesMt);
            CreateMetadataInstance("Base 2", "Cette base sert aux classes de tests, il est créé par le seeding", basesMt);
            CreateMetadataInstance("Table 1", "Cette table sert aux classes de tests, il est créé par le seeding", tableMt);
            CreateMetadataInstance("Table 2", "Cette table sert aux classes de tests, il est créé par le seeding", tableMt);
            CreateMetadataInstance("Fichier 1", "Ce fichier sert aux classes de tests, il est créé par le seeding", fileMt);
            CreateMetadataInstance("Fichier 2", "Ce fichier sert aux classes de tests, il est créé par le seeding", fileMt);
            CreateMetadataInstance("Colonne 1", "Cette colonne sert aux classes de tests, il est créé par le seeding", columnMt);
            CreateMetadataInstance("Colonne 2", "Cette colonne sert aux classes de tests, il est créé par le seeding", columnMt);
            // The only call with a technology key; it adds a ToolTechnology value when a
            // Technology_Internal value list holding a matching choice is found.
            CreateMetadataInstance("Transformation 1", "Transformation pour test", transformationMt, null, false, "SAP BODS");
            CreateMetadataInstance("Vue 1", "Vue pour test", viewMt);
        }

        /// <summary>
        /// Idempotent per metadata type and label: if GetMetadataInstance finds an instance with
        /// this MetadataTypeId and mainLabel, nothing is written, so rerunning the seeding does not
        /// duplicate samples. An existing instance is left as it is even when the description or
        /// domain passed here differ.
        /// </summary>
        private void CreateMetadataInstance( string mainLabel, string description, MetadataTypesRecord metadataType, DomainsRecord domain = null, bool fillUpdateInfos = false, string technologyKey = null)
        {
            // Fetched before the existence check, so the admin user is looked up on every call,
            // including skipped ones. It is the user attached to each field value and to the
            // created instance.
            var userRecord = _userSeedingOperations.GetAdminUser();
            if (_metadataInstanceSeedingOperations.GetMetadataInstance(metadataType.MetadataTypeId, mainLabel) == null)
            {
                var fieldValues = new List<FieldValuesRecord>();

                // Fields are resolved by name for this type's id, so the same name such as Name or
                // Description maps to a separate field on each metadata type.
                var name = _fieldSeedingOperations.GetMetadataTypeField("Name", metadataType.MetadataTypeId);

                var fieldValue = _fieldValuesSeedingOperations.MakeFieldValue(name, mainLabel, userRecord);
                fieldValues.Add(fieldValue);

                var descriptionField = _fieldSeedingOperations.GetMetadataTypeField("Description", metadataType.MetadataTypeId);

                var fieldValueDesc = _fieldValuesSeedingOperations.MakeFieldValue(descriptionField, description, userRecord);
                fieldValues.Add(fieldValueDesc);


                // Only these two types get a Responsible value; each of their instances receives
                // the fixed text Directeur commercial, and instances of other types get none.
                if (metadataType.InternalName == "Subjects" || metadataType.InternalName == "Informations")
                {
                    var responsibleField = _fieldSeedingOperations.GetMetadataTypeField("Responsible", metadataType.MetadataTypeId);

                    var fieldValueResponsible = _fieldValuesSeedingOperations.MakeFieldValue(responsibleField, "Directeur commercial", userRecord);
                    fieldValues.Add(fieldValueResponsible);
                }

                // A null domain, the default for most calls, is replaced by the common domain, so
                // every created instance carries a DomainId value.
                if (domain == null)
                    domain = _domainsRecordRepository.GetCommonDomain();

                var domainId = _fieldSeedingOperations.GetMetadataTypeField("DomainId", metadataType.MetadataTypeId);

                // The domain is stored as its id in text form; a DomainId of 3 becomes the value
                // "3".
                var domainIdFieldValue = _fieldValuesSeedingOperations.MakeFieldValue(domainId, domain.DomainId.ToString(), userRecord);
                fieldValues.Add(domainIdFieldValue);

                // ToolTechnology is added only when a key is given, the Technology_Internal value
                // list exists and it holds a choice matching the key. If either lookup returns
                // null, the instance is still created, just without this value.
                if (technologyKey != null)
                {

                    var technologyInternal = _valueListSeedingOperations.GetValueList("Technology_Internal");

                    if (technologyInternal != null)
                    {
                        var sapbodstransformation = _valueListSeedingOperations.GetValueListChoice(technologyKey, technologyInternal.ValueListId);

                        if (sapbodstransformation != null)
                        {
                            var toolTechField = _fieldSeedingOperations.GetMetadataTypeField("ToolTechnology", metadataType.MetadataTypeId);

                            // The choice id is wrapped in square brackets; a choice id of 17 is
                            // stored as "[17]".
                            var fieldValueToolTech = _fieldValuesSeedingOperations.MakeFieldValue(toolTechField, $"[{sapbodstransformation.ValueListChoiceId}]", userRecord);
                            fieldValues.Add(fieldValueToolTech);
                        }
                    }
                }


                // All collected values go in one call with the admin user and fillUpdateInfos, in
                // the order Name, Description, optional Responsible, DomainId, optional
                // ToolTechnology.
                _metadataInstanceSeedingOperations.CreateMetadataInstance(metadataType.MetadataTypeId, fieldValues, userRecord, fillUpdateInfos);
            }
        }

        public override int Priority => -10000;      

        /// <summary>
        /// Shares the Entities category with FieldsExampleSeeding.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
