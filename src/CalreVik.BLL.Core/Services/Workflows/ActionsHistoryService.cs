/*
 * Reads, saves and deletes workflow action history entries straight through the history
 * repository, mapping records to ActionsHistory objects in both directions. It keeps no cache, so
 * every read queries the repository and every write touches only the repository and the ids on the
 * objects passed in. Saves validate first and then copy the repository-generated ids back onto the
 * caller's objects; deletes clear those ids once the repository call returns.
 */
namespace CalreVik.BLL.Core.Services.Workflows {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalreVik.BLL.Core.Entities.Workflows;
    using CalreVik.BLL.Core.ModelValidation;
    using CalreVik.BLL.Core.Services.Abstractions.Workflows;
    using CalreVik.DAL.Model;
    using CalreVik.DAL.Repository.Abstractions;
    using CalreVik.Framework.Exceptions.Functional;
    using CalreVik.Framework.Exceptions.Technical;
    using CalreVik.Framework.ModelValidation;
    using NLog;
    using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

    public class ActionsHistoryService : IActionsHistoryService {
        private readonly ActionsHistoriesRecordDALToBLLMapper _mapper;
        private readonly IActionsHistoriesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ActionsHistoryService(IActionsHistoriesRecordRepository repository, ActionsHistoriesRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory) {
            this._repository = repository;
            this._mapper = mapper;
            this._modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<ActionsHistory> GetAll() {
            return this._mapper.MapList(this._repository.GetAll());
        }

        /// <summary>
        /// allowNonExisting defaults to true here, so a missing id gives null unless the caller
        /// asks for the exception.
        /// </summary>
        public ActionsHistory GetById(long id, bool allowNonExisting = true) {
            var item = this._repository.GetById(id);
            if (item == null) {
                if (allowNonExisting)
                    return null;
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityToUpdateNotFound, "The ActionsHistory entity with id " + id + " does not exists");
            }

            return this._mapper.Map(item);
        }

        public void Save(ActionsHistory actionsHistory) {
            Logger.Trace("Attempts to save ActionsHistory with id " + actionsHistory.Id);
            var errList = this.ValidateBeforeSave(actionsHistory).ToList();
            if (errList.Any())
                throw new DataValidationException(actionsHistory.PrintableIdentifier, "The object can't be saved with its current values", errList);

            ActionsHistoriesRecord item = this._mapper.ReverseMap(actionsHistory);
            this._repository.Save(item);

            // The id generated by the repository on save is copied back, so a new entry has its
            // key once Save returns.
            actionsHistory.Id = item.ActionsHistoryId;
        }

        public void SaveList(IList<ActionsHistory> actionsHistorys) {
            // Every entry is validated before mapping, so one invalid entry throws and none of the
            // list is saved.
            foreach (ActionsHistory actionsHistory in actionsHistorys) {
                var errList = this.ValidateBeforeSave(actionsHistory).ToList();
                if (errList.Any())
                    throw new DataValidationException(actionsHistory.PrintableIdentifier, "The object can't be saved with its current values", errList);
            }

            List<ActionsHistoriesRecord> itemList = this._mapper.ReverseMapList(actionsHistorys);
            this._repository.SaveList(itemList);

            // Pairing by index assumes ReverseMapList returns one record per entry in the same
            // order. An entry saved with id 12 must come back with 12; a new entry takes whatever
            // non-zero id its record carries, and any mismatch throws after the repository has
            // already saved.
            for (int i = 0; i < itemList.Count; i++) {
                if (itemList[i] == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Null object returned from DAL after Save");
                if (itemList[i].ActionsHistoryId == default(long))
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Null id or default value id returned from DAL after Save");
                if (actionsHistorys[i].Id != null && actionsHistorys[i].Id != itemList[i].ActionsHistoryId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnexpectedState, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                actionsHistorys[i].Id =itemList[i].ActionsHistoryId;
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(ActionsHistory actionsHistory) {
            return actionsHistory.Validate(this._modelAnomalyFactory);
        }

        public void DeletePhysical(ActionsHistory actionsHistory) {
            Logger.Trace("Attempts to delete ActionsHistory with id " + actionsHistory?.Id);
            if (actionsHistory == null)
                throw new ArgumentNullException("actionsHistory");
            if (actionsHistory.Id==null)
                throw new ArgumentException("Unable to delete ActionsHistory object with primary key = null");

            // Looking the record up first turns a missing row into EntityToUpdateNotFound instead
            // of passing null to Delete.
            ActionsHistoriesRecord candidateItem = this._repository.GetById(actionsHistory.Id.Value);
            if (candidateItem == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.EntityToUpdateNotFound, "The DAL object ActionsHistory with Id " + actionsHistory.Id + " does not exist");

            this._repository.Delete(candidateItem);
            actionsHistory.Id = null;
        }

        public void DeletePhysical(long actionsHistoryId) {
            var actionsHistory = new ActionsHistory { Id = actionsHistoryId };
            this.DeletePhysical(actionsHistory);
        }

        public void DeleteListPhysical(IList<ActionsHistory> actionsHistorys) {
            if (actionsHistorys == null)
                throw new ArgumentNullException("actionsHistorys");
            // Null ids are rejected before the empty-list return, so one unsaved entry fails the
            // whole call before anything is deleted.
            if (actionsHistorys.Any(e=>e.Id==null))
                throw new ArgumentException("Unable to delete ActionsHistory object with primary key = null");
            if (!actionsHistorys.Any())
                return;

            Logger.Trace("Attempts to delete a list of " + actionsHistorys.Count + " actionsHistorys");
            List<ActionsHistoriesRecord> itemList = this._mapper.ReverseMapList(actionsHistorys);
            // The whole list goes to the repository in one call; ids are cleared afterwards only
            // if DeleteList returns without throwing.
            this._repository.DeleteList(itemList);

            foreach (ActionsHistory entity in actionsHistorys)
                entity.Id = null;
        }
    }
}
