/*
 * Runs a text search through the injected search service. It turns the caller's Language into an
 * Azure search QueryLanguage and can limit hits to certain metadata type ids. Search builds an
 * OData-style filter string from the ids and gets the query language from the private lookup. It
 * then awaits the search call and returns the unwrapped result set. The class keeps no mutable
 * state between calls, so calls do not depend on each other's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Azure.Search.Documents;
using Azure.Search.Documents.Models;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DAL.AISearch;
using NLog;

namespace CalreVik.BLL.Core.Services.AISearch
{
    /// <summary>
    /// Entry point for language-aware searches: callers pass raw text, a Language and an optional
    /// id restriction, and get back the search results themselves rather than the response wrapper.
    /// </summary>
    public class AiSearchRequestService : IAiSearchRequestService
    {
        /// <summary>
        /// One logger for the class, shared by every instance through the static field.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Performs the actual query; Search hands it the text, the query language and the filter
        /// string.
        /// </summary>
        private readonly IAiSearchService _aiSearchService;
        private readonly IVectorizationService _vectorizationService;
        private readonly ILanguageService _languageService;

        /// <summary>
        /// Stores the three collaborators as given; nothing is checked here, so a null dependency
        /// only surfaces when it is used.
        /// </summary>
        public AiSearchRequestService(IAiSearchService aiSearchService, IVectorizationService vectorizationService, ILanguageService languageService)
        {
            _aiSearchService = aiSearchService;
            _vectorizationService = vectorizationService;
            _languageService = languageService;
        }

        /// <summary>
        /// A null or empty id list leaves the filter as an empty string, and that string is passed
        /// on unchanged. A null language throws when ISOName is read during the lookup, before any
        /// search is sent. The Response returned by the search service is unwrapped through Value,
        /// so callers never see the HTTP details.
        /// </summary>
        public async Task<SearchResults<IndexedFieldValue>> Search(string text, Language language, List<long> restrictedMetadataTypeIds)
        {
            var filter = "";
            if (restrictedMetadataTypeIds != null && restrictedMetadataTypeIds.Any())
            {
                // Ids are joined with "or", so a document matches when its MetadataTypeId equals
                // any one of them. For ids [3, 7] the filter becomes "MetadataTypeId eq 3 or
                // MetadataTypeId eq 7". Duplicate ids just repeat a clause and do not change which
                // documents match.
                filter = string.Join(" or ", restrictedMetadataTypeIds.Select(id => $"MetadataTypeId eq {id}"));
            }
            // The query language is resolved first, as an argument, so an unmapped culture still
            // searches, just with QueryLanguage.None.
            var response = await _aiSearchService.SearchAsync(
                text,
                GetQueryLanguageForLanguage(language),
                filter);
            return response.Value;
        }


        /// <summary>
        /// Maps a culture name to the closest query language supported by the search service. A
        /// string switch compares exactly and is case-sensitive, so "fr-FR" matches but "FR-fr"
        /// falls through to None. A null ISOName reaches the default branch instead of throwing.
        /// </summary>
        private QueryLanguage GetQueryLanguageForLanguage(Language language)
        {
            switch (language.ISOName)
            {
                // A neutral code and its regional variants usually collapse onto one regional
                // query language. For example "fr-CH" gives FrFr, while "fr-CA" has its own entry
                // below.
                case "fr":
                case "fr-BE":
                case "fr-FR":
                case "fr-LU":
                case "fr-MC":
                case "fr-CH":
                    return QueryLanguage.FrFr;

                case "fr-CA":
                    return QueryLanguage.FrCa;

                // Only "en-US" maps to EnUs. The neutral "en" goes to EnGb together with the other
                // listed regions.
                case "en-US":
                    return QueryLanguage.EnUs;

                case "en":
                case "en-GB":
                case "en-IE":
                case "en-ZA":
                case "en-NZ":
                case "en-PH":
                case "en-TT":
                case "en-BZ":
                case "en-029":
                case "en-ZW":
                case "en-SG":
                case "en-MY":
                case "en-JM":
                    return QueryLanguage.EnGb;

                case "en-AU":
                    return QueryLanguage.EnAu;

                case "en-CA":
                    return QueryLanguage.EnCa;

                case "en-IN":
                    return QueryLanguage.EnIn;

                case "ca":
                case "ca-ES":
                    return QueryLanguage.CaEs;

                // All the listed Chinese codes give ZhCn. The only exception is "zh-TW", which has
                // its own entry.
                case "zh-CHS":
                case "zh-HK":
                case "zh-MO":
                case "zh-CN":
                case "zh-SG":
                case "zh-CHT":
                    return QueryLanguage.ZhCn;

                case "zh-TW":
                    return QueryLanguage.ZhTw;

                case "cs":
                case "cs-CZ":
                    return QueryLanguage.CsCz;

                case "da":
                case "da-DK":
                    return QueryLanguage.DaDk;

                // The Sorbian cultures of Germany are grouped with German here, so "hsb-DE"
                // searches as DeDe.
                case "de":
                case "de-DE":
                case "de-AT":
                case "de-LI":
                case "de-LU":
                case "de-CH":
                case "dsb-DE":
                case "hsb-DE":
                    return QueryLanguage.DeDe;

                case "el":
                case "el-GR":
                    return QueryLanguage.ElGr;

                // The Arabic regions listed here share ArSa. Egypt, Jordan, Kuwait and Morocco
                // each have a dedicated query language below.
                case "ar":
                case "ar-DZ":
                case "ar-BH":
                case "ar-IQ":
                case "ar-LB":
                case "ar-LY":
                case "ar-OM":
                case "ar-QA":
                case "ar-SY":
                case "ar-TN":
                case "ar-AE":
                case "ar-YE":
                    return QueryLanguage.ArSa;

                case "ar-EG":
                    return QueryLanguage.ArEg;

                case "ar-JO":
                    return QueryLanguage.ArJo;

                case "ar-KW":
                    return QueryLanguage.ArKw;

                case "ar-MA":
                    return QueryLanguage.ArMa;

                // Neutral "es" and "es-ES" give EsEs. The Latin American regions and "es-US" in
                // the next group all give EsMx.
                case "es":
                case "es-ES":
                    return QueryLanguage.EsEs;

                case "es-AR":
                case "es-BO":
                case "es-CL":
                case "es-CO":
                case "es-CR":
                case "es-DO":
                case "es-EC":
                case "es-SV":
                case "es-GT":
                case "es-HN":
                case "es-MX":
                case "es-NI":
                case "es-UY":
                case "es-US":
                case "es-PA":
                case "es-PY":
                case "es-PE":
                case "es-PR":
                case "es-VE":
                    return QueryLanguage.EsMx;

                case "gl":
                case "gl-ES":
                    return QueryLanguage.GlEs;

                // Other cultures of Finland, such as "smn-FI" and "sv-FI", are grouped with
                // Finnish here. Note that "sv-FI" therefore gives FiFi and not SvSe.
                case "fi":
                case "fi-FI":
                case "smn-FI":
                case "se-FI":
                case "sms-FI":
                case "sv-FI":
                    return QueryLanguage.FiFi;

                case "bg":
                case "bg-BG":
                    return QueryLanguage.BgBg;

                case "he":
                case "he-IL":
                    return QueryLanguage.HeIl;

                case "hu":
                case "hu-HU":
                    return QueryLanguage.HuHu;

                case "is":
                case "is-IS":
                    return QueryLanguage.IsIs;

                case "it":
                case "it-IT":
                case "it-CH":
                    return QueryLanguage.ItIt;

                case "ja":
                case "ja-JP":
                    return QueryLanguage.JaJp;

                case "ko":
                case "ko-KR":
                    return QueryLanguage.KoKr;

                case "nl":
                case "nl-BE":
                case "nl-NL":
                    return QueryLanguage.NlNl;

                // Bokmål, Nynorsk and the Sami cultures of Norway all use the single Norwegian
                // query language.
                case "no":
                case "nb-NO":
                case "nn-NO":
                case "smj-NO":
                case "se-NO":
                case "sma-NO":
                    return QueryLanguage.NoNo;

                case "pl":
                case "pl-PL":
                    return QueryLanguage.PlPl;

                case "pt":
                case "pt-PT":
                    return QueryLanguage.PtPt;

                case "pt-BR":
                    return QueryLanguage.PtBr;

                case "ro":
                case "ro-RO":
                    return QueryLanguage.RoRo;

                // Bashkir, Tatar (including the neutral "tt") and Yakut are grouped with Russian.
                case "ru":
                case "ru-RU":
                case "ba-RU":
                case "tt-RU":
                case "tt":
                case "sah-RU":
                    return QueryLanguage.RuRu;

                case "hr":
                case "hr-HR":
                    return QueryLanguage.HrHr;

                // "hr-BA" is the only Croatian code with a regional query language of its own.
                // Neutral "hr" and "hr-HR" stay with HrHr.
                case "hr-BA":
                    return QueryLanguage.HrBa;

                case "sk":
                case "sk-SK":
                    return QueryLanguage.SkSk;

                case "sv":
                case "sv-SE":
                case "smj-SE":
                case "se-SE":
                case "sma-SE":
                    return QueryLanguage.SvSe;

                case "th":
                case "th-TH":
                    return QueryLanguage.ThTh;

                case "tr":
                case "tr-TR":
                case "tk-TM":
                    return QueryLanguage.TrTr;

                case "ur":
                case "ur-PK":
                    return QueryLanguage.UrPk;

                case "id":
                case "id-ID":
                    return QueryLanguage.IdId;

                case "uk":
                case "uk-UA":
                    return QueryLanguage.UkUa;

                case "sl":
                case "sl-SI":
                    return QueryLanguage.SlSl;

                case "et":
                case "et-EE":
                    return QueryLanguage.EtEe;

                case "lv":
                case "lv-LV":
                    return QueryLanguage.LvLv;

                case "lt":
                case "lt-LT":
                    return QueryLanguage.LtLt;

                // Both Persian codes give FaAe.
                case "fa":
                case "fa-IR":
                    return QueryLanguage.FaAe;

                case "vi":
                case "vi-VN":
                    return QueryLanguage.ViVn;

                case "hy":
                case "hy-AM":
                    return QueryLanguage.HyAm;

                case "eu":
                case "eu-ES":
                    return QueryLanguage.EuEs;

                case "hi":
                case "hi-IN":
                    return QueryLanguage.HiIn;

                case "ms":
                case "ms-BN":
                case "ms-MY":
                case "ml-IN":
                    return QueryLanguage.MsMy;

                case "pa":
                case "pa-IN":
                    return QueryLanguage.PaIn;

                case "gu":
                case "gu-IN":
                    return QueryLanguage.GuIn;

                case "ta":
                case "ta-IN":
                    return QueryLanguage.TaIn;

                case "te":
                case "te-IN":
                    return QueryLanguage.TeIn;

                case "kn":
                case "kn-IN":
                    return QueryLanguage.KnIn;

                case "mr":
                case "mr-IN":
                    return QueryLanguage.MrIn;

                // Any culture not listed, including case variants and a null name, gives
                // QueryLanguage.None. For example "sq-AL" returns None, and the search still runs
                // with that value.
                default:
                    return QueryLanguage.None;
            }
        }
    }
}
