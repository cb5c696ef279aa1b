/*
 * Exposes an export API: a caller starts an export of one metadata instance and then follows it by
 * id. Post validates the request body, the token and the entity/format pair, then checks the
 * metadata instance and the user's access to it. It builds an ExportParameter from the user's
 * roles, domains and rights, hands it to the association or metadata export service, and returns
 * the new export file id. Status, Download and Logs each take that id and go through
 * ValidateReadAccessToExportFile, which admits only the user who created the file. Each private
 * check returns true when the request is rejected and sets the ActionResult to send back.
 */
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.BLL.Services.Export;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Result;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants.API;
using CalreVik.Framework.Export;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.BLL.Export;
using CalreVik.Front.UI.Areas.Api.Models.Export;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc;
using NLog;
using System.Net;
using Export = CalreVik.Front.BLL.Export;
using ExportTypeEnum = CalreVik.Framework.Export.ExportTypeEnum;

namespace CalreVik.Front.UI.Areas.Api.Controllers;

[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("1.0")]
[ApiController]
[AllowAnonymous]
public class ExportsController : ApiControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly IExportFileService _exportFileService;
    private readonly IExportMetadataService _exportMetadataService;
    private readonly IExportAssociationService _exportAssociationService;
    private readonly IExportFilePathService _exportFilePathService;
    private readonly IApplicationLogsService _applicationLogsService;
    private readonly ILanguageService _languageService;
    /// <summary>
    /// This evaluator is also passed to the base constructor. Post sets its context to the acting
    /// user's rights before placing it in the ExportParameter.
    /// </summary>
    private readonly IFieldValueEvaluator _fieldValueEvaluator;
    
    public ExportsController(IExportFileService exportFileService, 
                             IExportMetadataService exportMetadataService,
                             IExportAssociationService exportAssociationService, 
                             IExportFilePathService exportFilePathService,
                             IApplicationLogsService applicationLogsService,
                             ILanguageService languageService,
                             IApiTokenManagementService apiTokenManagementService,
                             IUserRoleService userRoleService,
                             IUserSettingService userSettingService,
                             FieldValueFactory fieldValueFactory,
                             IFieldValueEvaluator fieldValueEvaluator) :
        base(apiTokenManagementService, userRoleService, userSettingService, fieldValueFactory, fieldValueEvaluator)
    {
        _exportFileService = exportFileService;
        _exportMetadataService = exportMetadataService;
        _exportAssociationService = exportAssociationService;
        _exportFilePathService = exportFilePathService;
        _applicationLogsService = applicationLogsService;
        _languageService = languageService;
        _fieldValueEvaluator = fieldValueEvaluator;
    }

    [HttpPost]
    [ProducesResponseType(200)]
    [ProducesResponseType(400)]
    [ProducesResponseType(401)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Post([FromBody]ApiPostExportModel model)
    {
        try
        {
            // This check must run before the token check, which reads model.OriginEntityId. A null
            // body or a null id is answered with 400 here instead of failing there.
            if(CheckModelIntegrity(model, out var statusCode))
                return statusCode;

            var checkTokenResult = CheckAccessToken(ApiAction.READ, ApiContextAction.READ, model.OriginEntityId);

            if(checkTokenResult.CodeResponse != HttpStatusCode.OK)
                return StatusCode((int)checkTokenResult.CodeResponse, checkTokenResult.Messages);

            // Format rules are checked only after authentication, so an unauthenticated caller
            // gets the token error rather than a format error.
            if(CheckExportFormatCompatibility(model, out var formatCheckResult))
                return formatCheckResult;

            ExportResult export;
            // Only Metadata origins are handled here. Any other defined origin type falls through
            // to the 400 in the else branch.
            if(model.ExportOriginEntityType == ExportOriginEntityTypeEnum.Metadata)
            {
                var userId = checkTokenResult.UserId.GetValueOrThrow("Unable to resolve acting user");
                var user = UserService.GetById(userId);

                //Sanity checks
                var metadata = MetadataInstanceService.GetById(model.OriginEntityId!.Value);

                // A deleted instance is treated the same as a missing one and gets a 404.
                if(metadata == null || metadata.IsDeleted)
                    return StatusCode(404, $"Metadata instance not found for Id {model.OriginEntityId}");

                // OSSIE export is limited to instances whose metadata type internal name is
                // exactly SemanticLayer. The Yaml-only rule for OSSIE has already been applied by
                // the format check above.
                if(model.ExportEntity == Export.ExportEntityEnum.OssieModel && metadata.MetadataType.InternalName != "SemanticLayer")
                    return StatusCode(400, "The specified metadata is not compatible with the OSSIE export. Only metadata of the “Semantic Layer” type can be exported in OSSIE format.");
                // End checks

                var metadataAccessCheckResult = CheckMetadataAccess(model.OriginEntityId!.Value, userId);

                if(metadataAccessCheckResult.CodeResponse != HttpStatusCode.OK)
                    return StatusCode((int)metadataAccessCheckResult.CodeResponse, metadataAccessCheckResult.Messages);

                // Role ids come from all the owned role-and-domain pairs. Domain ids are taken
                // from the metadata rights derived from those pairs, not from the pairs
                // themselves.
                var roleAndDomains = UserSecurityService.GetOwnedRoleAndDomains(user!).ToList();
                var roleIds = roleAndDomains.Select(urd => urd.RoleId!.Value).Distinct().ToList();
                var metadataRights = UserSecurityService.GetCurrentDomainRoleMetadataRights(roleAndDomains, user!);
                var domainIds = metadataRights.Select(r => r.DomainId!.Value).Distinct().ToList();

                // The export uses the default language, not a language from the request. Its ISO
                // name also feeds into the destination path.
                var activeLanguage = _languageService.GetDefaultLanguage();

                // The evaluator's context is set before it goes into the ExportParameter. This way
                // field values are evaluated in Portal mode with this user's rights and selected
                // roles.
                _fieldValueEvaluator.SetContext(MetadataConsultationModes.Portal, new UserRights()
                                                                                {
                                                                                    AllUserDomainRoleMetadataRights = metadataRights,
                                                                                    SelectedRoleIds = roleIds
                                                                                }, user!);

                var exportContextKey = "Api";
                var exportEntityKey = model.ExportEntity.ToString();
                // For example, ExportEntity MetadataList gives "MetadataList_Api".
                var filename = exportEntityKey + "_" + exportContextKey;

                var destinationPath = _exportFilePathService.GetFilePath(filename, userId, activeLanguage.ISOName, model.ExportType);

                // IsAsyncExport marks the export as asynchronous, and the caller follows it
                // through Status using the returned id. The same role ids and rights feed both
                // RoleIds and the navigation rights cache. ApplySort is turned off.
                var exportParam = new ExportParameter()
                                  {
                                      MetadataInstanceIds = new() { model.OriginEntityId!.Value },
                                      OriginEntityId = model.OriginEntityId,
                                      ExportType = model.ExportType,
                                      ExportContextKey = exportContextKey,
                                      ExportEntityKey = exportEntityKey,
                                      IncludeEmptyValues = model.IncludeEmptyValues,
                                      ExportAllFields = model.ExtractAllFields,
                                      ExportTrackingFields = model.ExtractTrackingFields,
                                      ExportWorkflowState = model.ExtractWorkflowState,
                                      ActiveLanguage = activeLanguage,
                                      ActingUserId = userId,
                                      RoleIds = roleIds,
                                      Rights = new NavigationRightsCache()
                                               {
                                                   AllUserDomainRoleMetadataRights = metadataRights,
                                                   ActiveRolesId = roleIds
                                               },
                                      DomainIds = domainIds,
                                      DestinationFilePath =  destinationPath,
                                      FieldValueEvaluator = _fieldValueEvaluator,
                                      IsAsyncExport = true,
                                      ApplySort = false
                                  };

                // AssociationList goes to the association export service. Every other entity,
                // including OssieModel and MetadataList, goes to the metadata export service.
                if(model.ExportEntity == Export.ExportEntityEnum.AssociationList)
                    export = _exportAssociationService.GetExportForParameter(exportParam);
                else
                    export = _exportMetadataService.GetExportForParameter(exportParam);
            }
            else
            {
                return StatusCode(400, $"The {model.ExportOriginEntityType} export feature has not yet been implemented");
            }

            // A missing ExportFileId is treated like an error result, because Status, Download and
            // Logs would have nothing to look up.
            if(export.Result == ExportResultEnum.ErrorOccured || export.ExportFileId == null)
                return StatusCode(500, "Unable to launch export");

            return new JsonResult(new { exportFileId = export.ExportFileId!.Value});
        }
        catch(Exception ex)
        {
            // The exception message is both logged and returned in the body of the 500 response.
            var message = "Error occurred while starting export for api - Message : " + ex.Message;
            Logger.Error(message);

            return StatusCode(500, message);
        }
    }

    /// <summary>
    /// Returns true with a 400 result when the entity and the format don't match: OssieModel needs
    /// Yaml, AssociationList needs Excel, and MetadataList accepts anything except Yaml. For
    /// example, MetadataList with Yaml is rejected, while MetadataList with Excel passes. Entities
    /// not named here have no format restriction.
    /// </summary>
    private bool CheckExportFormatCompatibility(ApiPostExportModel model, out ActionResult statusCode)
    {
        statusCode = null;

        if(model.ExportEntity == Export.ExportEntityEnum.OssieModel && model.ExportType != ExportTypeEnum.Yaml)
        {
            statusCode = StatusCode(400, "OssieModel export only supports Yaml format");
            return true;
        }

        if(model.ExportEntity == Export.ExportEntityEnum.AssociationList && model.ExportType != ExportTypeEnum.Excel)
        {
            statusCode = StatusCode(400, "AssociationList export only supports Excel format");
            return true;
        }

        if(model.ExportEntity == Export.ExportEntityEnum.MetadataList && model.ExportType == ExportTypeEnum.Yaml)
        {
            statusCode = StatusCode(400, "The MetadataList export does not support the YAML format");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true with a 400 result on the first failing rule, checked in this order: null body,
    /// null OriginEntityId, then each of the three enums. Enum.IsDefined rejects numeric values
    /// that have no named member, such as an ExportType sent as an out-of-range number.
    /// </summary>
    private bool CheckModelIntegrity(ApiPostExportModel model, out ActionResult statusCode)
    {
        if(model == null)
        {
            statusCode = StatusCode(400, "Missing export request model");
            return true;
        }

        if(model.OriginEntityId == null)
        {
            statusCode = StatusCode(400, "Missing OriginEntityId value");
            return true;
        }

        if(!Enum.IsDefined(typeof(Export.ExportEntityEnum), model.ExportEntity))
        {
            statusCode = StatusCode(400, "Invalid ExportEntity value");
            return true;
        }

        if(!Enum.IsDefined(typeof(ExportTypeEnum), model.ExportType))
        {
            statusCode = StatusCode(400, "Invalid ExportType value");
            return true;
        }

        if(!Enum.IsDefined(typeof(ExportOriginEntityTypeEnum), model.ExportOriginEntityType))
        {
            statusCode = StatusCode(400, "Invalid ExportOriginEntityType value");
            return true;
        }

        statusCode = null;
        return false;
    }

    [HttpGet("{exportFileId}/status")]
    [ProducesResponseType(200)]
    [ProducesResponseType(401)]
    [ProducesResponseType(403)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Status(long exportFileId)
    {
        try
        {
            // Check access right then fetch from DB
            if(ValidateReadAccessToExportFile(exportFileId, out var exportFile, out var accessCheckResult))
                return accessCheckResult;

            // The state is reported by its enum name, for example Success or Error.
            var modelApi = new
                           {
                               ExportFileId = exportFileId,
                               State = exportFile.ExportState.ToString()
                           };

            return new JsonResult(modelApi);
        }
        catch(Exception ex)
        {
            var message = "Error occurred while getting export status for api - Message : " + ex.Message;
            Logger.Error(message);

            return StatusCode(500, message);
        }
    }

    [HttpGet("{exportFileId}/Download")]
    [ProducesResponseType(200)]
    [ProducesResponseType(401)]
    [ProducesResponseType(403)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Download(long exportFileId)
    {
        try
        {
            // Check access right then fetch from DB
            if(ValidateReadAccessToExportFile(exportFileId, out var exportFile, out var accessCheckResult))
                return accessCheckResult;

            // Only Success and Warning exports have a file to serve. Any other state, including
            // one that is still running, gets a 404 that points the caller to the logs.
            if(exportFile.ExportState != Framework.Export.ExportStateEnum.Success && exportFile.ExportState != Framework.Export.ExportStateEnum.Warning)
                return StatusCode(404, "Export file is not available. Please download the logs to get more details about the issue.");

            // The path is rebuilt from the stored filename and the creator id, then checked with
            // IsValidPath before any disk access. An invalid path is logged and answered with
            // Forbid, without a message body.
            var filePath = _exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId!.Value);

            if(!_exportFilePathService.IsValidPath(filePath))
            {
                Logger.Error($"Invalid file path for export file id {exportFileId} : {filePath}");
                return Forbid();
            }

            if(!FileManager.Exists(filePath))
            {
                Logger.Error($"Export file not found on disk for export file id {exportFileId} : {filePath}");
                return NotFound(); 
            }

            // The file is loaded into memory and its stream is rewound to position 0, so File
            // sends the whole content from the start.
            var file = (FileManager.GetFile(filePath) as IDiskFile).GetAsMemoryFile();
            file.FileContent.Position = 0;
            return File(file.FileContent, file.FileMIMEType, file.Filename);
        }
        catch(Exception ex)
        {
            var message = "Error occurred while downloading export file for api - Message : " + ex.Message;
            Logger.Error(message);
            return StatusCode(500, message);
        }
    }

    [HttpGet("{exportFileId}/Logs")]
    [ProducesResponseType(200)]
    [ProducesResponseType(401)]
    [ProducesResponseType(403)]
    [ProducesResponseType(404)]
    [ProducesResponseType(500)]
    public ActionResult Logs(long exportFileId)
    {
        try
        {
            // Check access right then fetch from DB
            if(ValidateReadAccessToExportFile(exportFileId, out var exportFile, out var accessCheckResult))
                return accessCheckResult;

            // Logs are served only for exports in the Error state.
            if(exportFile.ExportState != Framework.Export.ExportStateEnum.Error)
                return StatusCode(404, "Logs are only available for failed exports");

            var logFiles = _applicationLogsService.GetLogsList("Exports", false).ToList();
            // The log is matched by file name without its extension, so an export file report.xlsx
            // pairs with a log named report.log. If several logs match, the first one in the list
            // wins.
            var logFile = logFiles.FirstOrDefault(l => Path.GetFileNameWithoutExtension(l.FullName) == Path.GetFileNameWithoutExtension(exportFile.Filename));

            if(logFile == null)
                return StatusCode(404, "Export log file not found");

            var file = logFile.GetAsMemoryFile();
            file.FileContent.Position = 0;
            return File(file.FileContent, file.FileMIMEType, file.Filename);
        }
        catch(Exception ex)
        {
            var message = "Error occurred while downloading export logs for api - Message : " + ex.Message;
            Logger.Error(message);
            return StatusCode(500, message);
        }
    }

    /// <summary>
    /// Returns true with a result to send in three cases: the token check fails (its own status),
    /// the file id is unknown (404), or the file was created by another user (403). Otherwise it
    /// returns false, with the loaded export file and a null result. Ownership by the creating user
    /// is the only rule applied to export files here.
    /// </summary>
    private bool ValidateReadAccessToExportFile(long exportFileId, out CalreVik.BLL.Core.Entities.Export.ExportFile exportFile, out ActionResult statusCode)
    {
        var checkResult = CheckAccessToken(ApiAction.READ, ApiContextAction.READ);

        if(checkResult.CodeResponse != HttpStatusCode.OK)
        {
            exportFile = null;
            statusCode = StatusCode((int)checkResult.CodeResponse, checkResult.Messages);
            return true;
        }

        var userId = checkResult.UserId.GetValueOrThrow("Unable to resolve acting user");

        exportFile = _exportFileService.GetById(exportFileId);

        if(exportFile == null)
        {
            statusCode = StatusCode(404, $"Export file not found for id {exportFileId}");
            return true;
        }

        if(exportFile.CreationUserId != userId)
        {
            statusCode = StatusCode(403, "Access denied for export file");
            return true;
        }

        statusCode = null;
        return false;
    }
}
