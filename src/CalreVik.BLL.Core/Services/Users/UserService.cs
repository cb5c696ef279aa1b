using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Cache;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Services.Users
{
	public class UserService : IUserService
	{
		private readonly IUserInUserGroupService _userInUserGroupService;
		private readonly IUserSettingService _userSettingService;
		/// <summary>
		/// Every method reads and writes the one cached collection under this key, so ClearCache,
		/// Reload and the save and delete methods all act on the same list that GetAll returns.
		/// </summary>
		private const string CacheableItemKey = "UsersCollectionKey";
		private readonly CacheServiceIndexedList _cacheService;
		private readonly IEntityModelErrorFactory _modelAnomalyFactory;
		private readonly Mapping.DALToBLL.UsersRecordDALToBLLMapper _mapper;
		private readonly IUsersRecordRepository _repository;

		public UserService(
			CacheServiceIndexedList cacheService,
			IEntityModelErrorFactory modelAnomalyFactory,
			IUsersRecordRepository repository,
			Mapping.DALToBLL.UsersRecordDALToBLLMapper mapper,
			IUserSettingService userSettingService,
			IUserInUserGroupService userInUserGroupService)
		{
			_cacheService = cacheService;
			_repository = repository;
			_mapper = mapper;
			_modelAnomalyFactory = modelAnomalyFactory;
			_userSettingService = userSettingService;
			_userInUserGroupService = userInUserGroupService;
		}

		/// <summary>
		///		Retrieves all entities
		/// </summary>
		/// <returns></returns>
		public IEnumerable<User> GetAll()
		{
			// The collection is loaded from the repository only when it is not already cached, and
			// it is indexed by User.Id.
			return _cacheService.GetEnumerable<UsersRecord, User, long?>(
				CacheableItemKey,
				() => _repository.GetAll(),
				_mapper,
				e => e.Id);
		}
		/// <summary>
		///		Gets an entity by its primary key from cache
		/// </summary>
		/// <param name="id">Unique id</param>
		/// <returns>User BLL model item</returns>
		public User GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			// force reload of the item from database if required and update the cache
			if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
			{
				// Reload only runs when the collection is already cached. Otherwise GetItem below
				// loads the whole list from the repository anyway, so a single-row reload would
				// add nothing.
				Reload(id);
			}

			return _cacheService.GetItem<UsersRecord, User, long?>(
				CacheableItemKey,
				() => _repository.GetAll(),
				_mapper,
				e => e.Id,
				id,
				allowNonExisting);
		}
		/// <summary>
		///		Clears the cache dictionary
		///		Useful when we need to force reloading all the cache list
		/// </summary>
		public void ClearCache()
		{
			_cacheService.Cleanup(CacheableItemKey);
		}

		/// <summary>
		///		Saves the specified object
		/// </summary>
		/// <param name="user">Any Valid object</param>
		public void Save(User user)
		{
			// A logical delete skips validation, so a user flagged for deletion is written even if
			// its current values would fail the checks.
			if (!user.DeleteAtNextSave)
			{
				Logger.Trace("Attempts to save User with id " + user.Id);
				var validationErrors = ValidateBeforeSave(user).ToList();
				if (validationErrors.Any())
				{
					throw new DataValidationException(user.PrintableIdentifier,
						"The object can't be saved with its current values", validationErrors);
				}
			}
			else
			{
				Logger.Trace("Attempts to logical delete User with id " + user.Id);
			}

			var bindedDalItem = _mapper.ReverseMap(user);
			_repository.Save(bindedDalItem);

			// A logical delete stops here. The id, settings, group memberships and cache entry
			// stay as they were, and only the flag is reset.
			if (user.DeleteAtNextSave)
			{
				// Reinit the Delete at next save flag now we are sure we are at the logical delete stage
				user.DeleteAtNextSave = false;
				return;
			}

			// The id is taken from the saved record so that a new user has its generated key
			// before its settings and group links, which are keyed by that id, are saved.
			user.Id = bindedDalItem.UserId;

			// recursively save attached objects
			_userSettingService.ModifySettingsForUser(user.Id, user.SettingsCollection);

			// recursively save attached objects
			_userInUserGroupService.ModifyProfilesForUser(user.Id, user.UserInUserGroups);

			// The cache is updated last, so it is only updated once the record and its linked data
			// have been written.
			_cacheService.AddOrUpdateItem(CacheableItemKey, user.Id, user);
		}
		/// <summary>
		///		Saves a list of Users
		/// </summary>
		/// <param name="users">Any Valid list of User to save</param>
		public void SaveList(IList<User> users)
		{
			// Pre check: If any object could not be saved, none is saved
			foreach (var user in users.Where(u => !u.DeleteAtNextSave))
			{
				var validationErrors = ValidateBeforeSave(user).ToList();
				if (validationErrors.Any())
				{
					throw new DataValidationException(user.PrintableIdentifier,
						"The object can't be saved with its current values", validationErrors);
				}
			}
			// Every non-deleted user is validated before this point. One invalid user throws
			// before anything is written, so no user in the list is saved.
			List<UsersRecord> dalItems = _mapper.ReverseMapList(users);

			_repository.SaveList(dalItems);

			// Users and records are paired by index, so ReverseMapList must return one record per
			// user in the same order.
			for (var i = 0; i < dalItems.Count; ++i)
			{
				User user = users[i];
				UsersRecord dalUser = dalItems[i];

				if (dalUser == null)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.CacheDataIsIncoherent,
						"Null object returned from DAL after Save");
				}

				// An id of 0 means the repository did not give the record a key. Saving children
				// or caching under that id would corrupt the cache.
				if (dalUser.UserId == default(long))
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.CacheDataIsIncoherent,
						"Null id or default value id returned from DAL after Save");
				}

				// A null id marks a new user and accepts any generated key. An existing user must
				// get back its own key, or the list order no longer matches.
				if (user.Id != null && (user.Id != dalUser.UserId))
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.CacheDataIsIncoherent,
						"Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				if (user.DeleteAtNextSave)
				{
					// A deleted user keeps its id and is not cached again. Only the flag is
					// cleared, so a later Save of the same object does a normal save.
					user.DeleteAtNextSave = false;
					continue; // do not change the id
				}

				user.Id = dalUser.UserId;

				// recursively save attached objects
				_userSettingService.ModifySettingsForUser(user.Id, user.SettingsCollection);

				// recursively save attached objects
				_userInUserGroupService.ModifyProfilesForUser(user.Id, user.UserInUserGroups);

				_cacheService.AddOrUpdateItem(CacheableItemKey, user.Id, user);
			}
		}
		/// <summary>
		///		Validates the item for incoherencies before an attempt to save it
		/// </summary>
		/// <param name="user"></param>
		/// <returns>An enumerable of validation errors</returns>
		public IEnumerable<IEntityModelError> ValidateBeforeSave(User user)
		{
			return user.Validate(_modelAnomalyFactory);
		}
		/// <summary>
		///		Deletes the specified object Physically
		/// </summary>
		/// <param name="user">Any Valid object</param>
		public void DeletePhysical(User user)
		{
			Logger.Trace("Attempts to delete User with id " + user?.Id);
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}
			if (user.Id == null)
			{
				throw new ArgumentException("Unable to delete User object with primary key = null");
			}
			var dalItem = _mapper.ReverseMap(user);

			// Deleting linked items explicitly here to avoid relying on the database setup
			// The doubt is such that we don't know if the database would properly clean all linked entities

			// delete attached objects
			var allSettingsInCollectionForUser = _userSettingService.GetForUser(user.Id);
			_userSettingService.DeleteListPhysical(allSettingsInCollectionForUser);

			// delete attached objects
			var allProfilesCollectionForUser = _userInUserGroupService.GetForUser(user.Id);
			_userInUserGroupService.DeleteListPhysical(allProfilesCollectionForUser);

			if (dalItem == null)
			{
				throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotFound,
                    "The DAL object User with Id " + user.Id + " does not exist");
			}

			_repository.Delete(dalItem);
			_cacheService.RemoveItem<long?, User>(CacheableItemKey, user.Id);
			// The id is cleared so that the object now counts as new and cannot be deleted a
			// second time by mistake.
			user.Id = default(long?);
		}
		/// <summary>
		///		Deletes the specified object Physically by just specifying its primary key
		/// </summary>
		/// <param name="userId">The id of the User</param>
		public void DeletePhysical(long userId)
		{
			// The stub carries only the id. Linked rows are looked up by that id, and the record
			// is mapped from this stub rather than loaded.
			var user = new User { Id = userId };
			DeletePhysical(user);
		}
		/// <summary>
		///		Deletes a list of Users physically
		/// </summary>
		/// <param name="users">Any Valid list of User to save</param>
		public void DeleteListPhysical(IList<User> users)
		{
			if (users == null)
			{
				throw new ArgumentNullException("users");
			}
			if (users.Any(e => e.Id == null))
			{
				throw new ArgumentException("Unable to delete User object with primary key = null");
			}

			// A null list throws, but an empty list returns quietly. The null-id check above
			// passes trivially for an empty list.
			if (!users.Any()) return;
			Logger.Trace("Attempts to delete a list of " + users.Count + " users");
			// The records are mapped before the loop because the loop clears each user's id.
			// Mapping afterwards would lose the keys needed by DeleteList.
			List<UsersRecord> dalItems = _mapper.ReverseMapList(users);

			// we explicitly delete entities linked to each user
			foreach (var e in users)
			{
				// delete attached objects
				var allSettingsInCollectionForUser = _userSettingService.GetForUser(e.Id);
				_userSettingService.DeleteListPhysical(allSettingsInCollectionForUser);

				// delete attached objects
				var allProfilesCollectionForUser = _userInUserGroupService.GetForUser(e.Id);
				_userInUserGroupService.DeleteListPhysical(allProfilesCollectionForUser);

				// go ahead
				_cacheService.RemoveItem<long?, User>(CacheableItemKey, e.Id);
				e.Id = default(long?);
			}
			// The users are deleted in one call after all their linked rows, and the cache no
			// longer holds them at this point.
			_repository.DeleteList(dalItems);
		}

		// Specific functions


		/// <summary>
		///		Gets a user using its login. Login are unique.
		///		Login is case insensitive
		/// </summary>
		/// <param name="login"></param>
		/// <returns></returns>
		public User GetByLogin(string login)
		{
			if (string.IsNullOrWhiteSpace(login))
			{
				throw new ArgumentException("login");
			}

			// The lookup runs on the cached list. It returns null when no login matches, and the
			// first match in cache order when more than one does.
			var user = GetAll().FirstOrDefault(u =>
				string.Equals(u.Login, login, StringComparison.InvariantCultureIgnoreCase));
			return user;
		}
		/// <summary>
		///		Gets a user by its email
		///		Email is case insensitive
		/// </summary>
		/// <param name="email"></param>
		/// <returns></returns>
		public User GetByEmail(string email)
		{
			if (string.IsNullOrWhiteSpace(email))
			{
				throw new ArgumentException("email");
			}

			// Disabled accounts are never returned, even when their e-mail matches.
			var user = GetAll().FirstOrDefault(u =>
				string.Equals(u.Email, email, StringComparison.InvariantCultureIgnoreCase)
				&& u.AccountEnabled);
			return user;
		}
		/// <summary>
		///		Gets a user by its login and email
		/// </summary>
		/// <param name="login"></param>
		/// <param name="email"></param>
		/// <returns></returns>
		public User GetByLoginAndEmail(string login, string email)
		{
			if (string.IsNullOrWhiteSpace(login))
			{
				throw new ArgumentException("login");
			}
			if (string.IsNullOrWhiteSpace(login))
			{
				throw new ArgumentException("email");
			}

			var user = GetAll().FirstOrDefault(u =>
				string.Equals(u.Login, login, StringComparison.InvariantCultureIgnoreCase)
				&& string.Equals(u.Email, email, StringComparison.InvariantCultureIgnoreCase));
			return user;
		}

		/// <summary>
		///     Updates connection time of the user in the database.
		///     This is used to avoid written the user object too much frequently when handling
		///     logon requests. We don't want to call the Save function because it would trigger cache reloading
		///     at every request.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="time"></param>
		public void UpdateLastConnectionTime(User user, DateTime? time = null)
		{
			if (user.IsNew)
			{
				throw new TechnicalException(
					TechnicalExceptionCodesEnum.CacheDataIsIncoherent,
					"The user record must exist in database");
			}

			if (time == null)
			{
				// The default time is taken in UTC, so callers that pass a time should pass UTC
				// too.
				time = DateTime.UtcNow;
			}

			// The cached object is changed in place, and the database row is loaded and written on
			// its own. No validation runs, no linked data is saved and the cache is not refreshed.
			user.LastConnection = time;
			var dataItem = _repository.GetById(user.Id.GetValueOrThrow());
			dataItem.LastConnection = time;
			_repository.Save(dataItem);
		}
		/// <summary>
        /// Returns all enabled user in the system
        /// </summary>
        /// <returns></returns>
        public IEnumerable<User> GetAllActiveUsers()
        {
	        // The filter is lazy and is evaluated against the cache each time the result is
	        // enumerated.
	        return GetAll().Where(x => x.AccountEnabled);
        }
		/// <summary>
		/// Returns all not deleted users
		/// </summary>
		/// <returns></returns>
		public IEnumerable<User> GetAllNonDeleted()
		{
			return GetAll().Where(x => !x.IsDeleted);
		}
		/// <summary>
		/// Returns all users in alphabetical order
		/// </summary>
		/// <returns></returns>
		public IEnumerable<User> GetAllOrdered()
		{
			// Logins are sorted with the default string comparer, which depends on the current
			// culture, unlike the case-insensitive invariant lookups above.
			return GetAll().OrderBy(u => u.Login);
		}

		// Cache specific behaviors


		/// <summary>
		///		Forces an entity reload in cache
		/// </summary>
		/// <param name="userId">Any valid id</param>
		public void Reload(long userId)
		{
			// Retrieve item from database
			UsersRecord dalItem = _repository.GetById(userId);

			// Force cache reload
			if (dalItem != null)
			{
				// Retrieve db item >< map ><  cacheable object
				User bllItem = _mapper.Map(dalItem);

				// When the row no longer exists in the database, the stale cache entry is left in
				// place.
				_cacheService.AddOrUpdateItem(CacheableItemKey, bllItem.Id, bllItem);
			}
		}

		/// <summary>
		/// The only valid logger for the whole solution
		/// Deduce a new class logger using its full name.
		/// </summary>
		private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
	}
}
