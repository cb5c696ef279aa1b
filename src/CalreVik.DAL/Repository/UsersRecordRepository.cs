/*
 * Reads users from the shared context by id or by login, and lists those not deleted. Each lookup
 * builds a predicate and hands it to the generic base. The class also overrides IncludesList to
 * give the base three related collections by name.
 */
using System;
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for Users_Record
    /// </summary>
    public class UsersRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, UsersRecord>, IUsersRecordRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public UsersRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Get By Id.
        /// </summary>
        /// <param name="id"></param>
        public UsersRecord GetById(System.Int64 id)
        {
            return this.GetFirst(e => e.UserId == id);
        }

        /// <summary>
        /// Get the user by his login
        /// </summary>
        public UsersRecord GetByLogin(string login, bool includeDeleted)
        {
            // The predicate is built with LinqKit so that a second condition can be added to it
            // below.
            var predicate = PredicateBuilder.New<UsersRecord>(e => e.Login == login);

            // Example: a user whose DeleteTime is set is found with includeDeleted true but not
            // with false.
            if (!includeDeleted)
            {
                predicate = predicate.And(e => e.DeleteTime == null);
            }

            // The one combined expression goes to the base, so both conditions are applied in the
            // same query.
            return this.GetFirst(predicate);
        }

        /// <summary>
        /// Retrieve all non deleted entities.
        /// </summary>
        public IList<UsersRecord> GetAllNonDeleted()
        {
            return base.GetAllNonDeleted<UsersRecord>();
        }

        protected override List<string> IncludesList() {
            // These names are plain strings, so renaming a navigation property on UsersRecord does
            // not update them and the compiler will not flag it.
            return new List<string>() { "UserSettings", "UserInUserGroups", "UserRoles" };
        }
    }
}
