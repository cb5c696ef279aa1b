namespace CalreVik.DAL.Enumerations
{
    /// <summary>
    /// Item keys of the generic mail labels (group "Generic.ImportMail" and the favorites mail).
    /// The seeding stores nameof(member), so a member name is the key.
    /// </summary>
    public enum GenericTranslationsKeys
    {
        CheckSettingsLabel,
        ContactAdminLabel,
        CsvFileFormatTip,
        DurationLabel,
        ErrorLabel,
        FavoriteNewsLabel,
        GreetingLabel,
        ImportCsvErrorLabel,
        ImportEndDateLabel,
        ImportStartDateLabel,
        InsertLabel,
        ResultImportLabel,
        TreatedLineLabel,
        UpdateLabel,
        WarningLabel,
    }

    /// <summary>
    /// Item keys of the flow-table scheduler screen.
    /// The seeding stores nameof(member), so a member name is the key.
    /// </summary>
    public enum SchedulerFlowTableTranslationsKeys
    {
        Database,
        DatabaseDropDown,
        Prefix,
        Query,
        Schema,
        Select,
        Source,
        StorageSource,
        StorageSourceDropDown,
        Table,
        Target,
        Technology,
    }

    /// <summary>
    /// Item keys of the translation import screen ("Translations.Import").
    /// The seeding stores nameof(member), so a member name is the key.
    /// </summary>
    public enum TranslationsImportKeys
    {
        FieldFile,
        FieldLanguage,
        FieldSimulate,
        ImportStatistics,
        MessagesEmitted,
        RunningSimulation,
        SameValueAsExisting,
        UpdateDone,
        UsableLineCount,
    }

    /// <summary>
    /// Item keys of the translation import errors ("Translations.Import.Errors").
    /// The seeding stores nameof(member), so a member name is the key.
    /// </summary>
    public enum TranslationExceptionMessagesKeys
    {
        CriticalGeneralError,
        FileMandatory,
        InvalidEncoding,
        InvalidFileExtension,
        InvalidHeader,
        LanguageMandatory,
        UnableToReadAsCSV,
    }
}
