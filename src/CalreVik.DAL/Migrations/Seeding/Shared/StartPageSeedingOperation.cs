/*
 * Seeds start-page entries keyed by internal name. A missing page is inserted with all the given
 * values, and an existing one is updated only when its area, controller or action differ from the
 * arguments. The returned result reports Creation or Update; for an unchanged page, Operation is
 * left unassigned.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using CalreVik.Contracts;
using Autofac;
using NLog;
using CalreVik.Framework.DAL;
namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class StartPageSeedingOperation : IStartPageSeedingOperation
    {

        private readonly IStartPagesRecordRepository _startPagesRecordRepository;

        public StartPageSeedingOperation(IStartPagesRecordRepository startPagesRecordRepository)
        {
            _startPagesRecordRepository = startPagesRecordRepository;
        }

        public StartPageSeedingResult GetOrCreateStartPage(string internalName, string internalDescription, string area, string controller, string action, bool isVisible, bool isDefault, int displayOrder)
        {
            var seedingResult = new StartPageSeedingResult();

            StartPagesRecord record = GetStartPage(internalName);

            if (record == null)
            {
                record = new StartPagesRecord();
                record.InternalName = internalName;
                record.InternalDescription = internalDescription;
                record.Area = area;
                record.Controller = controller;
                record.Action = action;
                record.IsVisible = isVisible;
                record.IsDefault = isDefault;
                record.DisplayOrder = displayOrder;
                _startPagesRecordRepository.Save(record);
                seedingResult.Operation = EntitiesOperationEnum.Creation;
                Logger.Info($"Created StartPagesRecord with id {record.EntityId}");
            }
            else if (record.Area != area || record.Controller != controller || record.Action != action)
            {
                record.Area = area;
                record.Controller = controller;
                record.Action = action;
                _startPagesRecordRepository.Save(record);
                seedingResult.Operation = EntitiesOperationEnum.Update;
                Logger.Info($"Updated StartPagesRecord with id {record.EntityId}");
            }

            // The record is attached in all three cases, so callers get the page back even when
            // nothing was written.
            seedingResult.StartPage = record;
            return seedingResult;
        }

        /// <summary>
        /// Private, so pages are reached only through GetOrCreateStartPage.
        /// </summary>
        private StartPagesRecord GetStartPage(string key)
        {
            return _startPagesRecordRepository.GetByName(key);
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
