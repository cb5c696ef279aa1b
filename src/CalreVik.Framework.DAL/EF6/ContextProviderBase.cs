/*
 * Base for providers that hand out DbContext instances. Derived classes implement
 * GetContextInstance and use the protected helpers, which pass straight through to the injected
 * connection-string and setting resolvers.
 */
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.DAL.Base.SettingResolver;
using Microsoft.EntityFrameworkCore;

namespace CalreVik.Framework.DAL.EF6
{
    public abstract class ContextProviderBase : IContextProvider
    {
        readonly IConnectionStringResolver _connectionStringResolver;
        readonly ISettingResolver _settingResolver;
        string _connectionString;

        public ContextProviderBase(IConnectionStringResolver connectionStringResolver, ISettingResolver settingResolver)
        {
            _connectionStringResolver = connectionStringResolver;
            _settingResolver = settingResolver;
        }

        public abstract TContext GetContextInstance<TContext>() where TContext : DbContext, new();

        /// <summary>
        /// The first non-null string resolved is kept in _connectionString for the life of the
        /// instance, so later calls return it whatever connectionName they pass. A null result is
        /// not kept and is resolved again on the next call.
        /// </summary>
        protected string ResolveConnectionString(string connectionName)
        {
            if (_connectionString == null)
                _connectionString = _connectionStringResolver.Resolve(connectionName);

            return _connectionString;
        }

        protected int ResolveTimeoutEntityFrameworkRequest()
        {
            return _settingResolver.ResolveTimeoutEntityFrameworkRequest();
        }

        protected string ResolveDatabaseProvider()
        {
            return _settingResolver.ResolveDatabaseProvider();
        }
    }
}
