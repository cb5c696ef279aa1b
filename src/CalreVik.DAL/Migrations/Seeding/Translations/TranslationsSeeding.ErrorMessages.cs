/*
 * Seeds localized message text for generic validation and error pages, agent connectivity errors
 * and progress steps, and the export button and export dialog, using helpers inherited from
 * TranslationSeedingBase. Each method first gets a group record from a key, a description and the
 * shared _keyedElementsType. It then gets one item record per message key under that group, and
 * attaches a French and an English label to each item. The order matters inside each method: items
 * need the returned group record, and labels need the returned item records.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Translations;

/// <summary>
/// Class that seed the database with translation groups, items, and labels
/// </summary>
public partial class TranslationsSeeding : TranslationSeedingBase
{        
    /// <summary>
    /// Initializes all generic error messages and their French and English translations
    /// </summary>
    private void GenericErrors()
    {
        
        // The key "Generic.Errors" is what ties the items below together; the second argument is
        // only a readable description. Every item in this method is created from the returned
        // record, so this call has to come first.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("Generic.Errors", "All generic error messages", _keyedElementsType);

        // The local names do not always match the keys: translationItem holds "FieldMandatory",
        // translationItemErrorUserNotExists holds "errorUserDoesntExists", and
        // accountPermissionRight holds "unsufficientRights". Search by key string, not by variable
        // name, when changing an entry. Key casing also varies (PascalCase up to InvalidCompare,
        // camelCase after), so keep the exact string.
        TranslationItemsRecord translationItem = GetOrCreateItem(translationGroup, "FieldMandatory", "The field is mandatory");
        TranslationItemsRecord translationItemInvalidEmail = GetOrCreateItem(translationGroup, "InvalidEmail", "Invalid email");
        TranslationItemsRecord translationItemInvalidMaxLength = GetOrCreateItem(translationGroup, "InvalidMaxLength", "The value entered does not match the max length of the field");
        TranslationItemsRecord translationItemInvalidMinLength = GetOrCreateItem(translationGroup, "InvalidMinLength", "The value entered does not match the min length of the field");
        TranslationItemsRecord translationItemInvalidMinMaxLength = GetOrCreateItem(translationGroup, "InvalidMinMaxLength", "The value entered does not match the min/max length of the field");
        TranslationItemsRecord translationItemInvalidFormat = GetOrCreateItem(translationGroup, "InvalidFormat", "The field does not conform to the required format");
        TranslationItemsRecord translationItemInvalidCompare = GetOrCreateItem(translationGroup, "InvalidCompare", "The field values are mismatch");
        // For this item and several after it (errorUserDoesntExists through InvalidImageFormat),
        // the description repeats the key, apart from letter case. The readable text for these
        // exists only in the labels below.
        TranslationItemsRecord translationItemErrorAccountDisabled = GetOrCreateItem(translationGroup, "errorAccountDisabled", "ErrorAccountDisabled");
        TranslationItemsRecord translationItemErrorUserNotExists = GetOrCreateItem(translationGroup, "errorUserDoesntExists", "errorUserDoesntExists");
        TranslationItemsRecord translationItemErrorInRequest = GetOrCreateItem(translationGroup, "errorInRequest", "errorInRequest");
        TranslationItemsRecord translationItemErrorInPopInLoading = GetOrCreateItem(translationGroup, "errorInPopinLoading", "errorInPopinLoading");
        TranslationItemsRecord translationItemErrorLogin = GetOrCreateItem(translationGroup, "errorUserLogin", "errorUserLogin");
        TranslationItemsRecord translationItemBadFormatEmail = GetOrCreateItem(translationGroup, "badformatEmail", "badformatEmail");
        TranslationItemsRecord translationItemTokenIsInvalid = GetOrCreateItem(translationGroup, "tokenIsInvalid", "tokenIsInvalid");
        TranslationItemsRecord translationItemTokenHasExpired = GetOrCreateItem(translationGroup, "tokenExpired", "tokenExpired");
        TranslationItemsRecord translationItemError = GetOrCreateItem(translationGroup, "Error", "Error");
        TranslationItemsRecord translationItemInvalidImageFormat = GetOrCreateItem(translationGroup, "InvalidImageFormat", "InvalidImageFormat");
        // From here on most items are pieces of an error page rather than field validation
        // messages. Several of their labels end with ": " so a value can be appended directly
        // after them.
        TranslationItemsRecord translationItemError404 = GetOrCreateItem(translationGroup, "error404", "The error 404 label");
        TranslationItemsRecord translationItemErrorMessage = GetOrCreateItem(translationGroup, "errorMessage", "The error message");
        TranslationItemsRecord translationItemErrorDetails = GetOrCreateItem(translationGroup, "errorDetails", "Error details label");
        TranslationItemsRecord translationItemAuthentication = GetOrCreateItem(translationGroup, "authentication", "Authentication label");
        TranslationItemsRecord translationItemRequestLabel = GetOrCreateItem(translationGroup, "requestLabel", "The request label");
        TranslationItemsRecord translationItemNavigationContext = GetOrCreateItem(translationGroup, "navigationContext", "The navigation context label");
        TranslationItemsRecord translationItemRightsError = GetOrCreateItem(translationGroup, "rightsError", "The right error label");
        TranslationItemsRecord translationItemRightsErrorMessage = GetOrCreateItem(translationGroup, "rightsErrorMessage", "The rights error message");
        TranslationItemsRecord translationItemMissingRights = GetOrCreateItem(translationGroup, "missingRights", "The missing rights");
        TranslationItemsRecord translationItemContactAdminForRight = GetOrCreateItem(translationGroup, "contactAdminForRight", "Message for contact admin to attribute rights");
        TranslationItemsRecord translationItemGoToLoginPage = GetOrCreateItem(translationGroup, "goToLoginPage", "Go to login page message");
        TranslationItemsRecord translationItemGoToHomePage = GetOrCreateItem(translationGroup, "goToHomePage", "Go to login page message");
        TranslationItemsRecord translationItemInvalidDateTime = GetOrCreateItem(translationGroup, "invalidDateTime", "Invalid date time format");
        TranslationItemsRecord translationItemInvalidDate = GetOrCreateItem(translationGroup, "invalidDate", "Invalid date format");
        TranslationItemsRecord translationItemContactAdministrator = GetOrCreateItem(translationGroup, "contactAdministrator", "Contact Administrator");
        TranslationItemsRecord translationItemScheduleAgentNotDefined = GetOrCreateItem(translationGroup, "scheduleAgentNotDefined", "Schedule Agent not Defined");
        // "noResult" is also used as a key in the ConnectivityApi.Errors group, with different
        // wording. Only the group record passed in separates the two entries.
        TranslationItemsRecord translationItemNoResult = GetOrCreateItem(translationGroup, "noResult", "no Result");
        TranslationItemsRecord translationItemMetadataNotExist = GetOrCreateItem(translationGroup, "metadataNotExist", "User notification when a requested metadata does not exist");
        TranslationItemsRecord invalidUrlFormat = GetOrCreateItem(translationGroup, "invalidUrlFormat", "invalid Url Format message");
        TranslationItemsRecord accountPermissionRight = GetOrCreateItem(translationGroup, "unsufficientRights", "You do not have sufficient rights to access the page");
        // requiredFieldMessage carries the same "{0} is required" pattern as FieldMandatory but is
        // a separate item, so the two texts can be changed independently.
        TranslationItemsRecord requiredFieldMessageOverride = GetOrCreateItem(translationGroup, "requiredFieldMessage", "Required field override message");

        // French
        GetOrCreateLabel(translationItemInvalidEmail, _french, "L'adresse email n'est pas valide", false);
        // The French labels are not listed in the order the items were declared. The final boolean
        // is false on every label call in this method.
        GetOrCreateLabel(translationItemErrorAccountDisabled, _french, "Votre compte est désactivé. Merci de prendre contact avec l'administrateur.", false);
        GetOrCreateLabel(translationItemErrorUserNotExists, _french, "Aucun utilisateur trouvé.", false);
        // {0} is a composite-format placeholder. With "Email" as the only argument, this text
        // would read "Le champ Email est requis".
        GetOrCreateLabel(translationItem, _french, "Le champ {0} est requis", false);
        GetOrCreateLabel(translationItemInvalidEmail, _french, "L'email n'est pas valide", false);
        // The three length messages share one placeholder numbering: {0} is the field, {1} the
        // maximum and {2} the minimum. This text uses only {0} and {1}, so the arguments ("Name",
        // 50, 3) give "…au maximum 50 caractère(s)."
        GetOrCreateLabel(translationItemInvalidMaxLength, _french, "Le champ {0} doit contenir au maximum {1} caractère(s).", false);
        // This text skips {1} and uses {2} for the minimum, so it takes the same argument list as
        // the max-length message: ("Name", 50, 3) gives "…au moins 3 caractère(s)." If only two
        // arguments were passed, {2} would have no value and a string.Format call would throw a
        // FormatException.
        GetOrCreateLabel(translationItemInvalidMinLength, _french, "Le champ {0} doit contenir au moins {2} caractère(s).", false);
        // Both bounds appear, with the minimum before the maximum in the sentence. With ("Name",
        // 50, 3) it reads "au moins 3 et au plus 50 caractère(s)".
        GetOrCreateLabel(translationItemInvalidMinMaxLength, _french, "Le champ {0} doit contenir au moins {2} et au plus {1} caractère(s).", false);
        GetOrCreateLabel(translationItemInvalidFormat, _french, "Le champ {0} n'est pas au format attendu.", false);
        // {0} names the field whose values must be identical across the separate entries.
        GetOrCreateLabel(translationItemInvalidCompare, _french, "La valeur du champ {0} doit être identique lors des différentes saisies.", false);
        GetOrCreateLabel(translationItemErrorLogin, _french, "Le login n'est pas valide ou erroné", false);
        GetOrCreateLabel(translationItemBadFormatEmail, _french, "L'adresse email est incorrecte", false);
        GetOrCreateLabel(translationItemErrorInRequest, _french, "Une erreur s'est produite, veuillez réessayer. si le problème persiste, contactez l'administrateur.", false);
        GetOrCreateLabel(translationItemErrorInPopInLoading, _french, "Une erreur est survenue lors du chargement", false);
        GetOrCreateLabel(translationItemTokenIsInvalid, _french, "Le token est invalide", false);
        GetOrCreateLabel(translationItemTokenHasExpired, _french, "Le token a expiré", false);
        GetOrCreateLabel(translationItemError, _french, "Une erreur est survenue, veuillez réessayer ou contacter l'administrateur", false);
        GetOrCreateLabel(translationItemInvalidImageFormat, _french, "Veuillez fournir un fichier au format image", false);
        GetOrCreateLabel(translationItemError404, _french, "Erreur 404", false);
        GetOrCreateLabel(translationItemErrorMessage, _french, "Une erreur s'est produite lors du traitement de votre requête.", false);
        // The label ends with a colon and a space so a value can be concatenated straight after
        // it. The same applies to the authentication, request ID and navigation context labels
        // that follow.
        GetOrCreateLabel(translationItemErrorDetails, _french, "Détails : ", false);
        GetOrCreateLabel(translationItemAuthentication, _french, "Authentification : ", false);
        GetOrCreateLabel(translationItemRequestLabel, _french, "ID de la requête : ", false);
        GetOrCreateLabel(translationItemNavigationContext, _french, "Contexte de navigation : ", false);
        GetOrCreateLabel(translationItemRightsError, _french, "Erreur de droits", false);
        GetOrCreateLabel(translationItemRightsErrorMessage, _french, "Une erreur de droits s'est produite lors du traitement de votre requête.", false);
        // Ends with ": " so that what the page requires can follow on the same line.
        GetOrCreateLabel(translationItemMissingRights, _french, "Vous n'avez pas les permissions requises pour accéder à la page : ", false);
        GetOrCreateLabel(accountPermissionRight, _french, "Vous n'avez pas les droits suffisants pour accéder à cette page", false);
        GetOrCreateLabel(translationItemContactAdminForRight, _french, "Veuillez contacter votre administrateur pour demander les droits appropriés.", false);
        GetOrCreateLabel(translationItemGoToLoginPage, _french, "Aller à la page de connexion", false);
        GetOrCreateLabel(translationItemGoToHomePage, _french, "Retour à la page d'accueil", false);
        GetOrCreateLabel(translationItemInvalidDateTime, _french, "Veuillez saisir un format de date et temps valide", false);
        GetOrCreateLabel(translationItemInvalidDate, _french, "Veuillez saisir un format de date valide", false);
        GetOrCreateLabel(translationItemContactAdministrator, _french, "Merci de prendre contact avec un administrateur.", false);
        GetOrCreateLabel(translationItemScheduleAgentNotDefined, _french, "Aucun agent n'est configuré.", false);
        GetOrCreateLabel(translationItemNoResult, _french, "Aucun résultat.", false);
        // {0} takes the metadata ID. The English label keeps the same single placeholder, so both
        // languages accept the same arguments.
        GetOrCreateLabel(translationItemMetadataNotExist, _french, "La métadonnée demandée n'existe pas ou a été supprimée. ID : {0}", false);
        GetOrCreateLabel(invalidUrlFormat, _french, "Url non valide", false);
        // This text is the same as the French FieldMandatory label above, but it is kept under its
        // own item key.
        GetOrCreateLabel(requiredFieldMessageOverride, _french, "Le champ {0} est requis", false);


        // English
        GetOrCreateLabel(translationItemInvalidEmail, _english, "Email address format is not valid", false);
        // The English labels use the same placeholder layout as the French ones. When you edit one
        // language, keep the same indices so one argument list works for both.
        GetOrCreateLabel(translationItemInvalidMaxLength, _english, "The {0} must be at most {1} characters long.", false);
        GetOrCreateLabel(translationItemInvalidMinLength, _english, "The {0} must be at least {2} characters long.", false);
        // As in French, {2} (the minimum) comes before {1} (the maximum). With ("name", 50, 3) the
        // text places 3 first and 50 second.
        GetOrCreateLabel(translationItemInvalidMinMaxLength, _english, "The {0} must be as least {2} and at most {1} characters long.", false);
        GetOrCreateLabel(translationItemInvalidFormat, _english, "The field {0} didn't have the required format.", false);
        GetOrCreateLabel(translationItemInvalidCompare, _english, "The value for field {0} should match.", false);
        // The English block is ordered differently from both the French block and the item
        // declarations. Each label is paired to its item only through the variable passed in.
        GetOrCreateLabel(translationItemErrorAccountDisabled, _english, "Your account is disabled. Please contact an administrator.", false);
        GetOrCreateLabel(translationItemErrorUserNotExists, _english, "User not found.", false);
        GetOrCreateLabel(translationItemErrorLogin, _english, "Error Login", false);
        GetOrCreateLabel(translationItemBadFormatEmail, _english, "Email is wrong", false);
        GetOrCreateLabel(translationItemErrorInRequest, _english, "An error has occurred, please try again. If the problem persists, contact an administrator.", false);
        GetOrCreateLabel(translationItemErrorInPopInLoading, _english, "An error occurred during loading", false);
        GetOrCreateLabel(translationItemTokenIsInvalid, _english, "Invalid token", false);
        GetOrCreateLabel(translationItemTokenHasExpired, _english, "Expired token", false);
        GetOrCreateLabel(translationItemError, _english, "An error has occured, please try again or contact an administrator", false);
        // This is the English label for "FieldMandatory", held in the variable named
        // translationItem.
        GetOrCreateLabel(translationItem, _english, "The field {0} is required", false);
        GetOrCreateLabel(translationItemInvalidImageFormat, _english, "Please try to upload a valid image file format", false);
        GetOrCreateLabel(translationItemError404, _english, "Error 404", false);
        GetOrCreateLabel(translationItemErrorMessage, _english, "An error occurred while processing your request.", false);
        GetOrCreateLabel(translationItemErrorDetails, _english, "Details: ", false);
        GetOrCreateLabel(translationItemAuthentication, _english, "Authentication: ", false);
        GetOrCreateLabel(translationItemRequestLabel, _english, "Request ID: ", false);
        GetOrCreateLabel(translationItemNavigationContext, _english, "Navigation context: ", false);
        GetOrCreateLabel(translationItemRightsError, _english, "Rights error", false);
        GetOrCreateLabel(translationItemRightsErrorMessage, _english, "A right error occurred while processing your request.", false);
        GetOrCreateLabel(translationItemMissingRights, _english, "You don't have required permissions to access the page: ", false);
        GetOrCreateLabel(accountPermissionRight, _english, "You do not have sufficient rights to access this page", false);
        GetOrCreateLabel(translationItemContactAdminForRight, _english, "Please contact your administrator to request the appropriate rights.", false);
        GetOrCreateLabel(translationItemGoToLoginPage, _english, "Go to login page", false);
        GetOrCreateLabel(translationItemGoToHomePage, _english, "Back to website home", false);
        GetOrCreateLabel(translationItemInvalidDateTime, _english, "Please enter valid date time format", false);
        GetOrCreateLabel(translationItemInvalidDate, _english, "Please enter valid date format" , false);
        GetOrCreateLabel(translationItemContactAdministrator, _english, "Please contact an administrator." , false);
        GetOrCreateLabel(translationItemScheduleAgentNotDefined, _english, "No agent is configured.", false );
        GetOrCreateLabel(translationItemNoResult, _english, "no result" , false );
        GetOrCreateLabel(translationItemMetadataNotExist, _english, "The requested metadata does not exist or has been deleted. ID: {0}", false );
        GetOrCreateLabel(invalidUrlFormat, _english, "invalid URL" , false );
        // The only difference from FieldMandatory's English text is word order ("The {0} field"
        // rather than "The field {0}"). Both take a single argument.
        GetOrCreateLabel(requiredFieldMessageOverride, _english, "The {0} field is required", false);
    }

    /// <summary>
    /// Initializes all Connectivity Api error messages and their French and English translations
    /// </summary>
    public void ConnectivityApiErrors()
    {

        // A separate group for messages about communication with an agent, so its keys live under
        // "ConnectivityApi.Errors" and not Generic.Errors.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("ConnectivityApi.Errors", "Connectivity Api error messages", _keyedElementsType);
        TranslationItemsRecord translationItemConnectionError = GetOrCreateItem(translationGroup, "connectionError", "Connection error");
        TranslationItemsRecord translationItemRequestError = GetOrCreateItem(translationGroup, "requestError", "request error");
        // Title and description are separate items, so the short heading and the longer
        // explanation can be shown and translated separately.
        TranslationItemsRecord translationItemCommunicationErrorTitle = GetOrCreateItem(translationGroup, "communicationErrorTitle", "Title of communication error between agent and CalreVik.");
        TranslationItemsRecord translationItemCommunicationErrorDescription = GetOrCreateItem(translationGroup, "communicationErrorDescription", "Description of communication error between agent and CalreVik.");
        TranslationItemsRecord translationItemRequestFailure = GetOrCreateItem(translationGroup, "requestFailure", "An error occurred while executing the query");
        // The key "noResult" is also registered under Generic.Errors. The two are told apart only
        // by being created under different group records. The variable name
        // translationItemNoDataResult differs from the key.
        TranslationItemsRecord translationItemNoDataResult = GetOrCreateItem(translationGroup, "noResult", "No result of the discover, check the settings");

        // French
        GetOrCreateLabel(translationItemConnectionError, _french, "Erreur de connexion", false);
        // No label in this group, the Connectivity.Errors group or the Connectivity.Infos group
        // contains a placeholder, so these texts need no format arguments.
        GetOrCreateLabel(translationItemRequestError, _french, "Erreur dans la récupération des données", false);
        GetOrCreateLabel(translationItemCommunicationErrorTitle, _french, "Agent inaccessible", false);
        GetOrCreateLabel(translationItemCommunicationErrorDescription, _french, "Une erreur de communication avec l'agent s'est produite. Veuillez vous rapprocher de l'administrateur CalreVik.", false);
        GetOrCreateLabel(translationItemRequestFailure, _french, "Une erreur s'est produite lors de l'exécution de la requête. Veuillez vérifier l'état de votre agent.", false);
        GetOrCreateLabel(translationItemNoDataResult, _french, "Aucun résultat, veuillez vérifier vos paramètres. Si le problème persiste contactez un administrateur.", false);

        // English
        GetOrCreateLabel(translationItemConnectionError, _english, "Connection error", false);
        GetOrCreateLabel(translationItemRequestError, _english, "Data recovery error", false);
        GetOrCreateLabel(translationItemCommunicationErrorTitle, _english, "Unaccessible agent", false);
        GetOrCreateLabel(translationItemCommunicationErrorDescription, _english, "A communication error with the agent occurred. Please contact the CalreVik administrator.", false);
        GetOrCreateLabel(translationItemRequestFailure, _english, "An error occurred while executing the request. Please check the status of your agent.", false);
        GetOrCreateLabel(translationItemNoDataResult, _english, "No results, please check your settings. If the problem persists contact an administrator.", false);
    }

    /// <summary>
    /// Initializes all Connectivity error messages and their French and English translations
    /// </summary>
    public void ConnectivityErrors()
    {

        // Keyed "Connectivity.Errors", this group holds failures in fetching a result from an
        // agent: log retrieval, result download and deletion, agent availability, and an empty
        // data outcome.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("Connectivity.Errors", "Connectivity error messages", _keyedElementsType);
        TranslationItemsRecord translationItemRecoveringLogFileError = GetOrCreateItem(translationGroup, "recoveringLogFileError", "Error while retrieving the log file");
        TranslationItemsRecord translationItemDeletingApiResultError = GetOrCreateItem(translationGroup, "deletingApiResultError", "Error while deleting the connectivity result from agent");
        TranslationItemsRecord translationItemRecoveringJsonResultError = GetOrCreateItem(translationGroup, "recoveringJsonResultError", "Error while retrieving the connectivity result from agent");
        // This text and the communicationErrorTitle label of the ConnectivityApi group both
        // describe an unreachable agent, but they are distinct items in different groups.
        TranslationItemsRecord translationItemUnavailableAgentError = GetOrCreateItem(translationGroup, "unavailableAgentError", "Error while agent is anavailable");
        // noDataElement describes an empty result rather than a failure, yet it is created in this
        // errors group.
        TranslationItemsRecord translationItemNoDataElement = GetOrCreateItem(translationGroup, "noDataElement", "No data element");

        // French
        GetOrCreateLabel(translationItemRecoveringLogFileError, _french, "Une erreur s'est produite lors de la récupération du fichier de log.", false);
        GetOrCreateLabel(translationItemDeletingApiResultError, _french, "Une erreur s'est produite lors de la suppression du résultat de la connectivité côté agent.", false);
        GetOrCreateLabel(translationItemRecoveringJsonResultError, _french, "Une erreur s'est produite lors de la récupération du résultat de la connectivité côté agent.", false);
        GetOrCreateLabel(translationItemUnavailableAgentError, _french, "Agent indisponible", false);
        GetOrCreateLabel(translationItemNoDataElement, _french, "Aucune donnée disponible avec vos paramètres.", false);

        // English
        GetOrCreateLabel(translationItemRecoveringLogFileError, _english, "An error occurred while recovering the log file from agent.", false);
        GetOrCreateLabel(translationItemDeletingApiResultError, _english, "An error occurred when deleting the API connectivity result.", false);
        GetOrCreateLabel(translationItemRecoveringJsonResultError, _english, "An error occurred while retrieving the result of connectivity from agent.", false);
        GetOrCreateLabel(translationItemUnavailableAgentError, _english, "Agent unavailable", false);
        GetOrCreateLabel(translationItemNoDataElement, _english, "No available data with your settings.", false);
    }

    /// <summary>
    /// Initializes all Connectivity info messages and their French and English translations
    /// </summary>
    public void ConnectivityInfos()
    {

        // "Connectivity.Infos" holds non-error texts: the names of progress steps while a
        // connectivity result is retrieved, and the names of discovered element types.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("Connectivity.Infos", "Connectivity informations messages", _keyedElementsType);
        // The step items are declared in the order download, deserialize, import, log retrieval
        // and delete. The French and English blocks below follow that same order.
        TranslationItemsRecord translationItemDownloadingResult = GetOrCreateItem(translationGroup, "downloadingResult", "Downloading the connectivity result from the agent");
        TranslationItemsRecord translationItemDeserializedResult = GetOrCreateItem(translationGroup, "deserializedResult", "Deserialization of the connectivity result");
        TranslationItemsRecord translationItemImportData = GetOrCreateItem(translationGroup, "importData", "Importing data into CalreVik");
        TranslationItemsRecord translationItemRetrieveLogFile = GetOrCreateItem(translationGroup, "retrieveLogFile", "Log file recovery");
        TranslationItemsRecord translationItemDeleteResult = GetOrCreateItem(translationGroup, "deleteResult", "Importing data into CalreVik");
        // The element-type keys follow a "<type>DiscoverType" pattern (storageDiscoverType,
        // flowDiscoverType, documentDiscoverType), while the variable names put the type last.
        TranslationItemsRecord translationItemDiscoverElementTypeStorage = GetOrCreateItem(translationGroup, "storageDiscoverType", "Discover element type storage");
        TranslationItemsRecord translationItemDiscoverElementTypeflow = GetOrCreateItem(translationGroup, "flowDiscoverType", "Discover element type flow");
        TranslationItemsRecord translationItemDiscoverElementTypeDocument = GetOrCreateItem(translationGroup, "documentDiscoverType", "Discover element type document");

        // French
        GetOrCreateLabel(translationItemDownloadingResult, _french, "Téléchargement du résultat de connectivité depuis l'agent", false);
        GetOrCreateLabel(translationItemDeserializedResult, _french, "Désérialisation du résultat de connectivité", false);
        GetOrCreateLabel(translationItemImportData, _french, "Import des données dans CalreVik", false);
        GetOrCreateLabel(translationItemRetrieveLogFile, _french, "Récupération du fichier de log", false);
        GetOrCreateLabel(translationItemDeleteResult, _french, "Suppression du résultat de connectivité côté agent", false);
        // The element-type labels are single nouns, unlike the sentence-like step labels above.
        GetOrCreateLabel(translationItemDiscoverElementTypeStorage, _french, "Stockage", false);
        GetOrCreateLabel(translationItemDiscoverElementTypeflow, _french, "Flux", false);
        GetOrCreateLabel(translationItemDiscoverElementTypeDocument, _french, "Document", false);

        // English
        GetOrCreateLabel(translationItemDownloadingResult, _english, "Downloading the connectivity result from the agent", false);
        GetOrCreateLabel(translationItemDeserializedResult, _english, "Deserialization of the connectivity result", false);
        GetOrCreateLabel(translationItemImportData, _english, "Importing data into CalreVik", false);
        GetOrCreateLabel(translationItemRetrieveLogFile, _english, "Log file recovery", false);
        GetOrCreateLabel(translationItemDeleteResult, _english, "Delete connectivity result on the agent side", false);
        GetOrCreateLabel(translationItemDiscoverElementTypeStorage, _english, "Storage", false);
        GetOrCreateLabel(translationItemDiscoverElementTypeflow, _english, "Flow", false);
        GetOrCreateLabel(translationItemDiscoverElementTypeDocument, _english, "Document", false);
    }

    /// <summary>
    /// Initializes button tooltip label for export.
    /// </summary>
    public void ButtonExportSuggestion()
    {

        // One group with a single item. The group key and the item key are the only link the
        // tooltip text has to the rest of this seeding.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("ButtonExportSuggestion", "button export suggestion", _keyedElementsType);
        TranslationItemsRecord translationItemButtonTooltipLabel = GetOrCreateItem(translationGroup, "buttonExportTooltipLabel", "button export tooltip label");
        // These two calls pass no fourth argument, unlike every label call in the earlier methods.
        // The value used is whatever the GetOrCreateLabel signature supplies when it is omitted.
        GetOrCreateLabel(translationItemButtonTooltipLabel, _french, "Exporter");
        GetOrCreateLabel(translationItemButtonTooltipLabel, _english, "Export");     
    }

    /// <summary>
    /// Seeds the texts of the export settings dialog: its title, the export options, three format
    /// names and notification messages for each export outcome. It follows the same group, items,
    /// labels order as the other methods. Like ButtonExportSuggestion, it leaves out the final
    /// boolean on every label call.
    /// </summary>
    public void PopInParameterExport()
    {
        // The group key matches the method name. Every item below is created from this record, so
        // it has to come first.
        TranslationGroupsRecord translationGroup = GetOrCreateGroup("PopInParameterExport", "popin parameter export", _keyedElementsType);
        // Both labels of titlePopin contain {0}, so the caller has to supply one format argument.
        // It is the only placeholder in this dialog's texts.
        TranslationItemsRecord translationItemTitlePopIn = GetOrCreateItem(translationGroup, "titlePopin", "title popin");
        TranslationItemsRecord translationItemLabelSelectTypeExport = GetOrCreateItem(translationGroup, "labelSelectTypeExport", "label select type export");
        TranslationItemsRecord translationItemLabelExportSelectedItems = GetOrCreateItem(translationGroup, "labelExportSelectedItems", "label export selected items");
        TranslationItemsRecord translationItemLabelExportMetadataId = GetOrCreateItem(translationGroup, "labelExportMetadataId", "label export metadata id");
        TranslationItemsRecord translationItemLabelExportTrackingField = GetOrCreateItem(translationGroup, "labelExportTrackingField", "label export tracking field");
        TranslationItemsRecord translationItemLabelExportWorkflowState = GetOrCreateItem(translationGroup, "labelExportWorkflowState", "label export workflows state");
        TranslationItemsRecord translationItemLabelExportAllField = GetOrCreateItem(translationGroup, "labelExportAllField", "label export all field");
        // Its description explains the option, while most items in this group only paraphrase
        // their key.
        TranslationItemsRecord translationItemLabelIncludeEmptyField = GetOrCreateItem(translationGroup, "labelIncludeEmptyField", "Option label to include empty property values");
        TranslationItemsRecord translationItemLabelCsvExport = GetOrCreateItem(translationGroup, "csvExportLabel", "label csv export");
        TranslationItemsRecord translationItemLabelExcelExport = GetOrCreateItem(translationGroup, "excelExportLabel", "label excel export");
        TranslationItemsRecord translationItemLabelYamlExport = GetOrCreateItem(translationGroup, "yamlExportLabel", "label YAML export");
        // For this item, errorRequestNotificationExportMessage and
        // unableDownloadFileNotificationExportMessage, the description just repeats the key. The
        // labels are the only readable text for them.
        TranslationItemsRecord translationItemSuccessRequestNotificationExportMessage = GetOrCreateItem(translationGroup, "successRequestNotificationExportMessage", "successRequestNotificationExportMessage");
        TranslationItemsRecord translationItemErrorRequestNotificationExportMessage = GetOrCreateItem(translationGroup, "errorRequestNotificationExportMessage", "errorRequestNotificationExportMessage");
		// The notification items cover separate outcomes: request accepted, request failed,
		// nothing to export, no metadata to export, file not downloadable, success, success with
		// warnings, and an export made available later in the personal space.
		TranslationItemsRecord translationItemEmptyRequestNotificationExportMessage = GetOrCreateItem(translationGroup, "emptyRequestNotificationExportMessage", "Notification message for no data to export");
		TranslationItemsRecord translationItemNoMetadataToExportNotificationExportMessage = GetOrCreateItem(translationGroup, "noMetadataToExportNotificationExportMessage", "no Metadata To Export Notification Export Message");
		TranslationItemsRecord translationItemUnableDownloadFileNotificationExportMessage = GetOrCreateItem(translationGroup, "unableDownloadFileNotificationExportMessage", "unableDownloadFileNotificationExportMessage");
        TranslationItemsRecord translationItemSuccessNotificationExportMessage = GetOrCreateItem(translationGroup, "successNotificationExportMessage", "success notification for export");
		TranslationItemsRecord translationItemWarnNotificationExportMessage = GetOrCreateItem(translationGroup, "warnNotificationExportMessage", "warning notification for export");
		TranslationItemsRecord translationItemAsyncExportNotificationExportMessage = GetOrCreateItem(translationGroup, "asyncExportNotificationExportMessage", "async export notification for export");

        //french
        GetOrCreateLabel(translationItemTitlePopIn, _french, "Paramètres d'export - {0}");
		GetOrCreateLabel(translationItemLabelSelectTypeExport, _french, "Type d'export");
		GetOrCreateLabel(translationItemLabelExportSelectedItems, _french, "Exporter les éléments sélectionnés");
		GetOrCreateLabel(translationItemLabelExportMetadataId, _french, "Exporter les identifiants internes");
		GetOrCreateLabel(translationItemLabelExportTrackingField, _french, "Exporter les informations de créations et de modifications");
		GetOrCreateLabel(translationItemLabelExportWorkflowState, _french, "Exporter les états des workflows");
		GetOrCreateLabel(translationItemLabelExportAllField, _french, "Exporter tous les champs");
		GetOrCreateLabel(translationItemLabelIncludeEmptyField, _french, "Inclure les propriétés non renseignées");
		// The format names read the same in both languages but are still seeded once per language,
		// so every item gets its own French and English label.
		GetOrCreateLabel(translationItemLabelCsvExport, _french, "CSV");
		GetOrCreateLabel(translationItemLabelExcelExport, _french, "Excel");
		GetOrCreateLabel(translationItemLabelYamlExport, _french, "YAML");
		GetOrCreateLabel(translationItemSuccessRequestNotificationExportMessage, _french, "Votre export est en cours de génération");
		GetOrCreateLabel(translationItemErrorRequestNotificationExportMessage, _french, "Une erreur est survenue lors de votre demande d'export");
		GetOrCreateLabel(translationItemEmptyRequestNotificationExportMessage, _french, "Aucune donnée à exporter");
		GetOrCreateLabel(translationItemNoMetadataToExportNotificationExportMessage, _french, "Aucune métadonnée à exporter");
		GetOrCreateLabel(translationItemUnableDownloadFileNotificationExportMessage, _french, "Impossible de télécharger le fichier d'exportation");
		GetOrCreateLabel(translationItemSuccessNotificationExportMessage, _french, "Votre export a été généré avec succès");
		GetOrCreateLabel(translationItemWarnNotificationExportMessage, _french, "Votre export a été généré mais certains points nécessitent votre attention");
		// The last French label; the English block that follows declares the same items in the
		// same order.
		GetOrCreateLabel(translationItemAsyncExportNotificationExportMessage, _french, "Votre export sera téléchargeable dans votre espace personnel");

        // English
        GetOrCreateLabel(translationItemTitlePopIn, _english, "Export parameters - {0}");
		// The English calls repeat the French item order one for one, which makes it easy to check
		// that each item has both labels.
		GetOrCreateLabel(translationItemLabelSelectTypeExport, _english, "Export type");
		GetOrCreateLabel(translationItemLabelExportSelectedItems, _english, "Export selected items");
		// The English and French wording differ here (internal identifiers in both, phrased
		// differently). Changing one does not affect the other, because each language is its own
		// label on the same item.
		GetOrCreateLabel(translationItemLabelExportMetadataId, _english, "Export internal identifiants id"); 
		GetOrCreateLabel(translationItemLabelExportTrackingField, _english, "Export creation and update informations");
		GetOrCreateLabel(translationItemLabelExportWorkflowState, _english, "Export workflow states");
		GetOrCreateLabel(translationItemLabelExportAllField, _english, "Export all fields");
		GetOrCreateLabel(translationItemLabelIncludeEmptyField, _english, "Include empty fields");
		GetOrCreateLabel(translationItemLabelCsvExport, _english, "CSV");
		GetOrCreateLabel(translationItemLabelExcelExport, _english, "Excel");
		GetOrCreateLabel(translationItemLabelYamlExport, _english, "YAML");
		GetOrCreateLabel(translationItemSuccessRequestNotificationExportMessage, _english, "Your export is being generated");
		GetOrCreateLabel(translationItemErrorRequestNotificationExportMessage, _english, "An error occurred while your export request");
		GetOrCreateLabel(translationItemEmptyRequestNotificationExportMessage, _english, "No data to export");
		GetOrCreateLabel(translationItemNoMetadataToExportNotificationExportMessage, _english, "No metadata to export");
		GetOrCreateLabel(translationItemUnableDownloadFileNotificationExportMessage, _english, "Unable to download the export file");
		GetOrCreateLabel(translationItemSuccessNotificationExportMessage, _english, "Your export has been generated successfully");
		GetOrCreateLabel(translationItemWarnNotificationExportMessage, _english, "Your export has been generated but certain points require your attention");
		// This is the English counterpart of the asynchronous-export notice; like every call in
		// this method, it passes only the item, the language and the text.
		GetOrCreateLabel(translationItemAsyncExportNotificationExportMessage, _english, "Your export will be downloadable in your personal space");
    }
}
