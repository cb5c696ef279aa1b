using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Events;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using MoreLinq;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Security;

public class RoleService : IRoleService
{
    /// <summary>
    /// Key of the single cached collection that holds all non-deleted roles, indexed by id.
    /// </summary>
    private const string CacheableItemKey = "RolesCollectionKey";
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    private readonly CacheServiceIndexedList _cacheService;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly RolesRecordDALToBLLMapper _mapper;
    private readonly EntityEventsHub _entityEventsHub;
    private readonly IRolesRecordRepository _repository;

    public RoleService(CacheServiceIndexedList cacheService, IEntityModelErrorFactory modelAnomalyFactory, IRolesRecordRepository repository, RolesRecordDALToBLLMapper mapper, EntityEventsHub eventHub)
    {
        _cacheService = cacheService;
        _repository = repository;
        _mapper = mapper;
        _entityEventsHub = eventHub;
        _modelAnomalyFactory = modelAnomalyFactory;
    }

    /// <summary>
    /// Retrieves all roles from cache or database.
    /// </summary>
    /// <returns>A list of all Role objects.</returns>
    public IEnumerable<Role> GetAll() =>
        _cacheService.GetEnumerable(
            itemCollectionKey: CacheableItemKey,
            loadDataMethod: () => _repository.GetAllNonDeleted(),
            itemMapper: _mapper,
            keySelector: e => e.Id
        );

    /// <summary>
    /// Gets a Role by its ID, with optional forced reload from the database.
    /// </summary>
    /// <param name="id">The ID of the role to retrieve.</param>
    /// <param name="allowNonExisting">If true, returns null when not found instead of throwing an exception.</param>
    /// <param name="forceReload">If true, bypasses cache and reloads from database.</param>
    /// <returns>The Role object.</returns>
    public Role GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // A forced reload only refreshes the entry when the collection is already cached;
        // otherwise GetItem below fills the whole collection from the database anyway. A role
        // missing from the database is not removed from the cache here.
        if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
        {
            var foundItem = _repository.GetById(id);
            if(foundItem != null)
            {
                var reloadedItem = _mapper.Map(foundItem);
                _cacheService.AddOrUpdateItem(CacheableItemKey, reloadedItem.Id, reloadedItem);
            }
        }
        // With allowNonExisting false, an id absent from the collection makes this call fail
        // instead of returning null.
        return _cacheService.GetItem(
            itemCollectionKey: CacheableItemKey,
            loadDataMethod: () => _repository.GetAllNonDeleted(),
            itemMapper: _mapper,
            keySelector: e => e.Id,
            key: id,
            allowNonExisting: allowNonExisting
        );
    }

    /// <summary>
    /// Clears the cached role collection.
    /// </summary>
    public void ClearCache() => _cacheService.Cleanup(CacheableItemKey);

    /// <summary>
    /// Saves a role to the database. Validates before save and updates cache.
    /// </summary>
    /// <param name="role">The Role object to save.</param>
    /// <exception cref="DataValidationException">Thrown when validation fails.</exception>
    public void Save(Role role)
    {
        Logger.Trace("Attempts to save Role with id " + role.Id);
        // Read before saving, because the save assigns the id and IsNew would no longer report the
        // original state when the event is raised.
        bool isNew = role.IsNew;
        var errors = ValidateBeforeSave(role).ToList();
        if (errors.Any())
        {
            throw new DataValidationException(role.PrintableIdentifier, "The object can't be saved with its current values", errors);
        }

        var dalObject = _mapper.ReverseMap(role);
        _repository.Save(dalObject);
        // reassign the primary key to the BLL object
        role.Id = dalObject.RoleId;
        // A role flagged for logical deletion is still written through the repository first, then
        // dropped from the cache and detached by clearing its id. The flag is reset so a later
        // save of the same object is not treated as another delete.
        if (role.DeleteAtNextSave)
        {
            _cacheService.RemoveItem<long?, Role>(CacheableItemKey, role.Id);
            role.Id = null;
            role.DeleteAtNextSave = false;
            _entityEventsHub.OnParameterEntityChange(this, role, EntityChangeTypeEnum.LogicalDelete);
            return;
        }
        // Set again after the delete branch because that branch nulls the id; here the id still
        // holds the repository key.
        role.Id = dalObject.RoleId;
        _cacheService.AddOrUpdateItem(CacheableItemKey, role.Id, role);
        _entityEventsHub.OnParameterEntityChange(this, role, isNew ? EntityChangeTypeEnum.Create : EntityChangeTypeEnum.Update);
    }

    /// <summary>
    /// Saves multiple roles to the database. Validates each before save and updates cache.
    /// </summary>
    /// <param name="roles">The list of Role objects to save.</param>
    /// <exception cref="DataValidationException">Thrown when validation fails for any role.</exception>
    public void SaveList(IList<Role> roles)
    {
        // Every role is validated before any is written, so one invalid role stops the whole batch
        // with nothing saved.
        foreach (var role in roles)
        {
            var errors = ValidateBeforeSave(role).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(role.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }
        }

        var dalObjectList = _mapper.ReverseMapList(roles);
        _repository.SaveList(dalObjectList);
        // Loops over the DAL list, not the BLL list, and reads roles[i] at the same index, so both
        // lists must have the same length and order.
        for (var i = 0; i < dalObjectList.Count; i++)
        {
            var toSave = roles[i];
            var currentSavedObject = dalObjectList[i];

            // the current list entry should have the generated primary key or default if it exists
            if (currentSavedObject == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedError, "Null object returned from DAL after Save");
            if (currentSavedObject.RoleId == default)
                throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedError, "Null id or default value id returned from DAL after Save");
            // Only ids the caller already had are checked against the DAL result; new roles have
            // no id yet and simply take the generated one. This relies on the DAL list keeping the
            // order of the BLL list, since items are paired by index.
            if (toSave.Id.HasValue && (toSave.Id != currentSavedObject.RoleId))
                throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedError, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

            // Unlike Save, the batch path raises no change events, neither for deletes nor for
            // creates and updates.
            if (toSave.DeleteAtNextSave)
            {
                _cacheService.RemoveItem<long?, Role>(CacheableItemKey, toSave.Id);
                toSave.Id = null;
                toSave.DeleteAtNextSave = false;
                continue;
            }

            toSave.Id = currentSavedObject.RoleId;
            _cacheService.AddOrUpdateItem(CacheableItemKey, toSave.Id, toSave);
        }
    }

    /// <summary>
    /// Validates the role before saving.
    /// </summary>
    /// <param name="role">The Role to validate.</param>
    /// <returns>A list of validation errors.</returns>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(Role role)
    {
        return role.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// Deletes a role from the database.
    /// </summary>
    /// <param name="role">The Role object to delete.</param>
    /// <exception cref="ArgumentNullException">Thrown if role is null.</exception>
    /// <exception cref="ArgumentException">Thrown if role ID is null.</exception>
    /// <exception cref="TechnicalException">Thrown if role not found in database.</exception>
    public void DeletePhysical(Role role)
    {
        Logger.Trace("Attempts to delete Role with id " + role?.Id);
        if (role == null) throw new ArgumentNullException(nameof(role));
        if (!role.Id.HasValue) throw new ArgumentException("Unable to delete Role object with primary key = null");
        // first make sure the object actually exist in db
        var currentDalObject = _repository.GetById(role.Id.Value);
        if (currentDalObject == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFoundInDataStorage, "The DAL object Role with Id " + role.Id + " does not exist");

        _repository.Delete(currentDalObject);
        // The cache entry is removed only after the repository delete succeeds, so a failing
        // delete leaves the cache unchanged.
        _cacheService.RemoveItem<long?, Role>(CacheableItemKey, role.Id);
        role.Id = null;
        _entityEventsHub.OnParameterEntityChange(this, role, EntityChangeTypeEnum.Delete);
    }

    /// <summary>
    /// Deletes a role by its ID.
    /// </summary>
    /// <param name="roleId">The ID of the role to delete.</param>
    public void DeletePhysical(long roleId)
    {
        // Builds a role holding only the id; DeletePhysical then loads the stored row by that id,
        // so no other fields are needed.
        Role role = new Role { Id = roleId };
        DeletePhysical(role);
    }

    /// <summary>
    /// Deletes multiple roles from the database.
    /// </summary>
    /// <param name="roles">The list of Role objects to delete.</param>
    /// <exception cref="ArgumentNullException">Thrown if roles is null.</exception>
    /// <exception cref="ArgumentException">Thrown if any role ID is null.</exception>
    public void DeleteListPhysical(IList<Role> roles)
    {
        if (roles == null) throw new ArgumentNullException(nameof(roles));
        // Checked before the empty-list return, so a null roles list always throws, while an empty
        // one does nothing.
        if (roles.Any(e => e.Id == null)) throw new ArgumentException("Unable to delete Role object with primary key = null");
        if (!roles.Any()) return;
        Logger.Trace($"Attempts to delete a list of {roles.Count} roles");
        var dalObjectList = _mapper.ReverseMapList(roles);
        _repository.DeleteList(dalObjectList);
        foreach (var role in roles)
        {
            _cacheService.RemoveItem<long?, Role>(CacheableItemKey, role.Id);
            // Setting default on the nullable id clears it to null, as the single-role delete
            // does.
            role.Id = default;
            _entityEventsHub.OnParameterEntityChange(this, role, EntityChangeTypeEnum.Delete);
        }
    }

    /// <summary>
    /// Retrieves a Role by its name.
    /// </summary>
    /// <param name="roleName">The name of the role to retrieve.</param>
    /// <returns>The Role object, or null if not found.</returns>
    public Role? GetByName(string roleName)
    {
        // Returns the first cached role that matches, or null when there is none.
        return GetAll().FirstOrDefault(a => a.Is(roleName));
    }

    /// <summary>
    /// Retrieves all roles ordered by their label/name.
    /// </summary>
    /// <returns>An ordered list of all Role objects.</returns>
    public IEnumerable<Role> GetAllOrdered()
    {
        return GetAll().OrderBy(DefaultOrderer.LabelOrderer<Role>());
    }

    /// <summary>
    /// Determines whether the specified label already exists for a role, excluding the specified id.
    /// </summary>
    /// <param name="label">The label to check.</param>
    /// <param name="currentId">The id of the current role whose label we want to change.</param>
    /// <returns>True if the label already exists.</returns>
    public bool Exists(string label, long? currentId)
    {
        // A label counts as taken when it matches either the internal name or the display label of
        // another role, ignoring case. For example, "Admin" matches a role named "ADMIN". Passing
        // the role's own id leaves that role out of the check; with null no role is left out,
        // since a stored role's id is never null.
        return GetAll().Any(r =>
                (string.Equals(r.InternalName, label, StringComparison.OrdinalIgnoreCase) || string.Equals(r.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) &&
                r.Id != currentId
        );
    }
}
