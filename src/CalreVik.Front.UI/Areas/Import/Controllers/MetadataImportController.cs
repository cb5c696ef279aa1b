/*
 * Supports metadata import controllers in two ways: it checks an import request against the
 * metadata structure available to the active roles, and it builds a CSV template file for the
 * chosen metadata type. Each subclass supplies a schedule technology key, and that key selects
 * which template exporter is resolved from the container. To build a template, the exporter is
 * resolved and given the type, its ancestry, the parent-creation option and the roles. The file is
 * then generated and its messages are logged. The missing-field check relies on the inherited
 * StructureControl to fill the list it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Associations.Structure;
using CalreVik.BLL.Services.Meta.Export;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleSettings;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.Contracts;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Framework.DAL;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;

using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.FileExport.Result;
using Microsoft.AspNetCore.Http;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;

namespace CalreVik.Front.UI.Areas.Import.Controllers
{
    /// <summary>
    /// Abstract base whose subclasses differ only in the key that selects their template exporter.
    /// </summary>
    public abstract class MetadataImportController : ImportController
    {
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Every service is passed to the base class unchanged; no extra state is kept here.
        /// </summary>
        protected MetadataImportController(ILanguageService languageService,
            IMetadataTypeService metadataTypeService,
            IWebsiteHostingHelper websiteHostingHelper,
            IFileManager fileManager,
            IMetadataStructureWithRightsService metadataStructureWithRightsService,
            IAssociationDefinitionService associationDefinitionService,
            IAssociationDefinitionStructureService associationDefinitionStructureService,
            IAssociationDefinitionSearchService associationDefinitionSearchService,
            IImportCsvModelService importCsvModelService,
            ISchedulesManagementService schedulesManagementService, 
            IScheduleTechnologyService scheduleTechnologyService,
            IScheduleFrequencyService scheduleFrequencyService,
            ISettingDefinitionService settingDefinitionService, 
            ISettingCategoryService settingCategoryService, 
            IScheduleSettingsManagementService scheduleSettingsManagementService, 
            IAssociationLinkTypeService associationLinkTypeService,
            IMetadataTypePictureService metadataTypePictureService,
            IApplicationSettingService applicationSettingService) : base(languageService,
            metadataTypeService, websiteHostingHelper, fileManager, metadataStructureWithRightsService,
            associationDefinitionService, associationDefinitionStructureService, associationDefinitionSearchService,
            importCsvModelService, schedulesManagementService, scheduleTechnologyService, scheduleFrequencyService, settingDefinitionService,
            settingCategoryService, scheduleSettingsManagementService, associationLinkTypeService, metadataTypePictureService, applicationSettingService)
        {
        }

        /// <summary>
        /// Used as the Autofac key when resolving IMetadataCsvTemplateExportService, so each
        /// subclass's key must match a keyed registration or the resolve throws.
        /// </summary>
        protected abstract string GetScheduleTechnologyKey();


        /// <summary>
        /// Reads MetadataTypeId.Value, so a request without a type id throws
        /// InvalidOperationException instead of returning a result.
        /// </summary>
        protected IEnumerable<FieldMissingModel> FieldMandatoryMissingMetadata(IImportFilesViewModel inputModel)
        {
            var missingFields = new List<FieldMissingModel>();

            var type = MetadataTypeService.GetById(inputModel.MetadataTypeId!.Value);

            // The structure is requested for the roles active in the current domain, so the check
            // runs against the structure as seen with those roles.
            var structure = MetadataStructureWithRightsService.GetMetadataStructureForRights(
                new MetadataStructureParameters(type),
                NavigationContextManager.ActiveRoleIdsForCurrentDomain);

            // StructureControl adds entries to missingFields in place. The list is returned as it
            // stands, so an empty list means nothing was reported.
            StructureControl(inputModel, structure, missingFields);
          
            return missingFields;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the model does not implement
        /// IImportFilesViewModel.
        /// </summary>
        protected IGenerateFileResult GenerateTemplateFile(ImportFileViewModel inputModel)
        {
            var importFilesViewModel = (IImportFilesViewModel)inputModel;

            // A new exporter is resolved on every call, so the property values set below are not
            // shared between requests.
            var exporter = DependencyLocator.Container.ResolveKeyed<IMetadataCsvTemplateExportService>(GetScheduleTechnologyKey());
            exporter.MetadataType = MetadataTypeService.GetById(importFilesViewModel.MetadataTypeId.GetValueOrThrow());

            exporter.Parents = GetAncestry(importFilesViewModel);
            exporter.CreateParentOption = inputModel.CreateParentMetadataOption;
            exporter.Roles = NavigationContextManager.ActiveRoleIdsForCurrentDomain;

            var result = exporter.GenerateFile();
            // Messages are logged here, and the result is returned whatever its outcome; the
            // caller decides how to respond.
            result.WriteMessagesToLog();

            return result;
        }

        /// <summary>
        /// Turns a dash-separated id list into types in the same order. For example, "3-7-12" gives
        /// the types with ids 3, 7 and 12. A null or empty selection gives a one-element list with
        /// just the selected type.
        /// </summary>
        private List<MetadataType> GetAncestry(IImportFilesViewModel inputModel)
        {
            if (string.IsNullOrEmpty(inputModel.MetadataTypeAncestrySelected))
            {
                return new List<MetadataType> { MetadataTypeService.GetById(inputModel.MetadataTypeId.GetValueOrThrow()) };
            }
            
            // A segment that is not a number, including an empty one as in "3--7", makes
            // Convert.ToInt64 throw FormatException.
            return inputModel.MetadataTypeAncestrySelected
                .Split('-')
                .Select(id => MetadataTypeService.GetById(Convert.ToInt64(id)))
                .ToList();
        }
    }
}
