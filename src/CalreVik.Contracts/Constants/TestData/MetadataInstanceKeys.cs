/*
 * Holds the French labels and descriptions of metadata instances used as test data. Each instance
 * has a MainLabel_ constant and a Description_ constant sharing one suffix, so the two are paired
 * by name. The values are French text with accents, some with typographic apostrophes, and one
 * description carries HTML markup.
 */
namespace CalreVik.Contracts.Constants.TestData;

public class MetadataInstanceKeys
{
    #region MMMetadataInstance
    /// <summary>
    /// Descriptions may be long free text; this one ends with a single ellipsis character, not
    /// three dots.
    /// </summary>
    public const string MainLabel_InformationCAPR = "Chiffre d'affaires Prix de Revient (CA PR)";
    public const string Description_InformationCAPR = "Chiffre d'affaires au prix d'achat de revient. Ce prix correspond au prix négocié avec le fournisseur auquel on ajoute les frais annexes (coût de transport, frais de douane…)";
    public const string MainLabel_InformationApplicationCustomerPhoneNumber = "Numéro de téléphone client (avec qualité données)";
    public const string Description_InformationApplicationCustomerPhoneNumber = "Le numéro de téléphone fourni par le client lors de son inscription.";
    public const string MainLabel_ColorisDuProduit = "Coloris du produit";
    /// <summary>
    /// With the tags removed, its visible words read exactly like the label; shown as plain text,
    /// the font tags and colour attributes appear as written.
    /// </summary>
    public const string Description_ColorisDuProduit = "<font color='#009933'>Coloris </font>du<font color='#ff0000'> produit</font>";
    public const string MainLabel_Pantone = "Pantone";
    public const string Description_Pantone = "Référence de la teinte dans le nuancier international des couleurs pantone";
    /// <summary>
    /// Describes a value derived from the birth date rather than stored.
    /// </summary>
    public const string MainLabel_AgeClient = "Age du client";
    public const string Description_AgeClient = "Age du client calculé à partir de sa date de naissance.";
    public const string MainLabel_TelephoneON = "Téléphone (O/N)";
    /// <summary>
    /// Lists the allowed codes O, N and NR inside the text; the same three codes appear in the
    /// portable-phone description below.
    /// </summary>
    public const string Description_TelephoneON = "Indique si on connait le n° de téléphone fixe de client. Valeur possible : O, N, NR (non renseigné)";
    public const string MainLabel_PortableON = "Portable (O/N)";
    public const string Description_PortableON = "Indique si on connait le n° de téléphone portable de client. Valeur possible : O, N, NR (non renseigné)";
    public const string MainLabel_ClasseClient = "Classe Client";
    /// <summary>
    /// The class codes and their RF values sit inside the description text, not in separate
    /// constants.
    /// </summary>
    public const string Description_ClasseClient = "Qualité du client en fonction de sa RF.. TBC (très bon) : RF 15,14,12,11. BV (bon) : RF 13,10,9,8. M (moyen) : RF 12,11,7,6,5. F (faible) : RF 4,3,2,1";
    public const string MainLabel_SujetTest = "Sujet Test";
    public const string Description_SujetTest = "Ce sujet sert aux classes de tests, il est créé par le seeding";

    public const string MainLabel_Tiers = "Tiers";
    /// <summary>
    /// Uses the typographic apostrophe ’ rather than ', as do the Apporteur and Cotisation
    /// descriptions, so exact text matches need that character.
    /// </summary>
    public const string Description_Tiers = "Personne physique ou personne morale ayant signé la demande d’adhésion, répondant aux conditions d’admission à l’assurance et sur laquelle reposent les garanties souscrites.";
    public const string MainLabel_Utilisateur = "Utilisateur";
    public const string Description_Utilisateur = "Utilisateur GalviVia";
    public const string MainLabel_Partenaire = "Partenaire";
    /// <summary>
    /// Like several instances below, the description repeats the label word for word.
    /// </summary>
    public const string Description_Partenaire = "Partenaire";
    public const string MainLabel_Souscription = "Souscription";
    public const string Description_Souscription = "Souscription";
    public const string MainLabel_Infos_Assure = "Infos Assuré";
    public const string Description_Infos_Assure = "Infos Assuré";
    public const string MainLabel_Apporteur = "Apporteur";
    public const string Description_Apporteur = "Organisme qui apporte le contrat à la BRIDEVEL, la plupart du temps il s’agit d’une banque. La BRIDEVEL n’assure pas directement les particuliers.";
    public const string MainLabel_Agence = "Agence";
    public const string Description_Agence = "Agence";
    
    /// <summary>
    /// Of the instances from here to Prestation, Option, Tarif, Pièces, Déclaration and Prestation
    /// have descriptions equal to their labels, while Produit, Garantie, Contrat and Sinistre carry
    /// real definitions.
    /// </summary>
    public const string MainLabel_Produit = "Produit";
    public const string Description_Produit = "Un produit est un ensemble de garanties.";
    public const string MainLabel_Option = "Option";
    public const string Description_Option = "Option";
    public const string MainLabel_Garantie = "Garantie";
    public const string Description_Garantie = "Engagement envers un assuré.";
    public const string MainLabel_Tarif = "Tarif";
    public const string Description_Tarif = "Tarif";
    /// <summary>
    /// The constant name is unaccented, while the label and description carry the accent: "Pièces".
    /// </summary>
    public const string MainLabel_Pieces = "Pièces";
    public const string Description_Pieces = "Pièces";
    public const string MainLabel_Contrat = "Contrat";
    public const string Description_Contrat = "Un contrat est un prêt ou une AFN transformée en contrat. Il concerne un ou plusieurs assurés et une ou plusieurs garanties.";
    public const string MainLabel_Sinistre = "Sinistre";
    public const string Description_Sinistre = "Evénement (incendie, vol, dégat des eaux, décès) qui fait jouer les garanties du contrat : indemnité, capital ou rente.";
    public const string MainLabel_Declaration = "Déclaration";
    public const string Description_Declaration = "Déclaration";
    public const string MainLabel_Prestation = "Prestation";
    public const string Description_Prestation = "Prestation";

    public const string MainLabel_Cotisation = "Cotisation";
    public const string Description_Cotisation = "La cotisation est le prix que le preneur d’assurance doit payer pour pouvoir bénéficier de la couverture d’assurance en cas de sinistre.";

    /// <summary>
    /// Test instances come in numbered pairs, 1 and 2, for servers, bases, tables, files and
    /// columns; each description states that seeding creates it for test classes.
    /// </summary>
    public const string MainLabel_Server1_Test = "Serveur 1";
    /// <summary>
    /// Within each numbered pair the two descriptions are identical, so only the labels tell the
    /// instances apart.
    /// </summary>
    public const string Description_Server1_Test = "Ce serveur sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Server2_Test = "Serveur 2";
    public const string Description_Server2_Test = "Ce serveur sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Base1_Test = "Base 1";
    public const string Description_Base1_Test = "Cette base sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Base2_Test = "Base 2";
    public const string Description_Base2_Test = "Cette base sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Table1_Test = "Table 1";
    public const string Description_Table1_Test = "Cette table sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Table2_Test = "Table 2";
    public const string Description_Table2_Test = "Cette table sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_File1_Test = "Fichier 1";
    public const string Description_File1_Test = "Ce fichier sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_File2_Test = "Fichier 2";
    public const string Description_File2_Test = "Ce fichier sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Column1_Test = "Colonne 1";
    public const string Description_Column1_Test = "Cette colonne sert aux classes de tests, il est créé par le seeding";
    public const string MainLabel_Column2_Test = "Colonne 2";
    public const string Description_Column2_Test = "Cette colonne sert aux classes de tests, il est créé par le seeding";

    /// <summary>
    /// The two campaign instances differ only by the year in their label and description.
    /// </summary>
    public const string MainLabel_CampaignCRMMarketing2018 = "Campagne CRM marketing 2018";
    public const string Description_CampaignCRMMarketing2018 = "Campagne sur l'outil CRM lancée par le marketing en 2018";

    public const string MainLabel_CampaignCRMMarketing2019 = "Campagne CRM marketing 2019";
    public const string Description_CampaignCRMMarketing2019 = "Campagne sur l'outil CRM lancée par le marketing en 2019";   

    /// <summary>
    /// The three control instances describe checks: format conformity, whether the information was
    /// filled in, and a control used for cross-domain data quality.
    /// </summary>
    public const string MainLabel_ControlFrenchFormatRespected = "Format français respecté";
    public const string Description_ControlFrenchFormatRespected = "Contrôle vrai si l'information semble conforme au format français normalisé";

    public const string MainLabel_ControlInformationFulfilled = "Information fournie";
    public const string Description_ControlInformationFulfilled = "Contrôle vrai si l'information a bien été remplie";

    public const string MainLabel_ControlFromCustomDomain = "Contrôle du domaine Custom";
    public const string Description_ControlFromCustomDomain = "Contrôle utilisé pour la qualité de donnée inter domaine";
    
    /// <summary>
    /// The transformation and view instances each exist once, with short test descriptions.
    /// </summary>
    public const string MainLabel_Transformation1_Test = "Transformation 1";
    public const string Description_Transformation1_Test = "Transformation pour test";
    
    public const string MainLabel_View1_Test = "Vue 1";
    public const string Description_View1_Test = "Vue pour test";
    #endregion
}
