/*
 * Seeds fifteen named contexts, each with a display order, through the injected context
 * operations. The records these calls return are not used.
 */
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding
{
    public class ContextSeeding : DataSeedingBase
    {
        private readonly IContextSeedingOperations _contextOperations;

        #region Dependency

        /// <summary>
        /// 70000 sits between DataTypeSeeding (60000) and AssociationParametersSeeding (85000) in
        /// Priority value.
        /// </summary>
        public override int Priority => 70000;

        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        #endregion

        #region Constructor

        public ContextSeeding(CalreVikContextProvider contextProvider, IContextSeedingOperations contextOperations) : base(contextProvider)
        {
            this._contextOperations = contextOperations;
        }

        #endregion


        #region Implementation of DataSeedingBase

        protected override void InnerExecute()
        {
            // Orders step by 10 from 10 to 170, except that no context gets 90 or 150. So 'Search'
            // at 80 is followed by 'Advanced Search' at 100, and 'API Search' at 140 is followed
            // by 'Data Marketplace Search' at 160.
            this._contextOperations.GetOrCreateContext("Portal", 10);
            this._contextOperations.GetOrCreateContext("Advanced Module", 20);
            this._contextOperations.GetOrCreateContext("Management", 30);
            this._contextOperations.GetOrCreateContext("Administration", 40);
            this._contextOperations.GetOrCreateContext("Import", 50);
            this._contextOperations.GetOrCreateContext("Impact Analysis", 60);
            this._contextOperations.GetOrCreateContext("Analysis Report", 70);
            this._contextOperations.GetOrCreateContext("Search", 80);
            this._contextOperations.GetOrCreateContext("Advanced Search", 100);
            this._contextOperations.GetOrCreateContext("Documentation", 110);
            this._contextOperations.GetOrCreateContext("API Read", 120);
            this._contextOperations.GetOrCreateContext("API Write", 130);
            this._contextOperations.GetOrCreateContext("API Search", 140);
            this._contextOperations.GetOrCreateContext("Data Marketplace Search", 160);
            this._contextOperations.GetOrCreateContext("Data Marketplace", 170);
        }

        #endregion
    }
}
