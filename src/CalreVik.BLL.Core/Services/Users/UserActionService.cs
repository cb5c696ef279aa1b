/*
 * Reads and writes user action records through a repository, handing callers business objects
 * built by a DAL-to-BLL mapper. Reads go through a cached full list stored under the key
 * "UserActionsCollectionKey", which is filled from the repository on demand, and lookups by id
 * scan that list. Saves validate each object, map it back to a record and persist it. They then
 * copy the stored id onto the caller's object and clear the cached list, so the next read reloads
 * it. The async save runs the same synchronous save on a started task.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Users
{
    public class UserActionService : IUserActionService
    {
        private readonly UserActionsRecordDALToBLLMapper _mapper;
        private readonly CacheServiceList _cacheService;
        private readonly IUserActionsRecordRepository _repository;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public UserActionService(CacheServiceList cacheService, IUserActionsRecordRepository repository, UserActionsRecordDALToBLLMapper mapper)
        {
            _cacheService = cacheService;
            _repository = repository;
            _mapper = mapper;
        }

        public IEnumerable<UserAction> GetAll()
        {
            // The repository delegate is passed unevaluated, so the database is queried only when
            // the cache holds no list for this key; the mapper converts each record.
            return _cacheService.GetFullList<UserActionsRecord, UserAction>("UserActionsCollectionKey", () => _repository.GetAll(), _mapper);
        }

        public UserAction GetById(long id, bool allowNonExisting=false)
        {
            // This is a linear scan of the cached list, so there is no database round trip once
            // the cache is warm.
            UserAction result = GetAll().FirstOrDefault(e => e.Id == id);
            
            if (result == null)
            {
                // When allowNonExisting is false a missing id raises a plain Exception; when it is
                // true the caller gets null instead.
                if(!allowNonExisting)
                    throw new Exception($"The UserAction entity with id {id} does not exists");
                return null;
            }

            return result;
        }

        public void Save(UserAction userAction)
        {
            Logger.Trace($"Attempts to save UserAction with id {userAction.Id}");
            // ToList materializes the sequence once, so Any and the exception both see the same
            // errors.
            var errors = GetViolationsBeforeSave(userAction).ToList();
            if(errors.Any())
                throw new DataValidationException(userAction.PrintableIdentifier, "The object can't be saved with its current values", errors);

            UserActionsRecord savedObject = _mapper.ReverseMap(userAction);
            _repository.Save(savedObject);
            // Copies the id held by the record after the repository save back onto the business
            // object, so a new action carries its stored id.
            userAction.Id = savedObject.UserActionId;
            // Clears the whole cached list rather than patching it, so the next GetAll reloads
            // every action from the repository.
            _cacheService.Cleanup("UserActionsCollectionKey");
        }

        public void SaveList(IList<UserAction> userActions)
        {
            // Every item is validated before anything is written, so one invalid item stops the
            // batch with nothing saved.
            foreach (UserAction userAction in userActions)
            {
                var errors = GetViolationsBeforeSave(userAction).ToList();
                if (errors.Any())
                    throw new DataValidationException(userAction.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            List<UserActionsRecord> savedObjects = _mapper.ReverseMapList(userActions);
            _repository.SaveList(savedObjects);
            // Records are paired with business objects by index, which relies on the mapper and
            // repository keeping input order. Example: inputs [new, id 7] returning ids [12, 7]
            // give the first object id 12, and the second passes the mismatch check.
            for (int i = 0; i < savedObjects.Count; i++)
            {
                UserAction bllObject = userActions[i];
                UserActionsRecord savedObject = savedObjects[i];
                if(savedObject == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Null object returned from DAL after Save");
                if(savedObject.UserActionId == default(long))
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Null id or default value id returned from DAL after Save");
                // An object that already had an id must come back with the same id; an object
                // without one simply takes the stored id.
                if(bllObject.Id.HasValue)
                    if(bllObject.Id != savedObject.UserActionId)
                        throw new TechnicalException(TechnicalExceptionCodesEnum.UNABLE_TO_SAVE_OBJECT, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                bllObject.Id =  savedObject.UserActionId;
            }
            _cacheService.Cleanup("UserActionsCollectionKey");
        }

        public System.Threading.Tasks.Task SaveAsync(UserAction userAction)
        {
            // The task is created cold and started explicitly; exceptions thrown by Save surface
            // through the returned task, not at this call.
            var saveTask = new System.Threading.Tasks.Task(() =>Save(userAction));
            saveTask.Start();
            return saveTask;
        }

        public IEnumerable<IEntityModelError> GetViolationsBeforeSave(UserAction userAction)
        {
            return new List<IEntityModelError>();
        }
    }
}
