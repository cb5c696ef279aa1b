/*
 * Gives a test its own PostgreSQL database. The constructor creates it, optionally applies the
 * schema, and builds a context provider configured for it. Execute runs raw SQL inside it, and
 * Dispose drops it. Administrative statements connect to the existing calrevik database, because a
 * database cannot be created from inside itself or dropped while connected to it.
 */
using System;
using CalreVik.DAL.Migrations;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base.ConnectionStringResolver;
using CalreVik.Framework.DAL.Base.SettingResolver;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Options;
using Npgsql;

namespace CalreVik.Tests.Database
{
    /// <summary>
    /// A fresh database on the local PostgreSQL (role calrevik, as .ci/run sets it up), dropped at
    /// the end; contexts come from the real provider, configured for PostgreSQL.
    /// </summary>
    public sealed class PostgreSqlDatabase : IDisposable
    {
        private const string Server = "Host=localhost;Username=calrevik;Password=calrevik";
        /// <summary>
        /// A full GUID keeps names unique across concurrent runs, and the name is quoted in every
        /// statement.
        /// </summary>
        private readonly string _name = "calrevik_test_" + Guid.NewGuid().ToString("N");

        public PostgreSqlDatabase(bool applySchema)
        {
            // Creation and the commit setting come before anything connects, because a
            // database-level setting only applies to sessions opened after it.
            Run("calrevik", $"CREATE DATABASE \"{_name}\"");
            // A throwaway database: commits need not wait for the disk.
            Run("calrevik", $"ALTER DATABASE \"{_name}\" SET synchronous_commit = off");
            ConnectionString = $"{Server};Database={_name}";
            Configuration = new ApplicationConfigurationObject();
            var configuration = Configuration;
            // The connection string is registered under CalreVik7Entities, the context type the
            // tests request, and the provider setting selects PostgreSQL for the resolvers.
            configuration.ConnectionStrings.Add("CalreVik7Entities", ConnectionString);
            configuration.Settings.Add("DatabaseProvider", "PostgreSQL");
            var configurationProvider = new JsonConfigurationProvider(Options.Create(configuration));
            ContextProvider = new CalreVikContextProvider(new AppConfigurationConnectionStringResolver(configurationProvider),
                new AppConfigurationSettingResolver(configurationProvider));
            // When applySchema is false, the database is left empty.
            if (applySchema)
            {
                new DatabaseSchemaInitializer(ContextProvider).ApplySchema();
            }
        }

        public string ConnectionString { get; }

        public ApplicationConfigurationObject Configuration { get; }

        public CalreVikContextProvider ContextProvider { get; }

        public void Execute(string sql)
        {
            Run(_name, sql);
        }

        private static void Run(string database, string sql)
        {
            using var connection = new NpgsqlConnection($"{Server};Database={database}");
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            // WITH (FORCE) ends sessions still open on the database, such as pooled ones, so the
            // drop is not refused.
            Run("calrevik", $"DROP DATABASE IF EXISTS \"{_name}\" WITH (FORCE)");
        }
    }
}
