using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Export;
using CalreVik.Framework.Export;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport
{
    using CalreVik.BLL.Core.Entities.Export;
    using CalreVik.BLL.Core.Services.Abstractions.Tags;
    using CalreVik.BLL.Core.Utilities.DataTypes;
    using CalreVik.Framework.Extensions;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Model representing a grid item for user export in the personal space.
    /// </summary>
    public class UserExportGridViewModel
    {
        /// <summary>
        /// Gets or sets the key of the menu.
        /// </summary>
        public string MenuKey { get; set; }

        /// <summary>
        /// Gets or sets the ID of the export file.
        /// </summary>
        public long ExportFileId { get; set; }

        /// <summary>
        /// Gets or sets the type of the exported entity.
        /// </summary>
        public string EntityExported { get; set; }

        /// <summary>
        /// Gets or sets the context of the export.
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// Gets or sets the context of the origin.
        /// </summary>
        public string OriginContext { get; set; }

        /// <summary>
        /// Gets or sets the domains associated with the export.
        /// </summary>
        public List<string> Domains { get; set; }

        /// <summary>
        /// Gets the formatted domains associated with the export.
        /// </summary>
        public string FormattedDomains
        {
            get
            {
                // A null list yields an empty string rather than null, so the grid column always
                // has text; an empty list also gives an empty string.
                if (Domains == null)
                    return "";
                // Two domains "A" and "B" render as "A, B".
                return string.Join(", ", Domains);
            }
        }

        /// <summary>
        /// Gets or sets the format of the export file.
        /// </summary>
        public ExportTypeEnum Format { get; set; }

        /// <summary>
        /// Gets or sets the creation time of the export file.
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Gets the formatted creation time of the export file.
        /// </summary>
        public string FormattedCreationime
        {
            get
            {
                // The "g" pattern is the short date and short time of the current culture, so the
                // text follows the request culture.
                return CreationTime.ToString("g");
            }
        }

        /// <summary>
        /// Gets or sets the state of the export file.
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets a value indicating whether the export file can be downloaded.
        /// </summary>
        public bool CanDownload
        {
            get
            {
                // Compares state names as strings because State holds the enum name set in Load; a file is
                // made in the states the export services end a made file in (as the API's download allows).
                return State == ExportStateEnum.Success.ToString() || State == ExportStateEnum.Warning.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the URL for downloading the export file.
        /// </summary>
        public string ExportFileDownloadUrl { get; set; }

        /// <summary>
        /// Gets or sets the URL for downloading the log file.
        /// </summary>
        public string LogFileDownloadUrl { get; set; }

        /// <summary>
        /// Gets a value indicating whether the export file has a log file.
        /// </summary>
        public bool HasLogFile
        {
            get
            {
                // Set only when a matching log was found in Load, so this is false for exports
                // without a log.
                return !string.IsNullOrEmpty(LogFileDownloadUrl);
            }
        }

        /// <summary>
        /// Loads the export file data into the view model.
        /// </summary>
        /// <param name="exportFile">The export file entity.</param>
        /// <param name="uITranslationProvider">The UI translation provider.</param>
        /// <param name="metadataTypeService">The metadata type service.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="tagService">The tag service.</param>
        /// <param name="domainService">The domain service.</param>
        /// <param name="exportFilePathService">The export file path service.</param>
        /// <param name="urlHelper">The URL helper.</param>
        /// <param name="exportLogs">The list of export logs.</param>
        public void Load(ExportFile exportFile, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService,  IMetadataInstanceService metadataInstanceService, ITagService tagService, IDomainService domainService, IExportFilePathService exportFilePathService, IUrlHelper urlHelper, List<string> exportLogs)
        {
            // Must match the key the controller gives the page view model so the same menu entry
            // is highlighted.
            MenuKey = "PersonalSpace_Export";
            this.ExportFileId = exportFile.Id.Value;
            this.Format = exportFile.ExportType;
            // Stored in the user's time zone, so FormattedCreationime needs no further conversion.
            this.CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(exportFile.CreationTime).Value;
            this.State = exportFile.ExportState.ToString();

            // Throws when the entity or context key is not a known enum name; the caller catches
            // this per row, so that export is left out of the grid.
            LoadContextExport(exportFile, uITranslationProvider, metadataTypeService, metadataInstanceService, tagService);
            LoadDomainsExport(exportFile, domainService, uITranslationProvider);

            // The download path is resolved per creating user; an export with no creation user
            // throws here and is dropped from the grid.
            var fileName = exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));
            this.ExportFileDownloadUrl = urlHelper.Action("DownloadExportFile", "Export", new { area = "Common", filePath = fileName });

            // Logs are matched on the file name without extension only, so "report.xlsx" pairs
            // with "report.log"; the first match wins if several share that name.
            var logFullname = exportLogs.FirstOrDefault(l => Path.GetFileNameWithoutExtension(l) == Path.GetFileNameWithoutExtension(exportFile.Filename));
            if (!string.IsNullOrEmpty(logFullname))
            {
                this.LogFileDownloadUrl = urlHelper.Action("DownloadFile", "LogViewer", new { area = "Administration", fileName = logFullname });
            }
        }

        /// <summary>
        /// Loads the domains associated with the export file into the view model.
        /// </summary>
        /// <param name="exportFile">The export file entity.</param>
        /// <param name="domainService">The domain service.</param>
        /// <param name="uiTranslationProvider">The UI translation provider.</param>
        private void LoadDomainsExport(ExportFile exportFile, IDomainService domainService, IUITranslationProvider uiTranslationProvider)
        {
            // Null or empty domain lists leave Domains null, which FormattedDomains shows as an
            // empty string.
            if (exportFile.DomainIds != null && exportFile.DomainIds.Any())
            {
                // Domains are listed only for these two context keys; other exports show no
                // domains even when DomainIds is filled.
                if (exportFile.ExportContextKey == "AdvancedModuleGrid" || exportFile.ExportContextKey == "DashboardStatisticsGrid")
                {
                    // Duplicate ids are removed first so each domain appears once; deleted domains
                    // are still fetched so they can be labelled.
                    var domains = exportFile.DomainIds.Distinct().Select(id => domainService.GetByIdFromDatabase(id, false, false));
                    this.Domains = domains.Select(d =>
                    {
                        var lbl = d.GetLabel();
                        if (d.IsDeleted)
                        {
                            // Deleted domains keep their label with a translated suffix, e.g.
                            // "Sales (deleted)" if the translation reads "deleted".
                            lbl += " (" + uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", "deletedInfoForDomain") + ")";
                        }

                        return lbl;
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// Loads the export context into the view model.
        /// </summary>
        /// <param name="exportFile">The export file entity.</param>
        /// <param name="uITranslationProvider">The UI translation provider.</param>
        /// <param name="metadataTypeService">The metadata type service.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="tagService">The tag service.</param>
        private void LoadContextExport(ExportFile exportFile, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService, ITagService tagService)
        {
            if (Enum.TryParse(exportFile.ExportEntityKey, out ExportEntityEnum exportEntityEnum))
            {
                // The translation key is built from the lower-cased entity key, so a new
                // ExportEntityEnum member needs a matching "...EntitiesExportedLabel" entry.
                this.EntityExported = uITranslationProvider.GetLabel("UIPersonalSpaceUserExport", exportFile.ExportEntityKey.ToLower() + "EntitiesExportedLabel");
            }
            else
            {
                throw new Exception("Unable to define entity exported");
            }
            if (Enum.TryParse(exportFile.ExportContextKey, out ExportContextEnum exportContextEnum))
            {
                // Likewise a new context needs a "...ContextLabel" translation entry.
                this.Context = uITranslationProvider.GetLabel("UIPersonalSpaceUserExport", exportFile.ExportContextKey.ToLower() + "ContextLabel");
            }
            else
            {
                throw new Exception("Unable to define context exported");
            }
            // Contexts not listed here leave OriginContext null.
            switch (exportContextEnum)
            {
                case ExportContextEnum.SimpleSearch:
                case ExportContextEnum.AdvancedSearch:
                    this.OriginContext = exportFile.SearchContent;
                    break;
                case ExportContextEnum.AdvancedModuleSheet:
                case ExportContextEnum.PortalSheet:
                case ExportContextEnum.ImpactAnalysis:
                case ExportContextEnum.AnalysisReport:
                    // These contexts require OriginEntityId; a null value throws and drops the
                    // row. A missing instance just leaves OriginContext empty.
                    var instance = metadataInstanceService.GetById(exportFile.OriginEntityId.Value);
                    if (instance != null)
                    {
                        this.OriginContext = instance.GetMainLabel();
                    }
                    break;
                case ExportContextEnum.AdvancedModuleGrid:
                case ExportContextEnum.DashboardStatisticsGrid:
                    var type = metadataTypeService.GetById(exportFile.OriginEntityId.Value);
                    if (type != null)
                    {
                        this.OriginContext = type.GetLabel();
                    }
                    break;
                case ExportContextEnum.TagGrid:
                    var tag = tagService.GetById(exportFile.OriginEntityId.Value);
                    if (tag != null)
                    {
                        this.OriginContext = tag.GetLabel();
                    }
                    break;
            }
        }

    }
}
