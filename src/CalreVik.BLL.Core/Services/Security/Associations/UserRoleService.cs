namespace CalreVik.BLL.Core.Services.Security.Associations
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using CalreVik.BLL.Core.Entities.Security;
  using CalreVik.BLL.Core.Entities.Security.Associations;
  using CalreVik.BLL.Core.Mapping.DALToBLL;
  using CalreVik.BLL.Core.ModelValidation;
  using CalreVik.BLL.Core.Services.Abstractions;
  using CalreVik.DAL.Model;
  using CalreVik.DAL.Repository.Abstractions;
  using CalreVik.Framework.Cache;
  using CalreVik.Framework.Exceptions.Functional;
  using CalreVik.Framework.Exceptions.Technical;
  using CalreVik.Framework.ModelValidation;

  using NLog;

  /// <summary>
  /// Service that manages the <see cref="UserRole"/> logic.
  /// </summary>
  /// <seealso cref="IUserRoleService"/>
  public class UserRoleService : IUserRoleService
  {
    /// <summary>
    /// The logger instance
    /// </summary>
    private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The cache service
    /// </summary>
    private readonly CacheServiceIndexedList _cacheService;

    /// <summary>
    /// The model anomaly factory
    /// </summary> 
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;

    /// <summary>
    /// The mapper
    /// </summary>
    private readonly UserRolesRecordDALToBLLMapper _mapper;

    /// <summary>
    /// The repository
    /// </summary>
    private readonly IUserRolesRecordRepository _repository;

    /// <summary>
    /// The cacheable item key
    /// </summary>
    private const string CacheableItemKey = "UserRolesCollectionKey";

    /// <summary>
    /// Initializes a new instance of the <see cref="UserRoleService"/> class.
    /// </summary>
    /// <param name="cacheService">The cache service.</param>
    /// <param name="modelAnomalyFactory">The model anomaly factory.</param>
    /// <param name="repository">The repository.</param>
    /// <param name="mapper">The mapper.</param>
    public UserRoleService(
      CacheServiceIndexedList cacheService,
      IEntityModelErrorFactory modelAnomalyFactory,
      IUserRolesRecordRepository repository,
      UserRolesRecordDALToBLLMapper mapper)
    {
      this._cacheService = cacheService;
      this._repository = repository;
      this._mapper = mapper;
      this._modelAnomalyFactory = modelAnomalyFactory;
    }

    /// <summary>
    /// Gets all items.
    /// </summary>
    /// <returns><see cref="IEnumerable{T}"/> of all items</returns>
    public IEnumerable<UserRole> GetAll()
    {
      return this._cacheService.GetEnumerable(
          CacheableItemKey,
          () => this._repository.GetAll(),
          this._mapper,
          e => e.Id);
    }

    /// <summary>
    /// Gets the user roles for a specified role.
    /// </summary>
    /// <param name="id">The role id.</param>
    /// <remarks>
    /// Cannot use the Cacehservice since here only a part of the elements is queried
    /// </remarks>
    /// <returns><see cref="IEnumerable{T}"/> of the user roles for the role</returns>
    public IEnumerable<UserRole> GetByRoleId(long id)
    {
      // Reads straight from the repository, so the result skips the cache and can differ from it.
      return this._mapper.MapList(this._repository.GetByRoleId(id));
    }

    /// <summary>
    /// Gets an item by its primary key
    /// </summary>
    /// <param name="id">The object's id.</param>
    /// <param name="allowNonExisting">Does not throw an exception if the id is not found.</param>
    /// <returns><see cref="UserRole"/> or null if non existing and allowed.</returns> 
    public UserRole GetById(long id, bool allowNonExisting = false)
    {
      return
          this._cacheService.GetItem(
              CacheableItemKey,
              () => this._repository.GetAll(),
              this._mapper,
              e => e.Id,
              id,
              allowNonExisting);
    }

    /// <summary>
    /// Gets a list of user roles for a corresponding user id.
    /// </summary>
    /// <param name="userId">The unique id of the user</param>
    /// <returns>A list of user roles</returns>
    public IEnumerable<UserRole> GetForUser(long? userId)
    {
      // Filters the cached full set, and the result is materialized. A null userId matches only
      // assignments whose UserId is null.
      return this.GetAll().Where(s => s.UserId == userId).ToList();
    }

    /// <summary>
    /// Gets the user roles for a particular domain
    /// </summary>
    /// <param name="domainId">The unique identifier of the domain</param>
    /// <returns>The list of user roles, or an empty list of none exists</returns>
    public IEnumerable<UserRole> GetForDomain(long? domainId)
    {
      // A null domainId matches only assignments that have no domain.
      return this.GetAll().Where(ur => ur.DomainId == domainId).ToList();
    }

    /// <summary>
    /// Removes duplicate user roles
    /// </summary>
    /// <param name="userRoles">A list of user roles</param>
    /// <returns>A filtered list of user roles</returns>
    public List<UserRole> RemoveDuplicatesUserRoles(List<UserRole> userRoles)
    {
      // Each candidate is compared against the whole cached set, and GetAll is called again for
      // every candidate, so the cost grows with input size times cache size. Only duplicates of
      // stored assignments are dropped; two equal items within the input list both stay.
      return userRoles.Where(x => !this.GetAll().Any(y => y.RoleId == x.RoleId && y.DomainId == x.DomainId && y.UserId == x.UserId)).ToList();
    }

    /// <summary>
    /// Gets the roles based on user role ids
    /// </summary>
    /// <param name="userRoleIds">A list of user role ids</param>
    /// <returns>A list of roles ids</returns>
    public IEnumerable<long> GetRolesIds(IEnumerable<long> userRoleIds)
    {
      // Items without an Id are skipped, but RoleId.Value throws if a matching item has no RoleId.
      // The query is deferred, so it runs, and may throw, only when the caller enumerates it.
      return this.GetAll().Where(x => x.Id.HasValue && userRoleIds.Contains(x.Id.Value)).Select(c => c.RoleId.Value);
    }

    /// <summary>
    /// Explicit cache cleanup mechanism.
    /// </summary>
    public void ClearCache()
    {
      this._cacheService.Cleanup(CacheableItemKey);
    }

    public void Save(UserRole userRole)
    {
      Logger.Trace("Attempts to save UserRole with id " + userRole.Id);

      var anomalies = this.ValidateBeforeSave(userRole).ToList();
      if (anomalies.Any())
      {
        throw new DataValidationException(userRole.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
      }

      var foreignObject = this._mapper.ReverseMap(userRole);
      this._repository.Save(foreignObject);
      // Copies the id the repository assigned back to the BLL object before caching, so new items
      // are cached under their real key and not under null.
      userRole.Id = foreignObject.UserRoleId;
      // Keeps the shared cache in line with storage without reloading the full collection.
      this._cacheService.AddOrUpdateItem(CacheableItemKey, userRole.Id, userRole);
    }

    public void SaveList(IList<UserRole> userRoles)
    {
      // Every item is validated before any is written. One invalid item stops the whole batch with
      // nothing saved.
      foreach (UserRole bllObject in userRoles)
      {
        var anomalies = this.ValidateBeforeSave(bllObject).ToList();
        if (anomalies.Any())
        {
          throw new DataValidationException(bllObject.PrintableIdentifier, "The object can't be saved with its current values", anomalies);
        }
      }

      var foreignList = this._mapper.ReverseMapList(userRoles);
      this._repository.SaveList(foreignList);
      // The DAL list is matched to the BLL list by index, so the repository must return its
      // records in the same order and count as the input.
      for (int i = 0; i < foreignList.Count; i++)
      {
        UserRole bllObject = userRoles[i];
        UserRolesRecord foreignObject = foreignList[i];

        if (foreignObject == null)
        {
          throw new TechnicalException(TechnicalExceptionCodesEnum.OperationFailed, "Null object returned from DAL after Save");
        }
        else if (foreignObject.UserRoleId == 0 /*default value*/)
        {
          throw new TechnicalException(TechnicalExceptionCodesEnum.OperationFailed, "Null id or default value id returned from DAL after Save");
        }
        else if (bllObject.Id != null && bllObject.Id != foreignObject.UserRoleId)
        {
          throw new TechnicalException(TechnicalExceptionCodesEnum.OperationFailed, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
        }

        // The cache is updated only after the checks pass, so an item that fails a check does not
        // reach the cache. Earlier items in the loop are already cached and persisted by then.
        bllObject.Id = foreignObject.UserRoleId;
        this._cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
      }
    }

    /// <summary>
    /// Validates the data contained in an entity using a set of rules specific to a type of operation, returning a list of anomalies
    /// </summary>
    /// <param name="userRole">The entity to be validated</param>
    /// <returns>A list of anomalies or empty list</returns>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(UserRole userRole)
    {
      return userRole.Validate(this._modelAnomalyFactory);
    }

    public void DeletePhysical(UserRole userRole)
    {
      // The null-conditional operator keeps the trace from throwing before the null check below
      // runs.
      Logger.Trace("Attempts to delete UserRole with id " + userRole?.Id);
      if (userRole == null)
      {
        throw new ArgumentNullException("userRole");
      }
      else if (userRole.Id == null)
      {
        throw new ArgumentException("Unable to delete UserRole object with primary key = null");
      }

      // Loads the stored record so that the repository deletes its own entity and not one rebuilt
      // from the BLL object. An unknown id throws instead of passing silently.
      var foreignObject = this._repository.GetById(userRole.Id.Value);
      if (foreignObject == null)
      {
        throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectStateInvalid, "The DAL object UserRole with Id " + userRole.Id + " does not exist");
      }

      this._repository.Delete(foreignObject);
      this._cacheService.RemoveItem<long?, UserRole>(CacheableItemKey, userRole.Id);
      // Clears the id once the item is deleted, so the same object is later treated as new.
      userRole.Id = null;
    }

    public void DeleteListPhysical(IList<UserRole> userRoles)
    {
      if (userRoles == null)
      {
        throw new ArgumentNullException("userRoles");
      }
      else if (userRoles.Any(e => e.Id == null))
      {
        throw new ArgumentException("Unable to delete UserRole object with primary key = null");
      }
      else if (!userRoles.Any())
      {
        return;
      }

      Logger.Trace("Attempts to delete a list of " + userRoles.Count + " userRoles");
      var foreignList = this._mapper.ReverseMapList(userRoles);
      // The whole list is deleted before any cache entry is removed. If the delete throws, the
      // cache and ids stay as they were.
      this._repository.DeleteList(foreignList);

      foreach (UserRole userRole in userRoles)
      {
        this._cacheService.RemoveItem<long?, UserRole>(CacheableItemKey, userRole.Id);
        userRole.Id = null;
      }
    }

    public List<long> GetUserIdsForRoleDomain(long roleId, long domainId)
    {
      // UserId.Value throws if a matching assignment has no user. The list is empty when no
      // assignment has this role and domain pair.
      var userRoles = this.GetAll().Where(r=>r.RoleId == roleId && r.DomainId == domainId).Select(x=>x.UserId.Value)
                                                                                                                    .ToList();
      return userRoles;
    }
  }
}
