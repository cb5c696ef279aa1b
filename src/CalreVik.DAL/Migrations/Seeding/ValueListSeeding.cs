/*
 * Seeds the translated value lists and their choices through an injected
 * IValueListSeedingOperations, as one DataSeedingBase step whose work happens in InnerExecute.
 * Each private method first obtains a parent list by passing an internal name, French and English
 * labels, French and English descriptions and four boolean flags to
 * GetOrCreateValueListWithTranslation. It then hands the returned record to
 * GetOrCreateValueListChoiceWithTranslation once per choice, sometimes with a display order or an
 * icon file name. The only state the methods share is the operations object stored by the
 * constructor, and no method passes a result to another. Priority and Category give the seeding
 * infrastructure a fixed ordering value and category for this seeder.
 */
using CalreVik.Connectivity.Models.Cartography.Constants;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.Helpers;
using System;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Implementation de l'interface <see cref="IDataOperationsAccess"/>
    /// </summary>
    /// <remarks>
    /// Cette classe est une implementation de l'interface <see cref="IDataOperationsAccess"/>, 
    ///  elle meme etant issue d'une implementation de l'interface <see cref="ISeeder"/> de Evolve;
    /// Toutes les instructions de rechargement de donnees doivent être effectuées lors de l'execution de la methode Seed().
    /// </remarks>
    public class ValueListSeeding : DataSeedingBase
    {
        /// <summary>
        /// Performs every list and choice write in this class; InnerExecute reaches the database
        /// only through the private methods that call it.
        /// </summary>
        private readonly IValueListSeedingOperations _valueListSeedingOperations;

        /// <summary>
        /// The context provider goes to DataSeedingBase, while the list operations object is kept
        /// for the seeding methods.
        /// </summary>
        public ValueListSeeding(
            CalreVikContextProvider contextProvider,
            IValueListSeedingOperations valueListSeedingOperations
            ) : base(contextProvider)
        {
            // A null operations object fails here with ArgumentNullException at construction time,
            // so the seeding methods can use the field without checking it.
            _valueListSeedingOperations = valueListSeedingOperations ?? throw new ArgumentNullException(nameof(valueListSeedingOperations));
        }

        /// <summary>
        /// Runs the sixteen list builders one after another. Each builds one list and its choices
        /// and reads nothing another produced, so adding a list means writing one more private
        /// method and calling it here.
        /// </summary>
        protected override void InnerExecute()
        {
            CreateAndTranslateValueListForInformationType();
            CreateAndTranslateValueListForDomain();
            CreateAndTranslateValueListForDuration();
            CreateAndTranslateValueListForResponsible();
            CreateAndTranslateValueListForTime();
            CreateAndTranslateValueListForZone();
            CreateAndTranslateValueListForUpdateCount();
            CreateAndTranslateValueListForThresholdType();
            CreateAndTranslateValueListForState();
            CreateAndTranslateValueListForPrioritization();

            CreateAndTranslateValueListForGDPRSecurityMeasure();
            CreateAndTranslateValueListForGDPRRisk();

            // These four lists pass flag combinations other than the false, true, true, false used
            // by most lists above, and three of them also set display orders or icons on their
            // choices.
            CreateAndTranslateValueListForProjectState();
            CreateAndTranslateValueListForCategoryOrFunction();
            CreateAndTranslateValueListForRanking();
            CreateAndTranslateValueListForTechnology();
        }

        private void CreateAndTranslateValueListForInformationType()
        {
            // The positional arguments follow the parameter names used in the named calls further
            // down: internal name, French label, English label, French description, English
            // description, then the four flags. In this list each description repeats its label.
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("InformationType", "Type de l'information", "Information type", "Type de l'information", "Information type", false, true, true, false);
            // The first argument is the record returned by the list call just above, which is how
            // the choice is attached to this list. It is followed by the internal name, French
            // label, English label, French description and English description.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "information", "Information", "Information", "Information", "Information");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "indicator", "Indicateur", "Indicator", "Indicateur", "Indicator");
        }

        private void CreateAndTranslateValueListForDomain()
        {
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("domainList", "Domaine", "Domain", "Domaine", "Domain", false, true, true, false);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "financesChoice", "Finances", "Finances", "Finances", "Finances");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "commercialChoice", "Commercial", "Commercial", "Commercial", "Commercial");
            // The R.H./H.R. label also appears in responsibleList, but there its internal name is
            // hrResponsibleChoice, so the two lists never share a choice key.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "hrChoice", "R.H.", "H.R.", "R.H.", "H.R.");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "logisticsChoice", "Logistique", "Logistics", "Logistique", "Logistics");
        }

        private void CreateAndTranslateValueListForResponsible()
        {
            // Six choices. Their internal names end in ResponsibleChoice or Choice and are
            // distinct from the domainList keys, even where the labels match.
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("responsibleList", "Responsable", "Responsible", "Responsable", "Responsible", false, true, true, false);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "commercialResponsibleChoice", "Commercial", "Commercial", "Commercial", "Commercial");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "managementControlChoice", "Contrôle de gestion", "Management control", "Contrôle de gestion", "Management control");
            // The descriptions spell the abbreviation out in full, so here the label and the
            // description differ, unlike in domainList.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "hrResponsibleChoice", "R.H.", "H.R.", "Ressources humaines", "Human ressources");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "logisticsResponsibleChoice", "Logistique", "Logistics", "Logistique", "Logistics");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "accountingChoice", "Compatibilité", "Accounting", "Compatibilité", "Accounting");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "computerScienceChoice", "Informatique", "Computer science", "Informatique", "Computer science");
        }

        private void CreateAndTranslateValueListForThresholdType()
        {
            // This is the one list in the first group passed true, false, true, false instead of
            // false, true, true, false.
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("ThresholdType", "Type de seuil", "Threshold type", "Type de seuil", "Threshold type", true, false, true, false);
            // The label names the comparison with the thresholds, while the description is the
            // shorter Ascendant/Ascending or Descendant/Descending.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "ascendingListChoice", "Au-dessus des seuils", "Above thresholds", "Ascendant", "Ascending");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "descendingListChoice", "En-dessous des seuils", "Below thresholds", "Descendant", "Descending");
        }

        private void CreateAndTranslateValueListForRanking()
        {
            // Passed true, false, false, true. The descriptions list the three grades rather than
            // repeating the label.
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("Ranking_Internal", "Classification", "Ranking", "Liste de valeur pour la classification: bronze, argent, or", "Value list for ranking: bronze, silver, gold", true, false, false, true);
            // Display orders go 5, 10, 15 from Gold to Bronze, leaving free values between them (7
            // falls between Gold and Silver). Each grade names an icon file built from its
            // internal name plus .png.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "Gold", "Or", "Gold", "Grade or", "Gold grade", displayOrder: 5, iconInternalFileName: "Gold.png");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "Silver", "Argent", "Silver", "Grade argent", "Silver grade", displayOrder: 10, iconInternalFileName: "Silver.png");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "Bronze", "Bronze", "Bronze", "Grade bronze", "Bronze grade", displayOrder: 15, iconInternalFileName: "Bronze.png");
        }

        private void CreateAndTranslateValueListForDuration()
        {
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("durationList", "Durée", "Duration", "Durée", "Duration", false, true, true, false);
            // The internal names spell the amount in words, from oneWeekChoice to fourYearChoice,
            // while the labels use digits.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "oneWeekChoice", "1 semaine", "1 week", "1 semaine", "1 week");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "oneMonthChoice", "1 mois", "1 month", "1 mois", "1 month");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "oneYearChoice", "1 an", "1 year", "1 an", "1 year");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "twoYearChoice", "2 ans", "2 years", "2 ans", "2 years");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "threeYearChoice", "3 ans", "3 years", "3 ans", "3 years");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, "fourYearChoice", "4 ans", "4 years", "4 ans", "4 years");
        }

        private void CreateAndTranslateValueListForUpdateCount()
        {
            var parentValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("updateCountList", "Nombre de modifications", "Number of modifications", "Nombre de modifications", "Number of modifications", false, true, true, false);
            // Produces nine choices, for i from 1 to 9 inclusive. For i = 3, the internal name,
            // both labels and both descriptions are all the string "3".
            for (int i = 1; i <= 9; i++)
            {
                // One string serves as the key and as every label, since a single digit reads the
                // same in French and English.
                var choiceInternalName = i.ToString();
                _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(parentValueList, choiceInternalName, choiceInternalName, choiceInternalName, choiceInternalName, choiceInternalName);
            }
        }

        private void CreateAndTranslateValueListForTime()
        {
            var timeValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("timeList", "Temps", "Time", "Temps", "Time", false, true, true, false);
            // Choices are requested from the largest period, year, down to day, with no display
            // order passed.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(timeValueList, "yearChoice", "Année", "Year", "Année", "Year");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(timeValueList, "quarterChoice", "Trimestre", "Quarter", "Trimestre", "Quarter");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(timeValueList, "monthChoice", "Mois", "Month", "Mois", "Month");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(timeValueList, "weekChoice", "Semaine", "Week", "Semaine", "Week");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(timeValueList, "dayChoice", "Jour", "Day", "Jour", "Day");
        }

        private void CreateAndTranslateValueListForZone()
        {
            // The list is stored under the internal name locationList, whatever the method and
            // variable are called, so lookups of this list go by locationList.
            var zoneValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("locationList", "Localisation", "Location", "Localisation", "Location", false, true, true, false);
            // Choices run from zone through country, region and department down to city.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(zoneValueList, "zoneChoice", "Zone", "Zone", "Zone", "Zone");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(zoneValueList, "countryChoice", "Pays", "Country", "Pays", "Country");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(zoneValueList, "regionChoice", "Region", "Region", "Region", "Region");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(zoneValueList, "departmentChoice", "Département", "Department", "Département", "Department");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(zoneValueList, "cityChoice", "Ville", "City", "Ville", "City");
        }

        private void CreateAndTranslateValueListForState()
        {
            var stateValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("State", "Etat", "State", "Etat", "State", false, true, true, false);

            // The named arguments french, english, frenchDescription and englishDescription
            // confirm the positional order used by the unnamed calls elsewhere in this class.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(stateValueList, "StateWaiting", french: "En attente", english: "Waiting", frenchDescription: "En attente", englishDescription: "Waiting");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(stateValueList, "StateInProgress", french: "En cours", english: "In progress", frenchDescription: "En cours", englishDescription: "In progress");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(stateValueList, "StateFinished", french: "Terminé", english: "Finished", frenchDescription: "Terminé", englishDescription: "Finished");
        }

        private void CreateAndTranslateValueListForPrioritization()
        {
            // Named french and english arguments sit in their own positions, which is why C#
            // accepts the positional descriptions and flags after them.
            var prioritizationValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("Prioritization", french: "Priorisation", english: "Prioritization", "Priorisation", "Prioritization", false, true, true, false);

            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(prioritizationValueList, "PrioritizationHigh", french: "Elevée", english: "High", frenchDescription: "Elevée", englishDescription: "High");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(prioritizationValueList, "PrioritizationModerate", french: "Modérée", english: "Moderate", frenchDescription: "Modérée", englishDescription: "Moderate");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(prioritizationValueList, "PrioritizationLow", french: "Faible", english: "Low", frenchDescription: "Faible", englishDescription: "Low");
        }

        private void CreateAndTranslateValueListForGDPRSecurityMeasure()
        {
            var securityMeasureValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("SecurityMeasure", french: "Mesure de sécurité", english: "Security measure", "Mesure de sécurité", "Security measure", false, true, true, false);

            // Anonymisation is spelled the same way in both languages, so all four text arguments
            // are identical.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(securityMeasureValueList, "SecurityMeasureAnonymisation", "Anonymisation", "Anonymisation", "Anonymisation", "Anonymisation");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(securityMeasureValueList, "SecurityMeasureNone", "Aucune", "None", "Aucune", "None");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(securityMeasureValueList, "SecurityMeasureEncryption", "Chiffrement", "Encryption", "Chiffrement", "Encryption");
        }

        private void CreateAndTranslateValueListForGDPRRisk()
        {
            var riskValueList = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("Risk", french: "Risque", english: "Risk", "Risque", "Risk", false, true, true, false);

            // RiskNone is requested first, then the graded levels from high to low, with no
            // display order passed.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(riskValueList, "RiskNone", "Aucun", "None", "Aucun", "None");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(riskValueList, "RiskHigh", "Elevé", "High", "Elevé", "High");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(riskValueList, "RiskMedium", "Moyen", "Medium", "Moyen", "Medium");
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(riskValueList, "RiskLow", "Faible", "Low", "Faible", "Low");
        }

        private void CreateAndTranslateValueListForProjectState()
        {
            // Stored as ProjectStep with labels only. Both descriptions are empty strings and all
            // four flags are false.
            var valueListRecord = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("ProjectStep", "Etape du projet", "Project step", "", "", false, false, false, false);

            // Display orders step by 5, from Launch at 5 to Use at 20. Every choice passes empty
            // descriptions.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Launch", "Lancement", "Launch", "", "", displayOrder: 5);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Organization", "Organisation", "Organization", "", "", displayOrder: 10);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Project", "Projet", "Project", "", "", displayOrder: 15);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Use", "Utilisation", "Use", "", "", displayOrder: 20);
        }

        private void CreateAndTranslateValueListForCategoryOrFunction()
        {
            // All four flags are false. Unlike the other lists in this group, the description
            // differs from the label.
            var valueListRecord = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("CategoryOrFunction", "Catégorie ou fonction", "Category or function", "Organisation dans CalreVik", "Organization in CalreVik", false, false, false, false);

            // Display orders run from 5 to 45 in steps of 5 across nine choices. Only DataQuality,
            // GDPR, Cartography and Reporting carry descriptions; the others pass empty strings.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Organizational", "Organisationnel", "Organizational", "", "", displayOrder: 5);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Functional", "Fonctionnel", "Functional", "", "", displayOrder: 10);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Applicative", "Applicatif", "Applicative", "", "", displayOrder: 15);

            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "DataQuality", "Qualité de données", "Data quality", "Option qualité de données", "Data quality option", displayOrder: 20);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "GDPR", "RGPD", "GDPR", "Option données personnelles", "Personal data option", displayOrder: 25);

            // Both descriptions start with Data Catalog and differ only in what follows the dash.
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Cartography", "Cartographie", "Cartography", "Data Catalog - Bases & Flux", "Data Catalog - Bases & Flows", displayOrder: 30);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Reporting", "Restitution", "Reporting", "Data Catalog - Dataviz & Restitution", "Data Catalog - Dataviz & Reporting", displayOrder: 35);

            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Administration", "Administration", "Administration", "", "", displayOrder: 40);
            _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(valueListRecord, "Security", "Securité", "Security", "", "", displayOrder: 45);
        }

        private void CreateAndTranslateValueListForTechnology()
        {
            // This is the only list in this class passed true for all four flags, and its choices
            // come from TechnologyEnum rather than from literals.
            var valueListRecord = _valueListSeedingOperations.GetOrCreateValueListWithTranslation("Technology_Internal", french: "Technologies", english: "Technologies", frenchDescription: "Technologies utilisées dans les connectivités", englishDescription: "Technologies used in connectivities", true, true, true, true);

            // Creates one choice for each value EnumTools.GetValues returns for TechnologyEnum, so
            // a member added to the enum adds a choice to what this method requests.
            foreach (var technology in EnumTools.GetValues<TechnologyEnum>())
            {
                // The member name becomes the internal name, both labels and the icon file name
                // (name followed by .png), and is inserted into both generated descriptions.
                var name = EnumTools.GetName(technology);
                _valueListSeedingOperations.GetOrCreateValueListChoiceWithTranslation(
                    valueListRecord,
                    name,
                    french: name,
                    english: name,
                    frenchDescription: $"Description de la technologie {name}",
                    englishDescription: $"{name} technology description",
                    iconInternalFileName: $"{name}.png");
            }
        }

        public override int Priority
        {
            // Fixed ordering value, 36000, that the seeding infrastructure reads to place this
            // seeder among the others.
            get { return 36000; }
        }

        public override SeedingClassCategories Category
        {
            // Registers this seeder under the Entities category.
            get { return SeedingClassCategories.Entities; }
        }
    }
}
