using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Mapping.DALToBLL.Users;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Users;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Users;

/// <summary>
/// Domain service for transverse apiTokens
/// </summary>
public class ApiTokenService : IApiTokenService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly ApiTokensRecordDALToBLLMapper _mapper;

    private readonly IApiTokensRecordRepository _repository;

    private readonly IEntityModelErrorFactory _modelAnomalyFactory;

    /// <summary>
    /// Constructor
    /// </summary>
    public ApiTokenService(IApiTokensRecordRepository repository, ApiTokensRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
    {
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    /// <summary>
    /// Retrieves all the apiTokens that exist
    /// </summary>
    public IEnumerable<ApiToken> GetAll()
    {
        IList<ApiTokensRecord> entities = _repository.GetAll();
        return _mapper.MapList(entities);
    }

    /// <summary>
    /// Retrieves an apiTokens by its id
    /// </summary>
    public ApiToken GetById(long id, bool allowNonExisting = true)
    {
        ApiTokensRecord entity = _repository.GetById(id);
        if (entity == null)
        {
            if (!allowNonExisting)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceEntityDoesNotExist, "The ApiToken entity with id " + id + " does not exists");
            }
            return null;
        }

        return _mapper.Map(entity);
    }

    /// <summary>
    /// Ids are queried in chunks of 2000 so each Contains filter stays bounded in size; an empty
    /// input yields an empty list.
    /// </summary>
    public List<ApiToken> GetByIds(List<long> apiTokenIds)
    {
        var repositoryList = new List<ApiTokensRecord>();

        foreach (List<long> ids in IEnumerableTools.SplitList(apiTokenIds, SettingConsts.MaximumElementsForCriteria))
        {
            repositoryList.AddRange(_repository.GetList(e => ids.Contains(e.TokenId), null));
        }

        return _mapper.MapList(repositoryList);
    }

    /// <summary>
    /// Gets all API token for the specified user
    /// </summary>
    public List<ApiToken> GetAllForUser(long userId, bool includeExpired = false, bool includeRevoked = false, bool includeExtensionUsage = false)
    {
        // Expired and revoked tokens are left out unless asked for; filtering is done by the
        // repository.
        IEnumerable<ApiTokensRecord> tokens = _repository.GetByUserId(userId, includeExpired, includeRevoked, includeExtensionUsage);
        return _mapper.MapList(tokens);
    }

    /// <summary>
    /// Saves an apiToken, new or that has been changed already in the BLL.
    /// </summary>
    public void Save(ApiToken apiToken)
    {
        Logger.Trace("Attempts to save ApiToken with id " + apiToken.Id);

        // no physical save if validation throws anomalies
        List<IEntityModelError> anomalies = ValidateBeforeSave(apiToken).ToList();
        if (anomalies.Any())
        {
            throw new DataValidationException(apiToken.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
        }

        ApiTokensRecord entity = _mapper.ReverseMap(apiToken);

        _repository.Save(entity);
        // The id assigned by the repository is copied back so a second Save updates instead of
        // inserting again.
        apiToken.Id = entity.TokenId;
    }

    public void SaveList(IList<ApiToken> apiTokens)
    {
        // All tokens are validated first; one failure aborts the batch before any write. Unlike
        // value lists, no item is skipped as marked for deletion.
        foreach (ApiToken apiToken in apiTokens)
        {
            List<IEntityModelError> anomalies = ValidateBeforeSave(apiToken).ToList();
            if (anomalies.Any())
            {
                throw new DataValidationException(apiToken.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
            }
        }

        List<ApiTokensRecord> entities = _mapper.ReverseMapList(apiTokens);

        _repository.SaveList(entities);

        // Returned records are paired with inputs by index, so the repository must keep order and
        // count.
        for (int i = 0; i < entities.Count; i++)
        {
            if (entities[i] == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned, "Null object returned from DAL after Save");
            }

            // A 0 id means no key was assigned, so it is not copied onto the token.
            if (entities[i].TokenId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned, "Null id or default value id returned from DAL after Save");
            }

            // A differing existing id shows the positional pairing is broken, so ids are not
            // reassigned.
            if (apiTokens[i].Id != null && apiTokens[i].Id != entities[i].TokenId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceSaveNullReturned,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            apiTokens[i].Id = entities[i].TokenId;
        }
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(ApiToken apiToken)
    {
        return apiToken.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// Actually delete from physical memory a ApiToken from DAL, if a user property (the most common one) holds a reference to a deleted entity, it will not notice
    /// Any use of this method implies that you also delete all references to the ApiToken elsewhere
    /// </summary>
    public void DeletePhysical(ApiToken apiToken)
    {
        Logger.Trace("Attempts to delete ApiToken with id " + apiToken?.Id);
        if (apiToken == null)
        {
            throw new ArgumentNullException(nameof(apiToken));
        }

        if (apiToken.Id == null)
        {
            throw new ArgumentException("Unable to delete ApiToken object with primary key = null");
        }

        // Loaded first so a missing id surfaces as PersistenceEntityDoesNotExist instead of a
        // silent no-op delete.
        ApiTokensRecord entity = _repository.GetById(apiToken.Id.Value);
        if (entity == null)
        {
            throw new TechnicalException(TechnicalExceptionCodesEnum.PersistenceEntityDoesNotExist, "The DAL object ApiToken with Id " + apiToken.Id + " does not exist");
        }

        _repository.Delete(entity);
        apiToken.Id = null; // Not necessary, but just in case the programmer lost the track of the BLL object and tries to save it again
    }

    /// <summary>
    /// Deletes physically the specified APi token without having to specify any reference to a BLL entity.
    /// </summary>
    public void DeletePhysical(long apiTokenId)
    {
        // A bare token carrying only the id is enough, since DeletePhysical reloads the record by
        // id.
        var apiToken = new ApiToken { Id = apiTokenId };
        DeletePhysical(apiToken);
    }

    /// <summary>
    /// Efficiently deletes a list of ApiTokens without loading them.
    /// </summary>
    public void DeleteListPhysical(IList<ApiToken> apiTokens)
    {
        if (apiTokens == null)
        {
            throw new ArgumentNullException(nameof(apiTokens));
        }

        // Runs before the empty check; any token without an id rejects the whole list and nothing
        // is deleted.
        if (apiTokens.Any(e => e.Id == null))
        {
            throw new ArgumentException("Unable to delete ApiToken object with primary key = null");
        }

        if (!apiTokens.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + apiTokens.Count + " apiTokens");
        // Records are mapped straight from the BLL tokens without loading them, so ids missing
        // from the store are not reported here.
        List<ApiTokensRecord> entities = _mapper.ReverseMapList(apiTokens);
        _repository.DeleteList(entities);
        foreach (ApiToken apiToken in apiTokens)
        {
            apiToken.Id = null; // Not necessary, but just in case the programmer lost the track of the BLL list and tries to save it again
        }
    }
}
