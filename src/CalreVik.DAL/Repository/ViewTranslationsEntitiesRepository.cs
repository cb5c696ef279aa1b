using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for View_TranslationsEntities
    /// </summary>
    public class ViewTranslationsEntitiesRepository : ReadDataRepositoryBase<CalreVik7Entities, View_TranslationsEntities>, IViewTranslationsEntitiesRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public ViewTranslationsEntitiesRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
    }
}
