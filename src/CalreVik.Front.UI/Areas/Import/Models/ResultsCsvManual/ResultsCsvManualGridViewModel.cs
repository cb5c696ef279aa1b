using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Framework.Consts;
using System;

namespace CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual
{
    /// <summary>
    /// Classe modèle pour la liste des résultats du schedule ManualCSVImport
    /// </summary>
    public class ResultsCsvManualGridViewModel
    {
        /// <summary>
        /// Service de traduction
        /// </summary>
        private readonly IUITranslationProvider _translationProvider;

        /// <summary>
        /// Service des types de données
        /// </summary>
        private readonly IDataTypeService _dataTypeService;

        /// <summary>
        /// Constructeur principale
        /// </summary>
        public ResultsCsvManualGridViewModel(IUITranslationProvider translationProvider, IDataTypeService dataTypeService)
        {
            // Load depends on both services. An instance built with the parameterless constructor
            // throws there.
            _translationProvider = translationProvider;
            _dataTypeService = dataTypeService;
        }

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ResultsCsvManualGridViewModel()
        { }

        /// <summary>
        /// Identifiant du schedule
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Type techonlogie
        /// </summary>
        public string Technology { get; set; }

        /// <summary>
        /// Alias du schedule
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Personne qui a lancer l'exécution du schedule
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Date et heure de début de l'exécution
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Durée de l'execution
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Nombre de metadonnés ajoutées
        /// </summary>
        public int MetadataInAdd { get; set; }

        /// <summary>
        /// nombre de metadonnés modifiées
        /// </summary>
        public int MetadataInUpdate { get; set; }

        /// <summary>
        /// Nombre de metadonnés en avertissement
        /// </summary>
        public int MetadataInWarning { get; set; }

        /// <summary>
        /// Nombre de metadonnés en erreur
        /// </summary>
        public int MetadataInError { get; set; }

        /// <summary>
        /// Total des metadonnés du CSV
        /// </summary>
        public int MetadataInTotal { get; set; }

        /// <summary>
        /// Nombre d'association ajoutées
        /// </summary>
        public int AssociationInAdd { get; set; }

        /// <summary>
        /// Nombre d'association modifiées
        /// </summary>
        public int AssociationInUpdate { get; set; }

        /// <summary>
        /// Nombre d'association en warning
        /// </summary>
        public int AssociationInWarning { get; set; }

        /// <summary>
        /// Nombre d'association en erreur
        /// </summary>
        public int AssociationInError { get; set; }

        /// <summary>
        /// Nombre total d'association du CSV
        /// </summary>
        public int AssociationInTotal { get; set; }

        /// <summary>
        /// Nombre d'erreur générale lors de l'execution
        /// </summary>
        public int GeneralInError { get; set; }

        /// <summary>
        /// Nombre d'avertissement générale lors de l'exécution
        /// </summary>
        public int GeneralInWarning { get; set; }


        /// <summary>
        /// La méthode charge le model de la grille des résultats des exécution du schedule manual csv import
        /// </summary>
        /// <param name="scheduleExecutionHistory">Résultat de l'exécution du schedule</param>
        internal void Load(ScheduleExecutionHistory scheduleExecutionHistory, ScheduleTechnology scheduleTechnology, string alias, CalreVik.BLL.Core.Entities.Users.User userLaunch)
        {

            // Id.Value throws when the history has no Id.
            Id = scheduleExecutionHistory.Id.Value;
            // Counters missing from the history are shown as 0 rather than left empty.
            MetadataInAdd = scheduleExecutionHistory.MetadataInAdd ?? 0;
            MetadataInUpdate = scheduleExecutionHistory.MetadataInUpdate ?? 0;
            MetadataInWarning = scheduleExecutionHistory.MetadataInWarning ?? 0;
            MetadataInError = scheduleExecutionHistory.MetadataInError ?? 0;
            MetadataInTotal = scheduleExecutionHistory.MetadataInTotal ?? 0;

            AssociationInAdd = scheduleExecutionHistory.AssociationInAdd ?? 0;
            AssociationInUpdate = scheduleExecutionHistory.AssociationInUpdate ?? 0;
            AssociationInWarning = scheduleExecutionHistory.AssociationInWarning ?? 0;
            AssociationInError = scheduleExecutionHistory.AssociationInError ?? 0;
            AssociationInTotal = scheduleExecutionHistory.AssociationInTotal ?? 0;

            GeneralInError = scheduleExecutionHistory.GeneralError ?? 0;
            GeneralInWarning = scheduleExecutionHistory.GeneralWarning ?? 0;

            Alias = alias;
            // userLaunch must not be null. A null first or last name becomes empty, leaving a
            // single space when both are missing.
            UserName = userLaunch.FirstName + " " + userLaunch.LastName;

            var dataType = _dataTypeService.GetByName("DateTime");

            var dataTypeConversionManager = new DataTypeConversionManager();

            // Both times are required. Otherwise StartTime stays DateTime.MinValue and Duration
            // stays null.
            if (scheduleExecutionHistory.StartTime is not null && scheduleExecutionHistory.EndTime is not null)
            {
                // The start time is written in the UTC storage format, converted by the DateTime
                // data type for display, then parsed back with the current culture.
                this.StartTime = DateTime.Parse(dataTypeConversionManager.GetStringValue(dataType, scheduleExecutionHistory.StartTime?.ToString(StorageFormattingConsts.StringStorageDateTimeUtc)));
                var executionTime = scheduleExecutionHistory.EndTime - scheduleExecutionHistory.StartTime;
                // Despite its name, this holds minutes. Converting to minutes and back gives the
                // same span.
                var milliseconds = executionTime.Value.TotalMinutes;
                var ts = TimeSpan.FromMinutes(milliseconds);
                // "hh" shows only the hours part (0 to 23), so days are dropped. For example, 1
                // day 2 h 5 min prints as 02:05:00.
                this.Duration = ts.ToString(@"hh\:mm\:ss");
            }

            // permet d'identifier la technologie d'origine de la planification
            switch (scheduleTechnology.InternalName)
            {
                case "Csv_Metadata":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "metadata");

                    break;
                case "Csv_Association":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "Associations");
                    break;
                case "Csv_DataQuality":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "DataQuality");
                    break;
                case "Csv_MetadataTranslations":
                    Technology = _translationProvider.GetLabel("Generic.Labels", "translations");
                    break;

            }


        }
    }

}
