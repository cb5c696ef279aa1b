/*
 * Seeds the language table with a fixed catalogue of language records and makes sure one of them
 * is marked as the default. InnerExecute walks the catalogue in order, calling GetOrCreateLanguage
 * once per entry. GetOrCreateLanguage looks the entry up through the repository by its ISO name
 * and either inserts a full new record or, for an existing one, brings only StyleKey in line with
 * the catalogue. After the catalogue has been applied, French is marked as default if the
 * repository reports no default language. Because existing rows only ever get their StyleKey
 * rewritten, every other catalogue value takes effect only when a row is first created.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding
{
    /// <summary>
    /// Data-seeding step that works through the repository passed in, plus the context provider it
    /// hands to DataSeedingBase. Running it again on a populated database inserts nothing new for
    /// keys that already exist, so it can run on each migration pass.
    /// </summary>
    public class LanguagesSeeding : DataSeedingBase
    {
        /// <summary>
        /// Every read and write in this class goes through this repository: lookups by ISO name,
        /// the default-language check, and saves of new or changed records.
        /// </summary>
        private readonly ILanguagesRecordRepository _languagesRepository;

        /// <summary>
        /// The context provider is only forwarded to the base class, and the repository is the sole
        /// dependency kept here; both are supplied by whoever builds the seeding class.
        /// </summary>
        public LanguagesSeeding(CalreVikContextProvider contextProvider, ILanguagesRecordRepository languagesRepository)
            : base(contextProvider)
        {
            // Stored once and never reassigned, so all calls in one run share the same repository
            // instance.
            _languagesRepository = languagesRepository;
        }

        /// <summary>
        /// The order of steps matters. The whole catalogue must be applied before the default check
        /// at the end, because that check reloads the "fr" record and expects it to exist. Within
        /// the catalogue, call order sets nothing at run time beyond the order of inserts: the
        /// displayOrder argument is passed explicitly and is not taken from the position of the
        /// call.
        /// </summary>
        protected override void InnerExecute()
        {
            // French is the only entry seeded with isDefault true, so on an empty database it
            // becomes the default as soon as it is created. Its record is also created visible.
            // Argument order for every call is key, English name, native name, lcid, ISO name,
            // picture key, style key, display order, isDefault, isVisible.
            GetOrCreateLanguage("fr", "French", "français",                   12, "fr",      "fr",      "fr",  1,   true,  true);
            // English is the second and last entry seeded as visible; the calls after it pass
            // false for both isDefault and isVisible. Changing these flags here does not alter
            // rows that already exist, because only StyleKey is synced on existing records.
            GetOrCreateLanguage("en", "English", "English",                   9,  "en",      "en",      "gb",  2,   false, true);
            // Several entries share one style key with other entries (here and in the "ca-ES" row
            // further down). StyleKey is stored as given, so any number of languages can point at
            // the same style.
            GetOrCreateLanguage("ca", "Catalan", "català",                    3,  "ca",      "ca",      "es-ct",  3,   false, false);
            // Lookup keys are matched against stored ISO names by the repository, so the exact
            // spelling and casing of keys such as "zh-CHS" has to stay the same between runs. If a
            // key changed, the old row would no longer be found and a new row would be inserted
            // beside it.
            GetOrCreateLanguage("zh-CHS", "Chinese (Simplified)", "中文(简体)",     4,  "zh-CHS",  "zh-CHS",  "cn",  4,   false, false);
            GetOrCreateLanguage("cs", "Czech", "čeština",                     5,  "cs",      "cs",      "cz",  5,   false, false);
            GetOrCreateLanguage("da", "Danish", "dansk",                      6,  "da",      "da",      "dk",  6,   false, false);
            GetOrCreateLanguage("de", "German", "Deutsch",                    7,  "de",      "de",      "de",  7,   false, false);
            GetOrCreateLanguage("el", "Greek", "ελληνικά",                    8,  "el",      "el",      "gr",  8,   false, false);
            // The lcid argument is passed straight into the LCID column when a record is created
            // and is never compared or updated afterwards, so editing it here has no effect on an
            // existing row.
            GetOrCreateLanguage("ar", "Arabic", "العربية",                      1,  "ar",      "ar",      "sa",   9,  false, false);
            GetOrCreateLanguage("es", "Spanish", "español",                   10, "es",      "es",      "es",  10,  false, false);
            GetOrCreateLanguage("fi", "Finnish", "suomi",                     11, "fi",      "fi",      "fi",  11,  false, false);
            GetOrCreateLanguage("bg", "Bulgarian", "български",                 2,  "bg",      "bg",      "bg",  12,  false, false);
            GetOrCreateLanguage("he", "Hebrew", "עברית",                    13, "he",      "he",      "il",  13,  false, false);
            GetOrCreateLanguage("hu", "Hungarian", "magyar",                  14, "hu",      "hu",      "hu",  14,  false, false);
            GetOrCreateLanguage("is", "Icelandic", "íslenska",                15, "is",      "is",      "is",  15,  false, false);
            GetOrCreateLanguage("it", "Italian", "italiano",                  16, "it",      "it",      "it",  16,  false, false);
            GetOrCreateLanguage("ja", "Japanese", "日本語",                    17, "ja",      "ja",      "jp",  17,  false, false);
            GetOrCreateLanguage("ko", "Korean", "한국어",                      18, "ko",      "ko",      "kr",  18,  false, false);
            GetOrCreateLanguage("nl", "Dutch", "Nederlands",                  19, "nl",      "nl",      "nl",  19,  false, false);
            GetOrCreateLanguage("no", "Norwegian", "norsk",                   20, "no",      "no",      "no",  20,  false, false);
            GetOrCreateLanguage("pl", "Polish", "polski",                     21, "pl",      "pl",      "pl",  21,  false, false);
            GetOrCreateLanguage("pt", "Portuguese", "Português",              22, "pt",      "pt",      "pt",  22,  false, false);
            GetOrCreateLanguage("ro", "Romanian", "română",                   24, "ro",      "ro",      "ro",  23,  false, false);
            GetOrCreateLanguage("ru", "Russian", "русский",                      25, "ru",      "ru",      "ru",   24,  false, false);
            GetOrCreateLanguage("hr", "Croatian", "hrvatski",                 26, "hr",      "hr",      "hr",  25,  false, false);
            GetOrCreateLanguage("sk", "Slovak", "slovenčina",                 27, "sk",      "sk",      "sk",  26,  false, false);
            GetOrCreateLanguage("sq", "Albanian", "shqipe",                   28, "sq",      "sq",      "al",  27,  false, false);
            GetOrCreateLanguage("sv", "Swedish", "svenska",                   29, "sv",      "sv",      "se",  28,  false, false);
            GetOrCreateLanguage("th", "Thai", "ไทย",                        30, "th",      "th",      "th",  29,  false, false);
            GetOrCreateLanguage("tr", "Turkish", "Türkçe",                    31, "tr",      "tr",      "tr",  30,  false, false);
            // A null style key is allowed. On a later run the comparison in GetOrCreateLanguage
            // sees null equal to null and skips the save, so these rows stay untouched.
            GetOrCreateLanguage("ur", "Urdu", "اُردو",                          32, "ur",      "ur",      null,  31,  false, false);
            GetOrCreateLanguage("id", "Indonesian", "Bahasa Indonesia",       33, "id",      "id",      "id",  32,  false, false);
            GetOrCreateLanguage("uk", "Ukrainian", "україньска",                     34, "uk",      "uk",      "ua",  33,  false, false);
            GetOrCreateLanguage("be", "Belarusian", "Беларускі",                    35, "be",      "be",      "by",  34,  false, false);
            GetOrCreateLanguage("sl", "Slovenian", "slovenski",               36, "sl",      "sl",      "si",  35,  false, false);
            GetOrCreateLanguage("et", "Estonian", "eesti",                    37, "et",      "et",      "ee",  36,  false, false);
            GetOrCreateLanguage("lv", "Latvian", "latviešu",                  38, "lv",      "lv",      "at",  37,  false, false);
            GetOrCreateLanguage("lt", "Lithuanian", "lietuvių",               39, "lt",      "lt",      "lt",  38,  false, false);
            GetOrCreateLanguage("fa", "Persian", "فارسى",                   41, "fa",      "fa",      "ir",  39,  false, false);
            GetOrCreateLanguage("vi", "Vietnamese", "Tiếng Việt",               42, "vi",      "vi",      "vn",  40,  false, false);
            GetOrCreateLanguage("hy", "Armenian", "Հայերեն",                    43, "hy",      "hy",      "am",  41,  false, false);
            GetOrCreateLanguage("az", "Azeri", "Azərbaycan\u00ADılı",                   44, "az",      "az",      "az",  42,  false, false);
            GetOrCreateLanguage("eu", "Basque", "euskara",                    45, "eu",      "eu",      "es",  43,  false, false);
            GetOrCreateLanguage("mk", "Macedonian", "македонски јазик",             47, "mk",      "mk",      "mk",  44,  false, false);
            // Another null style key, handled the same way as the Urdu entry: it is created with a
            // null StyleKey and left alone on later runs.
            GetOrCreateLanguage("af", "Afrikaans", "Afrikaans",               54, "af",      "af",      null,  45,  false, false);
            GetOrCreateLanguage("ka", "Georgian", "ქართული",                   55, "ka",      "ka",      "ge",  46,  false, false);
            GetOrCreateLanguage("fo", "Faroese", "føroyskt",                  56, "fo",      "fo",      "fo",  47,  false, false);
            GetOrCreateLanguage("hi", "Hindi", "हिंदी",                     57, "hi",      "hi",      "in",  48,  false, false);
            GetOrCreateLanguage("ms", "Malay", "Bahasa Malaysia",             62, "ms",      "ms",      "my",  49,  false, false);
            GetOrCreateLanguage("kk", "Kazakh", "Қазащb",                     63, "kk",      "kk",      "kz",  50,  false, false);
            GetOrCreateLanguage("ky", "Kyrgyz", "Кыргыз",                     64, "ky",      "ky",      "kg",  51,  false, false);
            GetOrCreateLanguage("sw", "Kiswahili", "Kiswahili",               65, "sw",      "sw",      "ke",  52,  false, false);
            GetOrCreateLanguage("uz", "Uzbek", "U'zbek",                      67, "uz",      "uz",      "uz",  53,  false, false);
            GetOrCreateLanguage("tt", "Tatar", "Татар",                         68, "tt",      "tt",      "ru",  54,  false, false);
            GetOrCreateLanguage("pa", "Punjabi", "ਪੰਜਾਬੀ",                   70, "pa",      "pa",      "in",  55,  false, false);
            GetOrCreateLanguage("gu", "Gujarati", "ગુજરાતી",                   71, "gu",      "gu",      "in",  56,  false, false);
            GetOrCreateLanguage("ta", "Tamil", "தமிழ்",                      73, "ta",      "ta",      "in",  57,  false, false);
            GetOrCreateLanguage("te", "Telugu", "తెలుగు",                      74, "te",      "te",      "in",  58,  false, false);
            GetOrCreateLanguage("kn", "Kannada", "ಕನ್ನಡ",                     75, "kn",      "kn",      "in",  59,  false, false);
            GetOrCreateLanguage("mr", "Marathi", "मराठी",                      78, "mr",      "mr",      "in",  60,  false, false);
            GetOrCreateLanguage("sa", "Sanskrit", "संस्कृत",                      79, "sa",      "sa",      "in",  61,  false, false);
            GetOrCreateLanguage("mn", "Mongolian", "Монгол\u00A0хэл",              80, "mn",      "mn",      "mn",  62,  false, false);
            GetOrCreateLanguage("gl", "Galician", "galego",                   86, "gl",      "gl",      "es",  63,  false, false);
            GetOrCreateLanguage("kok", "Konkani", "कोंकणी",                     87, "kok",     "kok",     "in",  64,  false, false);
            GetOrCreateLanguage("syr", "Syriac", "ܣܘܪܝܝܐ",                  90, "syr",     "syr",     "sy",  65,  false, false);
            GetOrCreateLanguage("dv", "Divehi", "ދިވެހިބަސް",                   101, "dv",      "dv",      "mv",  66,  false, false);
            // This entry uses an empty key and ISO name together with a null style key. Its
            // display order, 67, continues straight on from the previous entry; display orders
            // rise by one per call from 1 to 274 in the order written.
            GetOrCreateLanguage("", "Invariant Language (Invariant Country)", "Invariant Language (Invariant Country)", 127, "", "",null,  67,      false, false);
            // The entries that follow use language-region names as both key and ISO name. Each is
            // looked up and stored as its own record, independent of the bare language entry
            // earlier in the list, so "ar" and "ar-SA" are two separate rows.
            GetOrCreateLanguage("ar-SA", "Arabic (Saudi Arabia)", "العربية (المملكة العربية السعودية)", 1025, "ar-SA", "ar-SA", "sa",  68,  false, false);
            GetOrCreateLanguage("bg-BG", "Bulgarian (Bulgaria)", "български (България)", 1026, "bg-BG", "bg-BG", "bg",  69,  false, false);
            GetOrCreateLanguage("ca-ES", "Catalan (Catalan)", "català (català)", 1027, "ca-ES", "ca-ES", "es-ct",  70,  false, false);
            GetOrCreateLanguage("zh-TW", "Chinese (Taiwan)", "中文(台灣)", 1028, "zh-TW", "zh-TW", "tw",  71,  false, false);
            GetOrCreateLanguage("cs-CZ", "Czech (Czech Republic)", "čeština (Česká\u00A0republika)", 1029, "cs-CZ", "cs-CZ", "cz",  72,  false, false);
            GetOrCreateLanguage("da-DK", "Danish (Denmark)", "dansk (Danmark)", 1030, "da-DK", "da-DK", "dk",  73,  false, false);
            GetOrCreateLanguage("de-DE", "German (Germany)", "Deutsch (Deutschland)", 1031, "de-DE", "de-DE", "de",  74,  false, false);
            GetOrCreateLanguage("el-GR", "Greek (Greece)", "ελληνικά (Ελλάδα)", 1032, "el-GR", "el-GR", "gr",  75,  false, false);
            // Region entries get their own style key, so "en-US" and the bare "en" entry above
            // point at different styles even though they share a language.
            GetOrCreateLanguage("en-US", "English (United States)", "English (United States)", 1033, "en-US", "en-US", "us",  76,  false, false);
            GetOrCreateLanguage("fi-FI", "Finnish (Finland)", "suomi (Suomi)", 1035, "fi-FI", "fi-FI", "fi",  77,  false, false);
            GetOrCreateLanguage("fr-FR", "French (France)", "français (France)", 1036, "fr-FR", "fr-FR", "fr",  78,  false, false);
            GetOrCreateLanguage("he-IL", "Hebrew (Israel)", "עברית (ישראל)", 1037, "he-IL", "he-IL", "il",  79,  false, false);
            GetOrCreateLanguage("hu-HU", "Hungarian (Hungary)", "magyar (Magyarország)", 1038, "hu-HU", "hu-HU", "hu",  80,  false, false);
            GetOrCreateLanguage("is-IS", "Icelandic (Iceland)", "íslenska (Ísland)", 1039, "is-IS", "is-IS", "is",  81,  false, false);
            GetOrCreateLanguage("it-IT", "Italian (Italy)", "italiano (Italia)", 1040, "it-IT", "it-IT", "it",  82,  false, false);
            GetOrCreateLanguage("ja-JP", "Japanese (Japan)", "日本語 (日本)", 1041, "ja-JP", "ja-JP", "jp",  83,  false, false);
            GetOrCreateLanguage("ko-KR", "Korean (Korea)", "한국어 (대한민국)", 1042, "ko-KR", "ko-KR", "kr",  84,  false, false);
            GetOrCreateLanguage("nl-NL", "Dutch (Netherlands)", "Nederlands (Nederland)", 1043, "nl-NL", "nl-NL", "nl",  85,  false, false);
            GetOrCreateLanguage("nb-NO", "Norwegian, Bokmål (Norway)", "norsk, bokmål (Norge)", 1044, "nb-NO", "nb-NO", "no",  86,  false, false);
            GetOrCreateLanguage("pl-PL", "Polish (Poland)", "polski (Polska)", 1045, "pl-PL", "pl-PL", "pl",  87,  false, false);
            GetOrCreateLanguage("pt-BR", "Portuguese (Brazil)", "Português (Brasil)", 1046, "pt-BR", "pt-BR", "br",  88,  false, false);
            GetOrCreateLanguage("ro-RO", "Romanian (Romania)", "română (România)", 1048, "ro-RO", "ro-RO", "ro",  89,  false, false);
            GetOrCreateLanguage("ru-RU", "Russian (Russia)", "русский (Россия)", 1049, "ru-RU", "ru-RU", "ru",  90,  false, false);
            GetOrCreateLanguage("hr-HR", "Croatian (Croatia)", "hrvatski (Hrvatska)", 1050, "hr-HR", "hr-HR", "hr",  91,  false, false);
            GetOrCreateLanguage("sk-SK", "Slovak (Slovakia)", "slovenčina (Slovenská republika)", 1051, "sk-SK", "sk-SK", "sk",  92,  false, false);
            GetOrCreateLanguage("sq-AL", "Albanian (Albania)", "shqipe (Shqipëria)", 1052, "sq-AL", "sq-AL", "al",  93,  false, false);
            GetOrCreateLanguage("sv-SE", "Swedish (Sweden)", "svenska (Sverige)", 1053, "sv-SE", "sv-SE", "se",  94,  false, false);
            GetOrCreateLanguage("th-TH", "Thai (Thailand)", "ไทย (ไทย)", 1054, "th-TH", "th-TH", "th",  95,  false, false);
            GetOrCreateLanguage("tr-TR", "Turkish (Turkey)", "Türkçe (Türkiye)", 1055, "tr-TR", "tr-TR", "tr",  96,  false, false);
            GetOrCreateLanguage("ur-PK", "Urdu (Islamic Republic of Pakistan)", "اُردو (پاکستان)", 1056, "ur-PK", "ur-PK", "pk",  97,  false, false);
            GetOrCreateLanguage("id-ID", "Indonesian (Indonesia)", "Bahasa Indonesia (Indonesia)", 1057, "id-ID", "id-ID", "id",  98,  false, false);
            GetOrCreateLanguage("uk-UA", "Ukrainian (Ukraine)", "україньска (Україна)", 1058, "uk-UA", "uk-UA", "ua",  99,  false, false);
            GetOrCreateLanguage("be-BY", "Belarusian (Belarus)", "Беларускі (Беларусь)", 1059, "be-BY", "be-BY", "by",  100, false, false);
            GetOrCreateLanguage("sl-SI", "Slovenian (Slovenia)", "slovenski (Slovenija)", 1060, "sl-SI", "sl-SI", "si",  101, false, false);
            GetOrCreateLanguage("et-EE", "Estonian (Estonia)", "eesti (Eesti)", 1061, "et-EE", "et-EE", "ee",  102, false, false);
            GetOrCreateLanguage("lv-LV", "Latvian (Latvia)", "latviešu (Latvija)", 1062, "lv-LV", "lv-LV", "lv",  103, false, false);
            GetOrCreateLanguage("lt-LT", "Lithuanian (Lithuania)", "lietuvių (Lietuva)", 1063, "lt-LT", "lt-LT", "lt",  104, false, false);
            GetOrCreateLanguage("fa-IR", "Persian (Iran)", "فارسى (ايران)", 1065, "fa-IR", "fa-IR", "ir",  105, false, false);
            GetOrCreateLanguage("vi-VN", "Vietnamese (Vietnam)", "Tiếng Việt (Việt Nam)", 1066, "vi-VN", "vi-VN", "vn",  106, false, false);
            GetOrCreateLanguage("hy-AM", "Armenian (Armenia)", "Հայերեն (Հայաստան)", 1067, "hy-AM", "hy-AM", "am",  107, false, false);
            // Script-qualified names such as "az-Latn-AZ" are treated as plain strings. Nothing
            // here parses the parts, and the whole string is the lookup key.
            GetOrCreateLanguage("az-Latn-AZ", "Azeri (Latin, Azerbaijan)", "Azərbaycan\u00ADılı (Azərbaycanca)", 1068, "az-Latn-AZ", "az-Latn-AZ", "az",  108, false, false);
            GetOrCreateLanguage("eu-ES", "Basque (Basque)", "euskara (euskara)", 1069, "eu-ES", "eu-ES", "es",  109, false, false);
            GetOrCreateLanguage("mk-MK", "Macedonian (Former Yugoslav Republic of Macedonia)", "македонски јазик (Македонија)", 1071, "mk-MK", "mk-MK", "mk",  110, false, false);
            GetOrCreateLanguage("af-ZA", "Afrikaans (South Africa)", "Afrikaans (Suid Afrika)", 1078, "af-ZA", "af-ZA", "za",  111, false, false);
            GetOrCreateLanguage("ka-GE", "Georgian (Georgia)", "ქართული (საქართველო)", 1079, "ka-GE", "ka-GE", "ge",  112, false, false);
            GetOrCreateLanguage("fo-FO", "Faroese (Faroe Islands)", "føroyskt (Føroyar)", 1080, "fo-FO", "fo-FO", "fo",  113, false, false);
            GetOrCreateLanguage("hi-IN", "Hindi (India)", "हिंदी (भारत)", 1081, "hi-IN", "hi-IN", "in",  114, false, false);
            GetOrCreateLanguage("ms-MY", "Malay (Malaysia)", "Bahasa Malaysia (Malaysia)", 1086, "ms-MY", "ms-MY", "my",  115, false, false);
            GetOrCreateLanguage("kk-KZ", "Kazakh (Kazakhstan)", "Қазақ (Қазақстан)", 1087, "kk-KZ", "kk-KZ", "kz",  116, false, false);
            GetOrCreateLanguage("ky-KG", "Kyrgyz (Kyrgyzstan)", "Кыргыз (Кыргызстан)", 1088, "ky-KG", "ky-KG", "kg",  117, false, false);
            GetOrCreateLanguage("sw-KE", "Kiswahili (Kenya)", "Kiswahili (Kenya)", 1089, "sw-KE", "sw-KE", "ke",  118, false, false);
            GetOrCreateLanguage("uz-Latn-UZ", "Uzbek (Latin, Uzbekistan)", "U'zbek (U'zbekiston Respublikasi)", 1091, "uz-Latn-UZ", "uz-Latn-UZ", "uz",  119, false, false);
            GetOrCreateLanguage("tt-RU", "Tatar (Russia)", "Татар (Россия)", 1092, "tt-RU", "tt-RU", "ru",  120, false, false);
            GetOrCreateLanguage("pa-IN", "Punjabi (India)", "ਪੰਜਾਬੀ (ਭਾਰਤ)", 1094, "pa-IN", "pa-IN", "in",  121, false, false);
            GetOrCreateLanguage("gu-IN", "Gujarati (India)", "ગુજરાતી (ભારત)", 1095, "gu-IN", "gu-IN", "in",  122, false, false);
            GetOrCreateLanguage("ta-IN", "Tamil (India)", "தமிழ் (இந்தியா)", 1097, "ta-IN", "ta-IN", "in",  123, false, false);
            GetOrCreateLanguage("te-IN", "Telugu (India)", "తెలుగు (భారత\u00A0దేశం)", 1098, "te-IN", "te-IN", "in",  124, false, false);
            GetOrCreateLanguage("kn-IN", "Kannada (India)", "ಕನ್ನಡ (ಭಾರತ)", 1099, "kn-IN", "kn-IN", "in",  125, false, false);
            GetOrCreateLanguage("mr-IN", "Marathi (India)", "मराठी (भारत)", 1102, "mr-IN", "mr-IN", "in",  126, false, false);
            GetOrCreateLanguage("sa-IN", "Sanskrit (India)", "संस्कृत (भारतम्)", 1103, "sa-IN", "sa-IN", "in",  127, false, false);
            GetOrCreateLanguage("mn-MN", "Mongolian (Cyrillic, Mongolia)", "Монгол\u00A0хэл (Монгол\u00A0улс)", 1104, "mn-MN", "mn-MN", "mn",  128, false, false);
            GetOrCreateLanguage("gl-ES", "Galician (Galician)", "galego (galego)", 1110, "gl-ES", "gl-ES", "es",  129, false, false);
            GetOrCreateLanguage("kok-IN", "Konkani (India)", "कोंकणी (भारत)", 1111, "kok-IN", "kok-IN", "in",  130, false, false);
            GetOrCreateLanguage("syr-SY", "Syriac (Syria)", "ܣܘܪܝܝܐ (سوريا)", 1114, "syr-SY", "syr-SY", "sy",  131, false, false);
            GetOrCreateLanguage("dv-MV", "Divehi (Maldives)", "ދިވެހިބަސް (ދިވެހި ރާއްޖެ)", 1125, "dv-MV", "dv-MV", "mv",  132, false, false);
            GetOrCreateLanguage("ar-IQ", "Arabic (Iraq)", "العربية (العراق)", 2049, "ar-IQ", "ar-IQ", "iq",  133, false, false);
            GetOrCreateLanguage("zh-CN", "Chinese (People's Republic of China)", "中文(中华人民共和国)", 2052, "zh-CN", "zh-CN", "cn",  134, false, false);
            GetOrCreateLanguage("de-CH", "German (Switzerland)", "Deutsch (Schweiz)", 2055, "de-CH", "de-CH", "ch",  135, false, false);
            GetOrCreateLanguage("en-GB", "English (United Kingdom)", "English (United Kingdom)", 2057, "en-GB", "en-GB", "gb",  136, false, false);
            GetOrCreateLanguage("es-MX", "Spanish (Mexico)", "Español (México)", 2058, "es-MX", "es-MX", "mx",  137, false, false);
            GetOrCreateLanguage("fr-BE", "French (Belgium)", "français (Belgique)", 2060, "fr-BE", "fr-BE", "be",  138, false, false);
            GetOrCreateLanguage("it-CH", "Italian (Switzerland)", "italiano (Svizzera)", 2064, "it-CH", "it-CH", "ch",  139, false, false);
            GetOrCreateLanguage("nl-BE", "Dutch (Belgium)", "Nederlands (België)", 2067, "nl-BE", "nl-BE", "be",  140, false, false);
            GetOrCreateLanguage("nn-NO", "Norwegian, Nynorsk (Norway)", "norsk, nynorsk (Noreg)", 2068, "nn-NO", "nn-NO", "no",  141, false, false);
            GetOrCreateLanguage("pt-PT", "Portuguese (Portugal)", "português (Portugal)", 2070, "pt-PT", "pt-PT", "pt",  142, false, false);
            // Key, ISO name and picture key carry the same string in every call of this list.
            // Keeping key and isoName identical is what lets the next run find the row it created,
            // because lookup uses key while the stored ISOName comes from isoName.
            GetOrCreateLanguage("sr-Latn-CS", "Serbian (Latin, Serbia)", "srpski (Srbija)", 2074, "sr-Latn-CS", "sr-Latn-CS", "rs",  143, false, false);
            GetOrCreateLanguage("sv-FI", "Swedish (Finland)", "svenska (Finland)", 2077, "sv-FI", "sv-FI", "fi",  144, false, false);
            GetOrCreateLanguage("az-Cyrl-AZ", "Azeri (Cyrillic, Azerbaijan)", "Азәрбајҹан (Азәрбајҹан)", 2092, "az-Cyrl-AZ", "az-Cyrl-AZ", "az",  145, false, false);
            GetOrCreateLanguage("ms-BN", "Malay (Brunei Darussalam)", "Bahasa Malaysia (Brunei Darussalam)", 2110, "ms-BN", "ms-BN", "my",  146, false, false);
            GetOrCreateLanguage("uz-Cyrl-UZ", "Uzbek (Cyrillic, Uzbekistan)", "Ўзбек (Ўзбекистон)", 2115, "uz-Cyrl-UZ", "uz-Cyrl-UZ", "uz",  147, false, false);
            GetOrCreateLanguage("ar-EG", "Arabic (Egypt)", "العربية (مصر)", 3073, "ar-EG", "ar-EG", "eg",  148, false, false);
            GetOrCreateLanguage("zh-HK", "Chinese (Hong Kong S.A.R.)", "中文(香港特别行政區)", 3076, "zh-HK", "zh-HK", "hk",  149, false, false);
            GetOrCreateLanguage("de-AT", "German (Austria)", "Deutsch (Österreich)", 3079, "de-AT", "de-AT", "at",  150, false, false);
            GetOrCreateLanguage("en-AU", "English (Australia)", "English (Australia)", 3081, "en-AU", "en-AU", "au",  151, false, false);
            GetOrCreateLanguage("es-ES", "Spanish (Spain)", "español (España)", 3082, "es-ES", "es-ES", "es",  152, false, false);
            GetOrCreateLanguage("fr-CA", "French (Canada)", "français (Canada)", 3084, "fr-CA", "fr-CA", "ca",  153, false, false);
            GetOrCreateLanguage("sr-Cyrl-CS", "Serbian (Cyrillic, Serbia)", "српски (Србија)", 3098, "sr-Cyrl-CS", "sr-Cyrl-CS", "rs",  154, false, false);
            GetOrCreateLanguage("ar-LY", "Arabic (Libya)", "العربية (ليبيا)", 4097, "ar-LY", "ar-LY", "ly",  155, false, false);
            GetOrCreateLanguage("zh-SG", "Chinese (Singapore)", "中文(新加坡)", 4100, "zh-SG", "zh-SG", "sg",  156, false, false);
            GetOrCreateLanguage("de-LU", "German (Luxembourg)", "Deutsch (Luxemburg)", 4103, "de-LU", "de-LU", "lu",  157, false, false);
            GetOrCreateLanguage("en-CA", "English (Canada)", "English (Canada)", 4105, "en-CA", "en-CA", "ca",  158, false, false);
            GetOrCreateLanguage("es-GT", "Spanish (Guatemala)", "Español (Guatemala)", 4106, "es-GT", "es-GT", "gt",  159, false, false);
            GetOrCreateLanguage("fr-CH", "French (Switzerland)", "français (Suisse)", 4108, "fr-CH", "fr-CH", "ch",  160, false, false);
            GetOrCreateLanguage("ar-DZ", "Arabic (Algeria)", "العربية (الجزائر)", 5121, "ar-DZ", "ar-DZ", "dz",  161, false, false);
            GetOrCreateLanguage("zh-MO", "Chinese (Macao S.A.R.)", "中文(澳門特别行政區)", 5124, "zh-MO", "zh-MO", "mo",  162, false, false);
            GetOrCreateLanguage("de-LI", "German (Liechtenstein)", "Deutsch (Liechtenstein)", 5127, "de-LI", "de-LI", "li",  163, false, false);
            GetOrCreateLanguage("en-NZ", "English (New Zealand)", "English (New Zealand)", 5129, "en-NZ", "en-NZ", "nz",  164, false, false);
            GetOrCreateLanguage("es-CR", "Spanish (Costa Rica)", "Español (Costa Rica)", 5130, "es-CR", "es-CR", "cr",  165, false, false);
            GetOrCreateLanguage("fr-LU", "French (Luxembourg)", "français (Luxembourg)", 5132, "fr-LU", "fr-LU", "lu",  166, false, false);
            GetOrCreateLanguage("ar-MA", "Arabic (Morocco)", "العربية (المملكة المغربية)", 6145, "ar-MA", "ar-MA", "ma",  167, false, false);
            GetOrCreateLanguage("en-IE", "English (Ireland)", "English (Eire)", 6153, "en-IE", "en-IE", "ie",  168, false, false);
            GetOrCreateLanguage("es-PA", "Spanish (Panama)", "Español (Panamá)", 6154, "es-PA", "es-PA", "pa",  169, false, false);
            GetOrCreateLanguage("fr-MC", "French (Principality of Monaco)", "français (Principauté de Monaco)", 6156, "fr-MC", "fr-MC", "mc",  170, false, false);
            GetOrCreateLanguage("ar-TN", "Arabic (Tunisia)", "العربية (تونس)", 7169, "ar-TN", "ar-TN", "tn",  171, false, false);
            GetOrCreateLanguage("en-ZA", "English (South Africa)", "English (South Africa)", 7177, "en-ZA", "en-ZA", "za",  172, false, false);
            GetOrCreateLanguage("es-DO", "Spanish (Dominican Republic)", "Español (República Dominicana)", 7178, "es-DO", "es-DO", "do",  173, false, false);
            GetOrCreateLanguage("ar-OM", "Arabic (Oman)", "العربية (عمان)", 8193, "ar-OM", "ar-OM", "om",  174, false, false);
            GetOrCreateLanguage("en-JM", "English (Jamaica)", "English (Jamaica)", 8201, "en-JM", "en-JM", "jm",  175, false, false);
            GetOrCreateLanguage("es-VE", "Spanish (Venezuela)", "Español (Republica Bolivariana de Venezuela)", 8202, "es-VE", "es-VE", "ve",  176, false, false);
            GetOrCreateLanguage("ar-YE", "Arabic (Yemen)", "العربية (اليمن)", 9217, "ar-YE", "ar-YE", "ye",  177, false, false);
            // Keys are not limited to letters; a key with digits such as "en-029" goes through the
            // same lookup and create path as any other.
            GetOrCreateLanguage("en-029", "English (Caribbean)", "English (Caribbean)", 9225, "en-029", "en-029", "en",  178, false, false);
            GetOrCreateLanguage("es-CO", "Spanish (Colombia)", "Español (Colombia)", 9226, "es-CO", "es-CO", "co",  179, false, false);
            GetOrCreateLanguage("ar-SY", "Arabic (Syria)", "العربية (سوريا)", 10241, "ar-SY", "ar-SY", "sy",  180, false, false);
            GetOrCreateLanguage("en-BZ", "English (Belize)", "English (Belize)", 10249, "en-BZ", "en-BZ", "bz",  181, false, false);
            GetOrCreateLanguage("es-PE", "Spanish (Peru)", "Español (Perú)", 10250, "es-PE", "es-PE", "pe",  182, false, false);
            GetOrCreateLanguage("ar-JO", "Arabic (Jordan)", "العربية (الأردن)", 11265, "ar-JO", "ar-JO", "jo",  183, false, false);
            GetOrCreateLanguage("en-TT", "English (Trinidad and Tobago)", "English (Trinidad y Tobago)", 11273, "en-TT", "en-TT", "tt",  184, false, false);
            GetOrCreateLanguage("es-AR", "Spanish (Argentina)", "Español (Argentina)", 11274, "es-AR", "es-AR", "ar",  185, false, false);
            GetOrCreateLanguage("ar-LB", "Arabic (Lebanon)", "العربية (لبنان)", 12289, "ar-LB", "ar-LB", "lb",  186, false, false);
            GetOrCreateLanguage("en-ZW", "English (Zimbabwe)", "English (Zimbabwe)", 12297, "en-ZW", "en-ZW", "zw",  187, false, false);
            GetOrCreateLanguage("es-EC", "Spanish (Ecuador)", "Español (Ecuador)", 12298, "es-EC", "es-EC", "ec",  188, false, false);
            GetOrCreateLanguage("ar-KW", "Arabic (Kuwait)", "العربية (الكويت)", 13313, "ar-KW", "ar-KW", "kw",  189, false, false);
            GetOrCreateLanguage("en-PH", "English (Republic of the Philippines)", "English (Philippines)", 13321, "en-PH", "en-PH", "ph",  190, false, false);
            GetOrCreateLanguage("es-CL", "Spanish (Chile)", "Español (Chile)", 13322, "es-CL", "es-CL", "cl",  191, false, false);
            GetOrCreateLanguage("ar-AE", "Arabic (U.A.E.)", "العربية (الإمارات العربية المتحدة)", 14337, "ar-AE", "ar-AE", "ae",  192, false, false);
            GetOrCreateLanguage("es-UY", "Spanish (Uruguay)", "Español (Uruguay)", 14346, "es-UY", "es-UY", "uy",  193, false, false);
            GetOrCreateLanguage("ar-BH", "Arabic (Bahrain)", "العربية (البحرين)", 15361, "ar-BH", "ar-BH", "bh",  194, false, false);
            GetOrCreateLanguage("es-PY", "Spanish (Paraguay)", "Español (Paraguay)", 15370, "es-PY", "es-PY", "py",  195, false, false);
            GetOrCreateLanguage("ar-QA", "Arabic (Qatar)", "العربية (قطر)", 16385, "ar-QA", "ar-QA", "qa",  196, false, false);
            GetOrCreateLanguage("es-BO", "Spanish (Bolivia)", "Español (Bolivia)", 16394, "es-BO", "es-BO", "bo",  197, false, false);
            GetOrCreateLanguage("es-SV", "Spanish (El Salvador)", "Español (El Salvador)", 17418, "es-SV", "es-SV", "sv",  198, false, false);
            GetOrCreateLanguage("es-HN", "Spanish (Honduras)", "Español (Honduras)", 18442, "es-HN", "es-HN", "hn",  199, false, false);
            GetOrCreateLanguage("es-NI", "Spanish (Nicaragua)", "Español (Nicaragua)", 19466, "es-NI", "es-NI", "ni",  200, false, false);
            GetOrCreateLanguage("es-PR", "Spanish (Puerto Rico)", "Español (Puerto Rico)", 20490, "es-PR", "es-PR", "pr",  201, false, false);
            // From here on the lcid values no longer rise with display order. Display order still
            // increases by one per call, so ordering by DisplayOrder follows this listing, not the
            // lcid column.
            GetOrCreateLanguage("zh-CHT", "Chinese (Traditional)", "中文(繁體)", 31748, "zh-CHT", "zh-CHT", "ch",  202, false, false);
            GetOrCreateLanguage("sr", "Serbian", "srpski", 31770, "sr", "sr", "sr",  203, false, false);
            // If a key ever appeared twice in this list, only the first call would insert. The
            // second would find that row and overwrite its StyleKey with its own value. On the
            // next run the first call would set it back and both would save again, so each run
            // would write twice.
            GetOrCreateLanguage("sma-NO", "Sami (Southern) (Norway)", "åarjelsaemiengiele (Nöörje)", 6203, "sma-NO", "sma-NO", "no",  204, false, false);
            GetOrCreateLanguage("bn-BD", "Bengali (Bangladesh)", "বাংলা (বাংলাদেশ)", 2117, "bn-BD", "bn-BD", "bd",  205, false, false);
            GetOrCreateLanguage("bs-Cyrl-BA", "Bosnian (Cyrillic) (Bosnia and Herzegovina)", "босански (Босна и Херцеговина)", 8218, "bs-Cyrl-BA", "bs-Cyrl-BA", "ba",  206, false, false);
            GetOrCreateLanguage("tg-Cyrl-TJ", "Tajik (Cyrillic) (Tajikistan)", "Тоҷикӣ (Тоҷикистон)", 1064, "tg-Cyrl-TJ", "tg-Cyrl-TJ", "tj",  207, false, false);
            GetOrCreateLanguage("en-SG", "English (Singapore)", "English (Singapore)", 18441, "en-SG", "en-SG", "sg",  208, false, false);
            GetOrCreateLanguage("en-MY", "English (Malaysia)", "English (Malaysia)", 17417, "en-MY", "en-MY", "my",  209, false, false);
            // Long native names in other scripts are passed through unchanged; their length is
            // limited only by whatever the NativeName column accepts.
            GetOrCreateLanguage("mn-Mong-CN", "Mongolian (Traditional Mongolian) (People's Republic of China)", "ᠮᠤᠨᠭᠭᠤᠯ ᠬᠡᠯᠡ (ᠪᠦᠭᠦᠳᠡ ᠨᠠᠢᠷᠠᠮᠳᠠᠬᠤ ᠳᠤᠮᠳᠠᠳᠤ ᠠᠷᠠᠳ ᠣᠯᠣᠰ)", 2128, "mn-Mong-CN", "mn-Mong-CN", "mn",  210, false, false);
            GetOrCreateLanguage("prs-AF", "Dari (Afghanistan)", "درى (افغانستان)", 1164, "prs-AF", "prs-AF", "af",  211, false, false);
            GetOrCreateLanguage("wo-SN", "Wolof (Senegal)", "Wolof (Sénégal)", 1160, "wo-SN", "wo-SN", "sn",  212, false, false);
            GetOrCreateLanguage("rw-RW", "Kinyarwanda (Rwanda)", "Kinyarwanda (Rwanda)", 1159, "rw-RW", "rw-RW", "rw",  213, false, false);
            GetOrCreateLanguage("qut-GT", "K'iche (Guatemala)", "K'iche (Guatemala)", 1158, "qut-GT", "qut-GT", "gt",  214, false, false);
            GetOrCreateLanguage("sah-RU", "Yakut (Russia)", "саха (Россия)", 1157, "sah-RU", "sah-RU", "ru",  215, false, false);
            GetOrCreateLanguage("gsw-FR", "Alsatian (France)", "Elsässisch (Frànkrisch)", 1156, "gsw-FR", "gsw-FR", "fr",  216, false, false);
            GetOrCreateLanguage("co-FR", "Corsican (France)", "Corsu (France)", 1155, "co-FR", "co-FR", "fr",  217, false, false);
            GetOrCreateLanguage("rm-CH", "Romansh (Switzerland)", "Rumantsch (Svizra)", 1047, "rm-CH", "rm-CH", "ch",  218, false, false);
            GetOrCreateLanguage("mi-NZ", "Maori (New Zealand)", "Reo Māori (Aotearoa)", 1153, "mi-NZ", "mi-NZ", "nz",  219, false, false);
            GetOrCreateLanguage("ug-CN", "Uighur (People's Republic of China)", "ئۇيغۇر يېزىقى (جۇڭخۇا خەلق جۇمھۇرىيىتى)", 1152, "ug-CN", "ug-CN", "cn",  220, false, false);
            GetOrCreateLanguage("br-FR", "Breton (France)", "brezhoneg (Frañs)", 1150, "br-FR", "br-FR", "fr",  221, false, false);
            GetOrCreateLanguage("moh-CA", "Mohawk (Canada)", "Kanien'kéha (Canada)", 1148, "moh-CA", "moh-CA", "ca",  222, false, false);
            GetOrCreateLanguage("arn-CL", "Mapudungun (Chile)", "Mapudungun (Chile)", 1146, "arn-CL", "arn-CL", "cl",  223, false, false);
            GetOrCreateLanguage("ga-IE", "Irish (Ireland)", "Gaeilge (Éire)", 2108, "ga-IE", "ga-IE", "ie",  224, false, false);
            GetOrCreateLanguage("ii-CN", "Yi (People's Republic of China)", "", 1144, "ii-CN", "ii-CN", "cn",  225, false, false);
            GetOrCreateLanguage("sma-SE", "Sami (Southern) (Sweden)", "åarjelsaemiengiele (Sveerje)", 7227, "sma-SE", "sma-SE", "se",  226, false, false);
            GetOrCreateLanguage("sr-Latn-BA", "Serbian (Latin) (Bosnia and Herzegovina)", "srpski (Bosna i Hercegovina)", 6170, "sr-Latn-BA", "sr-Latn-BA", "sr",  227, false, false);
            GetOrCreateLanguage("quz-PE", "Quechua (Peru)", "runasimi (Peru Suyu)", 3179, "quz-PE", "quz-PE", "pe",  228, false, false);
            GetOrCreateLanguage("ig-NG", "Igbo (Nigeria)", "Igbo (Nigeria)", 1136, "ig-NG", "ig-NG", "ng",  229, false, false);
            GetOrCreateLanguage("kl-GL", "Greenlandic (Greenland)", "kalaallisut (Kalaallit Nunaat)", 1135, "kl-GL", "kl-GL", "gl",  230, false, false);
            GetOrCreateLanguage("lb-LU", "Luxembourgish (Luxembourg)", "Lëtzebuergesch (Luxembourg)", 1134, "lb-LU", "lb-LU", "lu",  231, false, false);
            GetOrCreateLanguage("ba-RU", "Bashkir (Russia)", "Башҡорт (Россия)", 1133, "ba-RU", "ba-RU", "ru",  232, false, false);
            GetOrCreateLanguage("nso-ZA", "Sesotho sa Leboa (South Africa)", "Sesotho sa Leboa (Afrika Borwa)", 1132, "nso-ZA", "nso-ZA", "za",  233, false, false);
            GetOrCreateLanguage("quz-BO", "Quechua (Bolivia)", "runasimi (Bolivia Suyu)", 1131, "quz-BO", "quz-BO", "bo",  234, false, false);
            GetOrCreateLanguage("yo-NG", "Yoruba (Nigeria)", "Yoruba (Nigeria)", 1130, "yo-NG", "yo-NG", "ng",  235, false, false);
            GetOrCreateLanguage("sms-FI", "Sami (Skolt) (Finland)", "sääm´ǩiõll (Lää´ddjânnam)", 8251, "sms-FI", "sms-FI", "fi",  236, false, false);
            GetOrCreateLanguage("ha-Latn-NG", "Hausa (Latin) (Nigeria)", "Hausa (Nigeria)", 1128, "ha-Latn-NG", "ha-Latn-NG", "ng",  237, false, false);
            GetOrCreateLanguage("hr-BA", "Croatian (Latin) (Bosnia and Herzegovina)", "hrvatski (Bosna i Hercegovina)", 4122, "hr-BA", "hr-BA", "ba",  238, false, false);
            GetOrCreateLanguage("fil-PH", "Filipino (Philippines)", "Filipino (Pilipinas)", 1124, "fil-PH", "fil-PH", "ph",  239, false, false);
            GetOrCreateLanguage("ps-AF", "Pashto (Afghanistan)", "پښتو (افغانستان)", 1123, "ps-AF", "ps-AF", "af",  240, false, false);
            GetOrCreateLanguage("fy-NL", "Frisian (Netherlands)", "Frysk (Nederlân)", 1122, "fy-NL", "fy-NL", "nl",  241, false, false);
            GetOrCreateLanguage("ne-NP", "Nepali (Nepal)", "नेपाली (नेपाल)", 1121, "ne-NP", "ne-NP", "np",  242, false, false);
            GetOrCreateLanguage("am-ET", "Amharic (Ethiopia)", "አማርኛ (ኢትዮጵያ)", 1118, "am-ET", "am-ET", "et",  243, false, false);
            GetOrCreateLanguage("iu-Cans-CA", "Inuktitut (Canada)", "ᐃᓄᒃᑎᑐᑦ (ᑲᓇᑕ)", 1117, "iu-Cans-CA", "iu-Cans-CA", "ca",  244, false, false);
            GetOrCreateLanguage("quz-EC", "Quechua (Ecuador)", "runasimi (Ecuador Suyu)", 2155, "quz-EC", "quz-EC", "ec",  245, false, false);
            GetOrCreateLanguage("si-LK", "Sinhala (Sri Lanka)", "සිංහ (ශ්\u200Dරී ලංකා)", 1115, "si-LK", "si-LK", "lk",  246, false, false);
            GetOrCreateLanguage("smj-SE", "Sami (Lule) (Sweden)", "julevusámegiella (Svierik)", 5179, "smj-SE", "smj-SE", "se",  247, false, false);
            GetOrCreateLanguage("lo-LA", "Lao (Lao P.D.R.)", "ລາວ (ສ.ປ.ປ. ລາວ)", 1108, "lo-LA", "lo-LA", "la",  248, false, false);
            GetOrCreateLanguage("km-KH", "Khmer (Cambodia)", "ខ្មែរ (កម្ពុជា)", 1107, "km-KH", "km-KH", "kh",  249, false, false);
            GetOrCreateLanguage("cy-GB", "Welsh (United Kingdom)", "Cymraeg (y Deyrnas Unedig)", 1106, "cy-GB", "cy-GB", "gb",  250, false, false);
            GetOrCreateLanguage("bo-CN", "Tibetan (People's Republic of China)", "བོད་ཡིག (ཀྲུང་ཧྭ་མི་དམངས་སྤྱི་མཐུན་རྒྱལ་ཁབ།)", 1105, "bo-CN", "bo-CN", "cn",  251, false, false);
            GetOrCreateLanguage("se-SE", "Sami (Northern) (Sweden)", "davvisámegiella (Ruoŧŧa)", 2107, "se-SE", "se-SE", "se",  252, false, false);
            GetOrCreateLanguage("smj-NO", "Sami (Lule) (Norway)", "julevusámegiella (Vuodna)", 4155, "smj-NO", "smj-NO", "no",  253, false, false);
            GetOrCreateLanguage("as-IN", "Assamese (India)", "অসমীয়া (ভাৰত)", 1101, "as-IN", "as-IN", "in",  254, false, false);
            GetOrCreateLanguage("ml-IN", "Malayalam (India)", "മലയാളം (ഭാരതം)", 1100, "ml-IN", "ml-IN", "in",  255, false, false);
            GetOrCreateLanguage("se-FI", "Sami (Northern) (Finland)", "davvisámegiella (Suopma)", 3131, "se-FI", "se-FI", "fi",  256, false, false);
            GetOrCreateLanguage("or-IN", "Oriya (India)", "ଓଡ଼ିଆ (ଭାରତ)", 1096, "or-IN", "or-IN", "in",  257, false, false);
            GetOrCreateLanguage("sr-Cyrl-BA", "Serbian (Cyrillic) (Bosnia and Herzegovina)", "српски (Босна и Херцеговина)", 7194, "sr-Cyrl-BA", "sr-Cyrl-BA", "sr",  258, false, false);
            GetOrCreateLanguage("bn-IN", "Bengali (India)", "বাংলা (ভারত)", 1093, "bn-IN", "bn-IN", "in",  259, false, false);
            GetOrCreateLanguage("en-IN", "English (India)", "English (India)", 16393, "en-IN", "en-IN", "in",  260, false, false);
            GetOrCreateLanguage("dsb-DE", "Lower Sorbian (Germany)", "dolnoserbšćina (Nimska)", 2094, "dsb-DE", "dsb-DE", "de",  261, false, false);
            GetOrCreateLanguage("tk-TM", "Turkmen (Turkmenistan)", "türkmençe (Türkmenistan)", 1090, "tk-TM", "tk-TM", "tm",  262, false, false);
            GetOrCreateLanguage("smn-FI", "Sami (Inari) (Finland)", "sämikielâ (Suomâ)", 9275, "smn-FI", "smn-FI", "fi",  263, false, false);
            GetOrCreateLanguage("oc-FR", "Occitan (France)", "Occitan (França)", 1154, "oc-FR", "oc-FR", "fr",  264, false, false);
            // An entry can reuse the style key of a different language entry. The style-key check
            // in GetOrCreateLanguage compares only this record's own stored value, so sharing keys
            // does not make rows interfere with each other.
            GetOrCreateLanguage("es-US", "Spanish (United States)", "Español (Estados Unidos)", 21514, "es-US", "es-US", "es",  265, false, false);
            GetOrCreateLanguage("se-NO", "Sami (Northern) (Norway)", "davvisámegiella (Norga)", 1083, "se-NO", "se-NO", "no",  266, false, false);
            GetOrCreateLanguage("mt-MT", "Maltese (Malta)", "Malti (Malta)", 1082, "mt-MT", "mt-MT", "mt",  267, false, false);
            GetOrCreateLanguage("bs-Latn-BA", "Bosnian (Latin) (Bosnia and Herzegovina)", "bosanski (Bosna i Hercegovina)", 5146, "bs-Latn-BA", "bs-Latn-BA", "ba",  268, false, false);
            GetOrCreateLanguage("zu-ZA", "isiZulu (South Africa)", "isiZulu (iNingizimu Afrika)", 1077, "zu-ZA", "zu-ZA", "za",  269, false, false);
            GetOrCreateLanguage("xh-ZA", "isiXhosa (South Africa)", "isiXhosa (uMzantsi Afrika)", 1076, "xh-ZA", "xh-ZA", "za",  270, false, false);
            GetOrCreateLanguage("tn-ZA", "Setswana (South Africa)", "Setswana (Aforika Borwa)", 1074, "tn-ZA", "tn-ZA", "za",  271, false, false);
            GetOrCreateLanguage("tzm-Latn-DZ", "Tamazight (Latin) (Algeria)", "Tamazight (Djazaïr)", 2143, "tzm-Latn-DZ", "tzm-Latn-DZ", "dz",  272, false, false);
            GetOrCreateLanguage("iu-Latn-CA", "Inuktitut (Latin) (Canada)", "Inuktitut (Kanatami) (kanata)", 2141, "iu-Latn-CA", "iu-Latn-CA", "ca",  273, false, false);
            // Last catalogue entry, with display order 274. A new language added below should take
            // the next display order and a key not used above, so that it is inserted instead of
            // matched to an existing row.
            GetOrCreateLanguage("hsb-DE", "Upper Sorbian (Germany)", "hornjoserbšćina (Němska)", 1070, "hsb-DE", "hsb-DE", "de",  274, false, false);

            
            // Runs after the whole catalogue so that the "fr" record is sure to exist. On a fresh
            // database French was already created with IsDefault true, so this branch matters for
            // stored data in which no row is reported as default.
            if (_languagesRepository.GetDefaultLanguage() == null)
            {
                // French is loaded by the same ISO-name lookup used during seeding, so it returns
                // the row created or matched by the first catalogue call.
                var language = GetLanguage("fr"); //default
                // Only this one record is flagged here. Nothing in this block clears IsDefault on
                // other rows, since it runs only when the repository reports no default.
                language.IsDefault = true;
                // Saving through the repository persists the new flag. Without this call the
                // change would stay on the in-memory object.
                _languagesRepository.Save(language);
            }
        }

        /// <summary>
        /// A fixed literal reported through the base-class property, so every run of this class
        /// reports the same priority.
        /// </summary>
        public override int Priority => 9000000;
        /// <summary>
        /// Places this seeding class in the Entities category of SeedingClassCategories.
        /// </summary>
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// Get-or-create with a narrow update rule. A missing record is built from every argument
        /// and saved. An existing record is matched by key, and only its StyleKey is compared and,
        /// if it differs, overwritten and saved. The key argument is used only for the lookup and
        /// is never stored; the stored ISOName comes from isoName. The call returns nothing, and
        /// callers that need the record load it again through GetLanguage.
        /// </summary>
        private void GetOrCreateLanguage(string key, string englishName, string nativeName, int lcid, string isoName, string pictureKey, string styleKey, int displayOrder, bool isDefault, bool isVisible)
        {
            // A null result means no stored record has this ISO name and takes the create branch;
            // any non-null result takes the update branch.
            var language = GetLanguage(key);

            // New-record path: every catalogue value is applied, including display order,
            // visibility and the default flag.
            if (language == null)
            {
                // All ten arguments except key are copied into the new record's properties. For
                // example, the French call yields EnglishName "French", ISOName "fr", PictureKey
                // "fr", StyleKey "fr", DisplayOrder 1, IsDefault true and IsVisible true.
                language = new LanguagesRecord
                {
                    EnglishName = englishName,
                    NativeName = nativeName,
                    LCID = lcid,
                    ISOName = isoName,
                    DisplayOrder = displayOrder,
                    PictureKey = pictureKey,
                    StyleKey = styleKey,
                    IsDefault = isDefault,
                    IsVisible = isVisible
                };
                // Persists the new record so that the next lookup by the same ISO name finds it
                // instead of inserting again.
                _languagesRepository.Save(language);
                // Logged after Save, so the message shows the id held by the record once saving
                // has finished.
                Logger.Info("Created LanguagesRecord with id " + language.EntityId);
            }
            else
            {
                // String inequality in C# compares values and handles null on either side: a
                // stored null and a passed null count as equal and skip the save, while a stored
                // value against a null argument counts as different and clears it.
                if (language.StyleKey != styleKey)
                {
                    // Only StyleKey is changed. Names, LCID, ISO name, picture key, display order,
                    // visibility and the default flag keep their stored values, including any
                    // edits made outside this seeding.
                    language.StyleKey = styleKey;
                    // The save happens only when StyleKey actually changed, so a rerun over an
                    // up-to-date table performs lookups but no writes for unchanged entries.
                    _languagesRepository.Save(language);
                    // One log line per changed record gives a count of the style keys rewritten in
                    // this run.
                    Logger.Info("Updated LanguagesRecord with id " + language.EntityId);
                }
            }
        }

        /// <summary>
        /// Single place where a catalogue key becomes a repository lookup, shared by the per-entry
        /// seeding and the default-language step, so both match records the same way.
        /// </summary>
        private LanguagesRecord GetLanguage(string key)
        {
            // The lookup goes by ISO name, which is why each key passed to GetOrCreateLanguage
            // must equal the isoName it stores; otherwise the created row would not be found
            // again.
            return _languagesRepository.GetByISOName(key);
        }

        /// <summary>
        /// NLog's GetCurrentClassLogger names the logger after the declaring class, so the create
        /// and update messages appear under this seeding class's name. It is static and shared by
        /// all instances.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
