/*
 * Manages schedule agents: deleting them only when nothing refers to them, saving them with
 * generated or kept credentials and a translation, and packing an installation archive whose
 * settings file lets the agent's connectivity API check those credentials. Save and the archive
 * are linked. Save stores the login and an encrypted password, and GenerateInstallationArchive
 * later decrypts that password and writes its keyed hash with the shared pepper. Each public
 * method catches every exception, logs it and reports it through its result enum or a null return,
 * so callers never receive the exception.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent
{
    public class ScheduleAgentManagementService : IScheduleAgentManagementService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        // Same pepper as the connectivity API's UserManagementService, which verifies the hash
        // written here. Placeholder: the real value is not part of the sources.
        private readonly byte[] _hashPepper = {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00
        };

        private readonly IScheduleAgentService _scheduleAgentService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        /// <summary>
        /// Passwords this class generates are stored encrypted through this manager and decrypted
        /// again only to be hashed in GenerateInstallationArchive.
        /// </summary>
        private readonly IDataTypeProtectedStringManager _protectedStringManager;
        private readonly IKeyedHashService _hashService;
        private readonly IArchiveManager _archiveManager;
        private readonly ITranslationUpdateService _translationUpdateService;

        public ScheduleAgentManagementService(IScheduleAgentService scheduleAgentService, IScheduleService scheduleService,
            IScheduleConnectorService scheduleConnectorService, IDataTypeProtectedStringManager protectedStringManager,
            IKeyedHashService hashService, IArchiveManager archiveManager, ITranslationUpdateService translationUpdateService)
        {
            _translationUpdateService = translationUpdateService;
            _scheduleAgentService = scheduleAgentService;
            _scheduleService = scheduleService;
            _scheduleConnectorService = scheduleConnectorService;
            _protectedStringManager = protectedStringManager;
            _hashService = hashService;
            _archiveManager = archiveManager;
        }

        /// <summary>
        /// The label is filled before the usage check, so even a refused delete names the agent.
        /// Any exception is logged and turned into DeleteError rather than thrown, whether it comes
        /// from looking up the id or from the delete itself.
        /// </summary>
        public ScheduleAgentManagementResult ScheduleAgentDelete(long scheduleAgentId)
        {
            var result = new ScheduleAgentManagementResult { ScheduleAgentId = scheduleAgentId };
            try
            {
                var scheduleAgent = _scheduleAgentService.GetById(scheduleAgentId);
                result.ScheduleAgentLabelName = scheduleAgent.GetLabel();
                // An agent still named by a schedule or a connector is kept.
                if (_scheduleService.GetByAgentId(scheduleAgentId).Any() || _scheduleConnectorService.GetAll().Any(c => c.AgentId == scheduleAgentId))
                {
                    result.ScheduleAgentManagementResultEnum = ScheduleAgentManagementResultEnum.DeleteFailedSheduleAgentUsed;
                    return result;
                }
                // Physical delete removes the row; the usage check above is what keeps an agent
                // still referenced by a schedule or a connector from reaching this call.
                _scheduleAgentService.DeletePhysical(scheduleAgent);
                result.ScheduleAgentManagementResultEnum = ScheduleAgentManagementResultEnum.DeleteSuccess;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occurred while deleting the schedule agent with id {scheduleAgentId}");
                result.ScheduleAgentManagementResultEnum = ScheduleAgentManagementResultEnum.DeleteError;
            }
            return result;
        }

        /// <summary>
        /// ToList runs every delete at once and in list order. ScheduleAgentDelete catches its own
        /// errors, so a failing id gives a DeleteError entry and the remaining ids are still
        /// processed, one result per id, duplicates included.
        /// </summary>
        public IEnumerable<ScheduleAgentManagementResult> ScheduleAgentDeleteList(List<long> scheduleAgentIds)
        {
            return scheduleAgentIds.Select(ScheduleAgentDelete).ToList();
        }

        public ScheduleAgentManagementResult Save(CalreVik.BLL.Core.Entities.Scheduler.ScheduleAgent model)
        {
            // The id and label come from the model, so an early AlreadyExist or Error result still
            // identifies it; ScheduleAgentId is refreshed from the model after saving, which
            // matters for a new agent.
            var result = new ScheduleAgentManagementResult { ScheduleAgentId = model.Id, ScheduleAgentLabelName = model.InternalName };
            try
            {
                // A clash reported by Exists for this internal name stops the save before any
                // credential is generated or anything is written.
                if (_scheduleAgentService.Exists(model.InternalName, model.Id))
                {
                    result.ScheduleAgentManagementResultEnum = ScheduleAgentManagementResultEnum.AlreadyExist;
                    return result;
                }

                // Captured before Save, so the result tells add from update by the model's state
                // on entry, whatever Save does to the model.
                bool isNew = model.IsNew;
                if (isNew)
                {
                    // The edit form carries no credentials: a new agent gets its own, which the
                    // installation archive hands to the connectivity API.
                    model.Login = StringGenerationTools.GenerateRandomString(12);
                    // Example: a new agent gets a 12-character random login and a 24-character
                    // random password, and only the encrypted form of that password is kept on the
                    // model.
                    model.Password = _protectedStringManager.EncryptValue(StringGenerationTools.GenerateRandomString(24));
                }
                else
                {
                    // Values the caller left null fall back to the stored agent's, so an edit that
                    // sends no credentials keeps the existing login and encrypted password instead
                    // of clearing them.
                    var existing = _scheduleAgentService.GetById(model.Id.Value, false, true);
                    model.Login ??= existing.Login;
                    model.Password ??= existing.Password;
                }

                // The translation is written only after the entity is saved; if Save throws, no
                // translation is written and Error is returned.
                _scheduleAgentService.Save(model);
                // The agent's label and description are read from its translation.
                _translationUpdateService.UpdateEntityTranslation(model, new TranslationLabelValueHolder { MainLabel = model.InternalName, Description = model.InternalDescription });
                result.ScheduleAgentId = model.Id;
                result.ScheduleAgentManagementResultEnum = isNew ? ScheduleAgentManagementResultEnum.AddSuccess : ScheduleAgentManagementResultEnum.UpdateSuccess;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error occurred while saving the schedule agent {model.PrintableIdentifier}");
                result.ScheduleAgentManagementResultEnum = ScheduleAgentManagementResultEnum.Error;
            }
            return result;
        }

        /// <summary>
        /// The archive holds the appsettings.json the connectivity API reads: its apiCredentials
        /// (login and keyed hash of the agent password) and the Kestrel endpoint on the agent port
        /// with the certificate password. Returns null when it cannot be built.
        /// </summary>
        public IMemoryFile GenerateInstallationArchive(CalreVik.BLL.Core.Entities.Scheduler.ScheduleAgent scheduleAgent, string webAppPath, string certificatePassword)
        {
            try
            {
                var settings = new
                {
                    apiCredentials = new ApiCredentials
                    {
                        UserName = scheduleAgent.Login,
                        Password = _hashService.ComputeHash(_protectedStringManager.DecryptValue(scheduleAgent.Password), _hashPepper)
                    },
                    Kestrel = new
                    {
                        Endpoints = new { Https = new { Url = $"https://*:{scheduleAgent.Port}" } },
                        Certificates = new { Default = new { Password = certificatePassword } }
                    }
                };
                // Serialized as indented UTF-8 JSON and wrapped in an in-memory file named
                // appsettings.json, which is the archive's single entry.
                var content = new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(settings, Formatting.Indented)));
                var appSettings = new MemoryFile("appsettings.json", "application/json", content);
                return _archiveManager.CreateInMemory("ConnectivityAgentInstallation.zip", new List<IMemoryFile> { appSettings }, false);
            }
            catch (Exception e)
            {
                // The null-conditional keeps logging working when the agent itself is null; the
                // caller gets null for any failure.
                Logger.Error(e, $"Error occurred while generating the installation archive of {scheduleAgent?.PrintableIdentifier}");
                return null;
            }
        }
    }
}
