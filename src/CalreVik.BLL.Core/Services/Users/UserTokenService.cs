/*
 * Manages user tokens straight through the repository, with no cache, using the same validate,
 * map, persist and copy-back-id pattern as the settings service. GenerateToken creates a random
 * 50-character value that the repository does not yet return, stamps every token of the user
 * returned by GetByUserId as disabled now, and saves them together with the new token in one
 * batch. VerifyApiToken finds an active ApiAccess token with the exact value and logs its user in
 * through the authentication manager, turning every failure into false.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Comparers.Settings;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.ModelValidation;

namespace CalreVik.BLL.Core.Services.Users
{
    /// <summary>
    /// Service for UserTokens
    /// </summary>
    public class UserTokenService : IUserTokenService
    {
        #region properties

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly UserTokensRecordDALToBLLMapper _mapper;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IUserService _userService;
        private readonly IUserTokensRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        #endregion

        #region constructors

        /// <summary>
        /// Base constructor
        /// </summary>
        public UserTokenService(IAuthenticationManager authenticationManager,
            IUserService userService,
            IUserTokensRecordRepository repository, UserTokensRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
        {
            _authenticationManager = authenticationManager;
            _userService = userService;
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        #endregion

        #region read operations

        /// <summary>
        /// Retrieve all UserTokens
        /// </summary>
        /// <returns>List of UserTokens</returns>
        public IEnumerable<UserToken> GetAll()
        {
            // Every call queries the repository, since this service keeps no cache.
            var list = _repository.GetAll();
            return _mapper.MapList(list);
        }

        /// <summary>
        /// Retrieve a single UserTokens depending on its id
        /// </summary>
        /// <param name="id">UserTokens id</param>
        /// <param name="allowNonExisting">Throws TechnicalExceptionException if false and the id was not found</param>
        /// <returns>The UserToken</returns>
        public UserToken GetById(long id, bool allowNonExisting = true)
        {
            var record = _repository.GetById(id);
            if (record == null)
            {
                // allowNonExisting defaults to true here, so a missing id returns null unless the
                // caller asks for an exception.
                if (allowNonExisting)
                {
                    return null;
                }

                throw new TechnicalException(TechnicalExceptionCodesEnum.RequestedItemNotFound,
                    "The UserToken entity with id " + id + " does not exists");
            }

            return _mapper.Map(record);
        }

        #endregion

        #region insert/updates operations

        /// <summary>
        /// Save a UserTokens
        /// </summary>
        /// <param name="userToken">UserTokens to save</param>
        public void Save(UserToken userToken)
        {
            Logger.Trace("Attempts to save UserToken with id " + userToken.Id);
            //validates the object before trying to insert it
            var anomalies = ValidateBeforeSave(userToken).ToList();
            // Any validation anomaly stops the save before mapping. Unlike the settings service,
            // no cache is updated afterwards.
            if (anomalies.Any())
            {
                throw new DataValidationException(userToken.PrintableIdentifier,
                    "The object can't be saved with its current values", anomalies);
            }
            //map to DAL object
            var record = _mapper.ReverseMap(userToken);

            //save after
            _repository.Save(record);
            //assigns result of the transaction to the BLL object
            userToken.Id = record.UserTokenId;
        }

        /// <summary>
        ///     Save a list of UserToken
        /// </summary>
        /// <param name="userTokens">List of UserToken to be saved</param>
        public void SaveList(IList<UserToken> userTokens)
        {
            //validates the objects before trying to insert it
            foreach (var userToken in userTokens)
            {
                // The whole batch is validated before anything is mapped or saved, so one invalid
                // token blocks all of them.
                var anomalies = ValidateBeforeSave(userToken).ToList();
                if (anomalies.Any())
                    throw new DataValidationException(userToken.PrintableIdentifier,
                        "The object can't be saved with its current values", anomalies);
            }

            //map to DAL object
            var records = _mapper.ReverseMapList(userTokens);

            //save after
            _repository.SaveList(records);

            // BLL tokens and returned records are paired by index, which relies on ReverseMapList
            // keeping the order and count.
            for (var i = 0; i < records.Count; i++)
            {
                if (records[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Null object returned from DAL after Save");
                }
                if (records[i].UserTokenId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Null id or default value id returned from DAL after Save");
                }

                // An existing id must come back unchanged, while a null id accepts the DAL value.
                // Example: Id 7 against record id 9 throws, and null against 9 becomes 9. Earlier
                // items keep their new ids when a later one throws.
                if (userTokens[i].Id.HasValue && userTokens[i].Id != records[i].UserTokenId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.NullResult,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                //assigns result of the transaction to the BLL object
                userTokens[i].Id = records[i].UserTokenId;
            }


        }

        /// <summary>
        /// Validates an entity to be saved
        /// </summary>
        /// <param name="userToken">UserToken to save</param>
        /// <returns>List of anomalies</returns>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(UserToken userToken)
        {
            return userToken.Validate(_modelAnomalyFactory);
        }

        /// <summary>
        /// Deletes an entity from the database
        /// </summary>
        /// <param name="userToken">The entity to delete</param>
        public void DeletePhysical(UserToken userToken)
        {
            Logger.Trace("Attempts to delete UserToken with id " + userToken?.Id);
            if (userToken == null)
                throw new ArgumentNullException(nameof(userToken));
            if (!userToken.Id.HasValue)
                throw new ArgumentException("Unable to delete UserToken object with primary key = null");

            // The record is reloaded by id, so only the id of the passed object matters, and a
            // missing row throws RequestedItemNotFound.
            var record = _repository.GetById(userToken.Id.Value);
            if (record == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.RequestedItemNotFound,
                    "The DAL object UserToken with Id " + userToken.Id + " does not exist");

            _repository.Delete(record);
            // The id is cleared after the delete, so deleting the same object again throws
            // ArgumentException.
            userToken.Id = null;
        }

        /// <summary>
        /// Deletes an entity from the database by PrimaryKey
        /// </summary>
        /// <param name="userTokenId">The entity to delete</param>
        public void DeletePhysical(long userTokenId)
        {
            // The stub carries only the id, which is enough because the overload above reloads the
            // record by id. Since the id is never null, this path can only fail on a missing row.
            var item = new UserToken {Id = userTokenId};
            DeletePhysical(item);
        }

        /// <summary>
        /// Deletes list of entities from the database
        /// </summary>
        /// <param name="userTokens">List of entities to delete</param>
        public void DeleteListPhysical(IList<UserToken> userTokens)
        {

            if (userTokens == null)
                throw new ArgumentNullException(nameof(userTokens));

            // The null-id check comes before the empty check, so an empty list returns quietly on
            // the next line.
            if (userTokens.Any(e => !e.Id.HasValue))
                throw new ArgumentException("Unable to delete UserToken object with primary key = null");

            if (!userTokens.Any()) return;

            Logger.Trace("Attempts to delete a list of " + userTokens.Count + " userTokens");

            // The records are mapped from the BLL tokens, not reloaded, so nothing confirms they
            // exist before DeleteList.
            var list = _mapper.ReverseMapList(userTokens);
            _repository.DeleteList(list);

            foreach (var userToken in userTokens)
            {
                userToken.Id = null;
            }
        }

        #endregion

        #region custom queries operations

        public string GenerateToken(User user, string tokenUsage)
        {
            // When user or user.Id is null, the method saves nothing and returns this empty
            // string.
            var token = string.Empty;
            if (user != null)
            {
                if (user.Id != null)
                {
                    Logger.Debug("Generating token for user id " + user.Id.Value);
                    var existsToken = false;
                    // Regenerates the value until the repository's GetByToken query returns no
                    // match, which keeps the new token distinct from any value that query can
                    // find.
                    do
                    {
                        token = StringGenerationTools.GenerateRandomString(50);
                        existsToken = _repository.GetByToken(token).Any();
                    } while (existsToken);

                    UserToken newToken = new UserToken
                    {
                        TokenValue = token,
                        UserId = user.Id.Value,
                        Usage = tokenUsage
                    };


                    // Disable the previous ones
                    IEnumerable<UserTokensRecord> records = _repository.GetByUserId(user.Id.Value);
                    // Every token returned by GetByUserId gets DateDisabled set to the current
                    // local time, including any that already had a disable date.
                    List<UserToken> tokenList = _mapper.MapList(records);
                    if (tokenList.Any())
                    {
                        foreach (UserToken userToken in tokenList)
                        {
                            userToken.DateDisabled = DateTime.Now;
                        }
                    }

                    // The new token has no id and is appended after the disabled ones, so one
                    // SaveList call updates the old tokens and inserts the new one. The id check
                    // in SaveList then accepts the DAL-assigned id for it.
                    tokenList.Add(newToken);

                    Logger.Debug($"Saving {tokenList.Count} tokens");
                    SaveList(tokenList);
                }
            }

            // The caller receives the plain token value, not the saved UserToken.
            return token;
        }

        public IEnumerable<UserToken> GetByToken(string token)
        {
            IEnumerable<UserTokensRecord> resulteSet = _repository.GetByToken(token);
            return _mapper.MapList(resulteSet);
        }

        public IEnumerable<UserToken> GetByTokenNoFilterDate(string token)
        {
            IEnumerable<UserTokensRecord> resulteSet = _repository.GetByTokenNoFilterDate(token);
            return _mapper.MapList(resulteSet);
        }

        public bool VerifyApiToken(string token)
        {
            // The results are re-filtered to an exact value match, no disable date and Usage equal
            // to "ApiAccess", and only the first match is used.
            UserToken result = GetByToken(token).FirstOrDefault(t =>
            {
                return t.TokenValue == token && !t.DateDisabled.HasValue && t.Usage == "ApiAccess";
            });
            if (result != null)
            {
                try
                {

                    // An exception from the user lookup or from LogUser is logged and turned into
                    // false, so callers only ever see a boolean.
                    User userToLog = _userService.GetById(result.UserId, false, false);
                    if (_authenticationManager.LogUser(userToLog, false))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Not possible set user in session with connection by api ");
                    return false; 
                }
            }
            else
            {
                // No matching active ApiAccess token means no login attempt is made.
                return false;
            }
        }

        #endregion
    }
}
