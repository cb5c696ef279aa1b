/*
 * Maps readable language and region names to .NET culture name strings. The first block holds
 * neutral cultures, mostly a bare ISO 639 language code such as "fr". The block from
 * Arabic_Saudi_Arabia onward holds specific cultures written as language-region, some with a
 * script subtag between, as in "az-Latn-AZ". Each member is a const, so its value is compiled into
 * every assembly that reads it, and a changed value reaches that assembly only when it is rebuilt.
 * The class only declares strings; nothing here checks that CultureInfo accepts a value on a given
 * runtime.
 */
namespace CalreVik.Contracts.Constants.Globalization;

/// <summary>
/// Member names join words with underscores and drop punctuation, for example Kiche_Guatemala, so a
/// name is only a label; code that needs the culture must use the value.
/// </summary>
public static class LanguageNamesKeys
{
    //Found in https://github.com/dotnet/WPF-Samples/blob/main/Globalization/CultureInfoComboBox/CS/CultureInfoComboBox/CultureInfoComboBox/Utils/CultureInfoExtensions.cs
    public const string French = "fr";
    /// <summary>
    /// Neutral values here are lowercase apart from "zh-CHS", so an ordinal comparison with "EN"
    /// fails where a case-insensitive one matches "en".
    /// </summary>
    public const string English = "en";
    public const string Catalan = "ca";

    /// <summary>
    /// Chinese_Simplified uses "zh-CHS" rather than a two-letter code. Together with "zh-CHT" for
    /// Chinese_Traditional, these are the only Chinese entries without a region, and there is no
    /// bare "zh" constant.
    /// </summary>
    public const string Chinese_Simplified = "zh-CHS";

    public const string Czech = "cs";
    public const string Danish = "da";
    public const string German = "de";
    public const string Greek = "el";

    public const string Arabic = "ar";

    public const string Spanish = "es";

    public const string Finnish = "fi";
    public const string Bulgarian = "bg";
    public const string Hebrew = "he";
    public const string Hungarian = "hu";
    public const string Icelandic = "is";
    public const string Italian = "it";
    public const string Japanese = "ja";
    public const string Korean = "ko";
    public const string Dutch = "nl";
    /// <summary>
    /// Norwegian is the neutral "no", while the specific Norwegian cultures are "nb-NO" and
    /// "nn-NO". Splitting either at the first hyphen yields "nb" or "nn", and neither matches this
    /// value.
    /// </summary>
    public const string Norwegian = "no";
    public const string Polish = "pl";
    public const string Portuguese = "pt";
    public const string Romanian = "ro";
    public const string Russian = "ru";
    public const string Croatian = "hr";
    public const string Slovak = "sk";
    public const string Albanian = "sq";
    public const string Swedish = "sv";
    public const string Thai = "th";
    public const string Turkish = "tr";
    public const string Urdu = "ur";
    public const string Indonesian = "id";
    public const string Ukrainian = "uk";
    public const string Belarusian = "be";
    public const string Slovenian = "sl";
    public const string Estonian = "et";
    public const string Latvian = "lv";
    public const string Lithuanian = "lt";
    public const string Persian = "fa";
    public const string Vietnamese = "vi";
    public const string Armenian = "hy";
    public const string Azeri = "az";
    public const string Basque = "eu";
    public const string Macedonian = "mk";
    public const string Afrikaans = "af";
    public const string Georgian = "ka";
    public const string Faroese = "fo";
    public const string Hindi = "hi";
    public const string Malay = "ms";
    public const string Kazakh = "kk";
    public const string Kyrgyz = "ky";
    public const string Kiswahili = "sw";
    public const string Uzbek = "uz";
    public const string Tatar = "tt";
    public const string Punjabi = "pa";
    public const string Gujarati = "gu";
    public const string Tamil = "ta";
    public const string Telugu = "te";
    public const string Kannada = "kn";
    public const string Marathi = "mr";
    public const string Sanskrit = "sa";
    public const string Mongolian = "mn";
    public const string Galician = "gl";
    /// <summary>
    /// Konkani and Syriac use three-letter codes ("kok", "syr"). Code that assumes a two-letter
    /// language part, for example by taking the first two characters, would turn "kok-IN" into
    /// "ko", the Korean value.
    /// </summary>
    public const string Konkani = "kok";
    public const string Syriac = "syr";
    public const string Divehi = "dv";
    public const string Invariant_Language_Invariant_Country = "";
    /// <summary>
    /// Specific cultures start here. The language subtag is the text before the first hyphen, so
    /// "fr-BE" gives "fr", the French value above. That rule finds no neutral entry for "zh-CN",
    /// "nb-NO", "bs-Cyrl-BA" or "iu-Cans-CA".
    /// </summary>
    public const string Arabic_Saudi_Arabia = "ar-SA";
    public const string Bulgarian_Bulgaria = "bg-BG";
    public const string Catalan_Catalan = "ca-ES";
    public const string Chinese_Taiwan = "zh-TW";
    public const string Czech_Czech_Republic = "cs-CZ";
    public const string Danish_Denmark = "da-DK";
    public const string German_Germany = "de-DE";
    public const string Greek_Greece = "el-GR";
    public const string English_United_States = "en-US";
    public const string Finnish_Finland = "fi-FI";
    public const string French_France = "fr-FR";
    public const string Hebrew_Israel = "he-IL";
    public const string Hungarian_Hungary = "hu-HU";
    public const string Icelandic_Iceland = "is-IS";
    public const string Italian_Italy = "it-IT";
    public const string Japanese_Japan = "ja-JP";
    public const string Korean_Korea = "ko-KR";
    public const string Dutch_Netherlands = "nl-NL";
    public const string Norwegian_Bokmål_Norway = "nb-NO";
    public const string Polish_Poland = "pl-PL";
    public const string Portuguese_Brazil = "pt-BR";
    public const string Romanian_Romania = "ro-RO";
    public const string Russian_Russia = "ru-RU";
    public const string Croatian_Croatia = "hr-HR";
    public const string Slovak_Slovakia = "sk-SK";
    public const string Albanian_Albania = "sq-AL";
    public const string Swedish_Sweden = "sv-SE";
    public const string Thai_Thailand = "th-TH";
    public const string Turkish_Turkey = "tr-TR";
    public const string Urdu_Islamic_Republic_of_Pakistan = "ur-PK";
    public const string Indonesian_Indonesia = "id-ID";
    public const string Ukrainian_Ukraine = "uk-UA";
    public const string Belarusian_Belarus = "be-BY";
    public const string Slovenian_Slovenia = "sl-SI";
    public const string Estonian_Estonia = "et-EE";
    public const string Latvian_Latvia = "lv-LV";
    public const string Lithuanian_Lithuania = "lt-LT";
    public const string Persian_Iran = "fa-IR";
    public const string Vietnamese_Vietnam = "vi-VN";
    public const string Armenian_Armenia = "hy-AM";
    /// <summary>
    /// A script subtag sits between language and region in title case ("Latn", "Cyrl"). The region
    /// is therefore the text after the last hyphen, not the second segment: "az-Latn-AZ" gives
    /// "AZ".
    /// </summary>
    public const string Azeri_Latin_Azerbaijan = "az-Latn-AZ";
    public const string Basque_Basque = "eu-ES";
    public const string Macedonian_Former_Yugoslav_Republic_of_Macedonia = "mk-MK";
    public const string Afrikaans_South_Africa = "af-ZA";
    public const string Georgian_Georgia = "ka-GE";
    public const string Faroese_Faroe_Islands = "fo-FO";
    public const string Hindi_India = "hi-IN";
    public const string Malay_Malaysia = "ms-MY";
    public const string Kazakh_Kazakhstan = "kk-KZ";
    public const string Kyrgyz_Kyrgyzstan = "ky-KG";
    public const string Kiswahili_Kenya = "sw-KE";
    public const string Uzbek_Latin_Uzbekistan = "uz-Latn-UZ";
    public const string Tatar_Russia = "tt-RU";
    public const string Punjabi_India = "pa-IN";
    public const string Gujarati_India = "gu-IN";
    public const string Tamil_India = "ta-IN";
    public const string Telugu_India = "te-IN";
    public const string Kannada_India = "kn-IN";
    public const string Marathi_India = "mr-IN";
    public const string Sanskrit_India = "sa-IN";
    public const string Mongolian_Cyrillic_Mongolia = "mn-MN";
    public const string Galician_Galician = "gl-ES";
    public const string Konkani_India = "kok-IN";
    public const string Syriac_Syria = "syr-SY";
    public const string Divehi_Maldives = "dv-MV";
    public const string Arabic_Iraq = "ar-IQ";
    public const string Chinese_Peoples_Republic_of_China = "zh-CN";
    public const string German_Switzerland = "de-CH";
    public const string English_United_Kingdom = "en-GB";
    public const string Spanish_Mexico = "es-MX";
    public const string French_Belgium = "fr-BE";
    public const string Italian_Switzerland = "it-CH";
    public const string Dutch_Belgium = "nl-BE";
    public const string Norwegian_Nynorsk_Norway = "nn-NO";
    public const string Portuguese_Portugal = "pt-PT";
    /// <summary>
    /// Both Serbian scripts here use the region "CS" ("sr-Latn-CS", "sr-Cyrl-CS"); the Bosnia and
    /// Herzegovina variants further down use "BA".
    /// </summary>
    public const string Serbian_Latin_Serbia = "sr-Latn-CS";
    public const string Swedish_Finland = "sv-FI";
    public const string Azeri_Cyrillic_Azerbaijan = "az-Cyrl-AZ";
    public const string Malay_Brunei_Darussalam = "ms-BN";
    public const string Uzbek_Cyrillic_Uzbekistan = "uz-Cyrl-UZ";
    public const string Arabic_Egypt = "ar-EG";
    public const string Chinese_Hong_Kong_SAR = "zh-HK";
    public const string German_Austria = "de-AT";
    public const string English_Australia = "en-AU";
    public const string Spanish_Spain = "es-ES";
    public const string French_Canada = "fr-CA";
    public const string Serbian_Cyrillic_Serbia = "sr-Cyrl-CS";
    public const string Arabic_Libya = "ar-LY";
    public const string Chinese_Singapore = "zh-SG";
    public const string German_Luxembourg = "de-LU";
    public const string English_Canada = "en-CA";
    public const string Spanish_Guatemala = "es-GT";
    public const string French_Switzerland = "fr-CH";
    public const string Arabic_Algeria = "ar-DZ";
    public const string Chinese_Macao_SAR = "zh-MO";
    public const string German_Liechtenstein = "de-LI";
    public const string English_New_Zealand = "en-NZ";
    public const string Spanish_Costa_Rica = "es-CR";
    public const string French_Luxembourg = "fr-LU";
    public const string Arabic_Morocco = "ar-MA";
    public const string English_Ireland = "en-IE";
    public const string Spanish_Panama = "es-PA";
    public const string French_Principality_of_Monaco = "fr-MC";
    public const string Arabic_Tunisia = "ar-TN";
    public const string English_South_Africa = "en-ZA";
    public const string Spanish_Dominican_Republic = "es-DO";
    public const string Arabic_Oman = "ar-OM";
    public const string English_Jamaica = "en-JM";
    public const string Spanish_Venezuela = "es-VE";
    public const string Arabic_Yemen = "ar-YE";
    /// <summary>
    /// The region is the three-digit numeric code "029", not two letters, so a parser that expects
    /// exactly two letters after the hyphen must also accept three digits.
    /// </summary>
    public const string English_Caribbean = "en-029";
    public const string Spanish_Colombia = "es-CO";
    public const string Arabic_Syria = "ar-SY";
    public const string English_Belize = "en-BZ";
    public const string Spanish_Peru = "es-PE";
    public const string Arabic_Jordan = "ar-JO";
    public const string English_Trinidad_and_Tobago = "en-TT";
    public const string Spanish_Argentina = "es-AR";
    public const string Arabic_Lebanon = "ar-LB";
    public const string English_Zimbabwe = "en-ZW";
    public const string Spanish_Ecuador = "es-EC";
    public const string Arabic_Kuwait = "ar-KW";
    public const string English_Republic_of_the_Philippines = "en-PH";
    public const string Spanish_Chile = "es-CL";
    public const string Arabic_UAE = "ar-AE";
    public const string Spanish_Uruguay = "es-UY";
    public const string Arabic_Bahrain = "ar-BH";
    public const string Spanish_Paraguay = "es-PY";
    public const string Arabic_Qatar = "ar-QA";
    public const string Spanish_Bolivia = "es-BO";
    public const string Spanish_El_Salvador = "es-SV";
    public const string Spanish_Honduras = "es-HN";
    public const string Spanish_Nicaragua = "es-NI";
    public const string Spanish_Puerto_Rico = "es-PR";
    /// <summary>
    /// Like Chinese_Simplified, this value has no region subtag, even though it is listed among the
    /// specific cultures; its position in the class does not change its value.
    /// </summary>
    public const string Chinese_Traditional = "zh-CHT";
    /// <summary>
    /// The bare "sr" is what the first-hyphen split gives for all four "sr-..." values in this
    /// class.
    /// </summary>
    public const string Serbian = "sr";
    /// <summary>
    /// Several Sami variants share a country but differ in language code; "sma-NO", "smj-NO" and
    /// "se-NO" are all Norway. The language part, not the member name, tells them apart.
    /// </summary>
    public const string Sami_Southern_Norway = "sma-NO";
    public const string Bengali_Bangladesh = "bn-BD";
    public const string Bosnian_Cyrillic_Bosnia_and_Herzegovina = "bs-Cyrl-BA";
    public const string Tajik_Cyrillic_Tajikistan = "tg-Cyrl-TJ";
    public const string English_Singapore = "en-SG";
    public const string English_Malaysia = "en-MY";
    /// <summary>
    /// This value carries both a script ("Mong") and a region ("CN"), while
    /// Mongolian_Cyrillic_Mongolia is just "mn-MN". Both split to "mn", which matches the neutral
    /// Mongolian value.
    /// </summary>
    public const string Mongolian_Traditional_Mongolian_Peoples_Republic_of_China = "mn-Mong-CN";
    public const string Dari_Afghanistan = "prs-AF";
    public const string Wolof_Senegal = "wo-SN";
    public const string Kinyarwanda_Rwanda = "rw-RW";
    public const string Kiche_Guatemala = "qut-GT";
    public const string Yakut_Russia = "sah-RU";
    public const string Alsatian_France = "gsw-FR";
    public const string Corsican_France = "co-FR";
    public const string Romansh_Switzerland = "rm-CH";
    public const string Maori_New_Zealand = "mi-NZ";
    public const string Uighur_Peoples_Republic_of_China = "ug-CN";
    public const string Breton_France = "br-FR";
    public const string Mohawk_Canada = "moh-CA";
    public const string Mapudungun_Chile = "arn-CL";
    public const string Irish_Ireland = "ga-IE";
    public const string Yi_Peoples_Republic_of_China = "ii-CN";
    public const string Sami_Southern_Sweden = "sma-SE";
    public const string Serbian_Latin_Bosnia_and_Herzegovina = "sr-Latn-BA";
    public const string Quechua_Peru = "quz-PE";
    public const string Igbo_Nigeria = "ig-NG";
    public const string Greenlandic_Greenland = "kl-GL";
    public const string Luxembourgish_Luxembourg = "lb-LU";
    public const string Bashkir_Russia = "ba-RU";
    public const string Sesotho_sa_Leboa_South_Africa = "nso-ZA";
    public const string Quechua_Bolivia = "quz-BO";
    public const string Yoruba_Nigeria = "yo-NG";
    public const string Sami_Skolt_Finland = "sms-FI";
    public const string Hausa_Latin_Nigeria = "ha-Latn-NG";
    public const string Croatian_Latin_Bosnia_and_Herzegovina = "hr-BA";
    public const string Filipino_Philippines = "fil-PH";
    public const string Pashto_Afghanistan = "ps-AF";
    public const string Frisian_Netherlands = "fy-NL";
    public const string Nepali_Nepal = "ne-NP";
    public const string Amharic_Ethiopia = "am-ET";
    /// <summary>
    /// Inuktitut appears with two scripts, "iu-Cans-CA" here and "iu-Latn-CA" near the end; the
    /// member names differ only in the word Latin.
    /// </summary>
    public const string Inuktitut_Canada = "iu-Cans-CA";
    public const string Quechua_Ecuador = "quz-EC";
    public const string Sinhala_Sri_Lanka = "si-LK";
    public const string Sami_Lule_Sweden = "smj-SE";
    public const string Lao_Lao_PDR = "lo-LA";
    public const string Khmer_Cambodia = "km-KH";
    public const string Welsh_United_Kingdom = "cy-GB";
    public const string Tibetan_Peoples_Republic_of_China = "bo-CN";
    public const string Sami_Northern_Sweden = "se-SE";
    public const string Sami_Lule_Norway = "smj-NO";
    public const string Assamese_India = "as-IN";
    public const string Malayalam_India = "ml-IN";
    public const string Sami_Northern_Finland = "se-FI";
    public const string Oriya_India = "or-IN";
    public const string Serbian_Cyrillic_Bosnia_and_Herzegovina = "sr-Cyrl-BA";
    public const string Bengali_India = "bn-IN";
    public const string English_India = "en-IN";
    public const string Lower_Sorbian_Germany = "dsb-DE";
    public const string Turkmen_Turkmenistan = "tk-TM";
    public const string Sami_Inari_Finland = "smn-FI";
    public const string Occitan_France = "oc-FR";
    public const string Spanish_United_States = "es-US";
    public const string Sami_Northern_Norway = "se-NO";
    public const string Maltese_Malta = "mt-MT";
    public const string Bosnian_Latin_Bosnia_and_Herzegovina = "bs-Latn-BA";
    public const string isiZulu_South_Africa = "zu-ZA";
    public const string isiXhosa_South_Africa = "xh-ZA";
    public const string Setswana_South_Africa = "tn-ZA";
    /// <summary>
    /// This value combines a three-letter language, a script and a region: "tzm-Latn-DZ" splits
    /// into "tzm", "Latn" and "DZ".
    /// </summary>
    public const string Tamazight_Latin_Algeria = "tzm-Latn-DZ";
    public const string Inuktitut_Latin_Canada = "iu-Latn-CA";
    public const string Upper_Sorbian_Germany = "hsb-DE";
}
