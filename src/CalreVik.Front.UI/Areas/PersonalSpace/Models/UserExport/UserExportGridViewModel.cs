/*
 * Builds one row of the user export grid from an ExportFile entity. Load copies the id, format and
 * state, and converts the creation time to the user's time zone. It then resolves readable entity
 * and context labels, the origin of the export and, for two contexts, the domain list. Last, it
 * builds a download link for the export file and, when a log file matches, one for the log.
 * Computed properties format these values for display and decide whether each link applies. Load
 * throws when a key cannot be resolved, and the controller then drops the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Framework.Export;
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using Microsoft.AspNetCore.Mvc;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Services.Export;
using CalreVik.Front.BLL.Export;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Extensions;
using System.Net;
using CalreVik.BLL.Core.Utilities.DataTypes;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserExport
{
    public class UserExportGridViewModel
    {
        public UserExportGridViewModel()
        {
        }

        public string MenuKey { get; set; }
        public long ExportFileId { get; set; }
        public string EntityExported { get; set; }
        public string Context { get; set; }
        public string OriginContext { get; set; }
        public List<string> Domains { get; set; }
        /// <summary>
        /// Empty string when no domains were loaded, which covers every context other than the two
        /// handled in LoadDomainsExport; otherwise the labels are joined with a comma and a space,
        /// e.g. A, B.
        /// </summary>
        public string FormattedDomains
        {
            get
            {
                if (Domains == null)
                {
                    return "";
                }

                return string.Join(", ", Domains);
            }
        }
        
        public ExportTypeEnum Format { get; set; }
        public DateTime CreationTime { get; set; }
        /// <summary>
        /// The g format gives the short date plus short time of the current culture.
        /// </summary>
        public string FormattedCreationime
        {
            get
            {
                return CreationTime.ToString("g");
            }
        }
        public string State { get; set; }
        /// <summary>
        /// Only the Exported and Used states allow download; the test compares enum names because
        /// State holds a string.
        /// </summary>
        public bool CanDownload
        {
            get
            {
                return State == ExportStateEnum.Exported.ToString() || State == ExportStateEnum.Used.ToString();
            }
        }

        public string ExportFileDownloadUrl { get; set; }
        public string LogFileDownloadUrl { get; set; }
        /// <summary>
        /// True only when Load found a log file whose name matches the export's.
        /// </summary>
        public bool HasLogFile
        {
            get
            {
                return !string.IsNullOrEmpty(LogFileDownloadUrl);
            }
        }

        /// <summary>
        /// ExportFile.Id and CreationUserId must have values; Id.Value throws otherwise, and
        /// GetValueOrThrow throws with its message. An exception from LoadContextExport stops Load,
        /// so no domains or links are set for that row.
        /// </summary>
        public void Load(ExportFile exportFile, IUITranslationProvider uITranslationProvider, IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService, ITagService tagService, IDomainService domainService,
            IExportFilePathService exportFilePathService, IUrlHelper urlHelper, ExportServiceBase exportServiceBase, List<string> exportLogs)
        {
            MenuKey = "PersonalSpace_Export";
            ExportFileId = exportFile.Id.Value;
            Format = exportFile.ExportType;
            
            // .Value assumes the conversion yields a value for the stored creation time.
            CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(exportFile.CreationTime).Value;
            State = exportFile.ExportState.ToString();
            LoadContextExport(exportFile, metadataTypeService, metadataInstanceService, tagService, exportServiceBase);
            LoadDomainsExport(exportFile, domainService, uITranslationProvider);
            // The path service resolves the full path from the stored file name together with the
            // id of the user who created the export.
            string exportFileFullPath = exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));
            // Points at the DownloadExportFile action of the Export controller in the Common area,
            // passing the resolved path as relativeFullPath.
            ExportFileDownloadUrl = urlHelper.Action("DownloadExportFile", "Export", new { area = "Common", relativeFullPath = exportFileFullPath });
            // Matches by file name without extension, so an export named report.xlsx pairs with a
            // log such as report.txt; the first match wins, and no match leaves LogFileDownloadUrl
            // null.
            var logFileFullPath = exportLogs.FirstOrDefault(l => System.IO.Path.GetFileNameWithoutExtension(l) == System.IO.Path.GetFileNameWithoutExtension(exportFile.Filename));
            if (!string.IsNullOrEmpty(logFileFullPath))
            {
                LogFileDownloadUrl = urlHelper.Action("DownloadFile", "LogViewer", new { area = "Administration", relativeFullPath = logFileFullPath });
            }
        }

        /// <summary>
        /// Fills Domains only for the AdvancedModuleGrid and DashboardStatisticsGrid contexts; null
        /// or empty DomainIds, or any other context, leave Domains null.
        /// </summary>
        private void LoadDomainsExport(ExportFile exportFile, IDomainService domainService,
            IUITranslationProvider uiTranslationProvider)
        {
            if (exportFile.DomainIds == null) return;
            if (!exportFile.DomainIds.Any()) return;

            if (exportFile.ExportContextKey == "AdvancedModuleGrid" || exportFile.ExportContextKey == "DashboardStatisticsGrid")
            {
                // Distinct keeps each domain once, and each is read from the database by id;
                // deleted domains still appear, with a translated suffix in parentheses.
                var domains = exportFile.DomainIds.Distinct().Select(id => domainService.GetByIdFromDatabase(id));
                var labels = domains.Select(d =>
                {
                    var label = d.GetLabel();
                    if(d.IsDeleted)
                    {
                        label = $"{label} ({uiTranslationProvider.GetLabel("UIPersonalSpaceUserExport", "deletedInfoForDomain")})";
                    }
                    return label;
                }).ToList();
                this.Domains = labels;
            }
        }

        /// <summary>
        /// Sets EntityExported and Context from the string keys stored on the export and throws if
        /// either is not a name in its enum; it then fills OriginContext according to the parsed
        /// context.
        /// </summary>
        private void LoadContextExport(ExportFile exportFile, IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService, ITagService tagService, ExportServiceBase exportServiceBase)
        {
            // The stored key must parse as an ExportEntityEnum value; its description becomes the
            // label shown in the grid.
            if (Enum.TryParse(exportFile.ExportEntityKey, out ExportEntityEnum entityEnum))
            {
                EntityExported = entityEnum.GetDescription();
            }
            else
            {
                throw new Exception($"Unable to define entity exported {exportFile.ExportEntityKey}");
            }

            if (Enum.TryParse(exportFile.ExportContextKey, out ExportContextEnum contextEnum))
            {
                Context = contextEnum.GetDescription();
            }
            else
            {
                throw new Exception($"Unable to define context exported {exportFile.ExportContextKey}");
            }

            // Search grids use the stored search text. The advanced module grid asks the export
            // service. Instance, type and tag grids look up the origin entity by OriginEntityId. A
            // missing entity or an unlisted context leaves OriginContext null.
            switch (contextEnum)
            {
                case ExportContextEnum.MetadataTypeInstancesGrid:
                case ExportContextEnum.GlobalSearchGrid:
                case ExportContextEnum.DashboardSearchGrid:
                    // HTML decoding turns entities such as &amp; back into plain characters before
                    // display.
                    OriginContext = WebUtility.HtmlDecode(exportFile.SearchContent);
                    break;

                case ExportContextEnum.AdvancedModuleGrid:
                    OriginContext = exportServiceBase.GetOriginComplementForExportFile(exportFile);
                    break;
                case ExportContextEnum.MetadataInstanceAssignationsGrid:
                case ExportContextEnum.MetadataInstanceRelationsGrid:
                case ExportContextEnum.MetadataInstanceRolesGrid:
                case ExportContextEnum.MetadataDropdownListGrid:
                case ExportContextEnum.MetadataFavoriteGrid:
                    {
                        // OriginEntityId.Value throws when the export has no origin id; the
                        // exception reaches the controller's per-row catch and the row is dropped.
                        var metadataInstance = metadataInstanceService.GetById(exportFile.OriginEntityId.Value);
                        if (metadataInstance != null)
                        {
                            OriginContext = metadataInstance.GetMainLabel();
                        }
                        else
                        {
                            break;
                        }
                    }
                    
                    break;

                case ExportContextEnum.AllModulesListGrid:
                case ExportContextEnum.MetadataTypeRelationsGrid:
                    {
                        var metadataType = metadataTypeService.GetById(exportFile.OriginEntityId.Value);
                        if (metadataType != null)
                        {
                            OriginContext = metadataType.GetLabel();
                        }
                    }
                    break;
                case ExportContextEnum.TagRelationsGrid:
                    {
                        var tag = tagService.GetById(exportFile.OriginEntityId.Value);
                        if (tag != null)
                        {
                            OriginContext = tag.GetLabel();
                        }
                    }
                    break;
            }
        }
    }
}
