/*
 * Setting names and numeric defaults for timeouts, query limits, search and external sign-in. The
 * string members are setting names, while the int members are the values themselves. Units differ
 * between the int members, as noted on each.
 */
namespace CalreVik.Contracts.Constants
{
    /// <summary>
    /// Valeur configuration application 
    /// </summary>
    public static class SettingConsts
    {
        /// <summary>
        /// Timeout entity framework
        /// </summary>
        public const string TimeoutEntityFrameworkSettingName = "TimeoutEntityFrameworkSetting";

        public const int DefaultTimeoutEntityFrameworkRequest = 120; //2 minutes

        public const int MaximumElementsForCriteria = 2000; //pour éviter l'erreur d'EF Parameter limit exceeded 2100 for a given SqlCommand (4.7.2)

        /// <summary>
        /// 500 stands alone; it is unrelated to the 2000 and 1000 element caps, so each limit is
        /// changed separately.
        /// </summary>
        public const int MaximumWhileIteration = 500;

        /// <summary>
        /// Half of MaximumElementsForCriteria: 1000 against 2000.
        /// </summary>
        public const int MaximumElementsForAiSearch = 1000; //(IN CRITERIA) 

        /// <summary>
        /// Names for the search service settings: endpoint, key, index, indexer, data source and
        /// synonym map. The two OpenAI names below follow the same endpoint and key pairing.
        /// </summary>
        public const string AiSearchEndPointSettingName = "EndPoint";

        public const string AiSearchApiKeySettingName = "APIKey";

        public const string AiSearchIndexSettingName = "Index";

        public const string AiSearchIndexerSettingName = "Indexer";

        public const string AiSearchIndexDataSourceSettingName = "DataSourceName";

        public const string AiSearchIndexDataSynonymSettingName = "SynonymMap";

        public const string OpenAiEndPointSettingName = "OpenAIEndPoint";

        public const string OpenAiApiKeySettingName = "OpenAIAPIKey";

        /// <summary>
        /// Milliseconds, unlike DefaultTimeoutEntityFrameworkRequest, whose 120 its comment gives
        /// as 2 minutes, meaning seconds; here 600000 / 1000 = 600 s.
        /// </summary>
        public const int DefaultTimeoutNet48ConnectivityApplicationInMs = 600000;//10 minutes

        public const string TagTimeoutNet48ConnectivityApplication = "TimeoutNet48ConnectivityApplication";

        public const string TagNet48ConnectivityApplication = "Net48ConnectivityApplication";

        /// <summary>
        /// Names for the external sign-in provider settings, plus the Active flag.
        /// </summary>
        public const string AdfsSettingName = "ADFS";
        public const string AzureAdSettingName = "AzureAD";
        public const string OpenIdConnectSettingName = "OpenIDConnect";
        public const string ActiveSettingName = "Active";

        public const string ClaimTypeEmailSettingName = "ClaimTypeEmail";
        public const string ClaimTypeGivenNameSettingName = "ClaimTypeGivenName";

        public const string ClaimTypeSurnameSettingName = "ClaimTypeSurname";
        public const string ClaimTypeGroupSettingName = "ClaimTypeGroup";

        public const string Filter = "Filter";
    }
}
