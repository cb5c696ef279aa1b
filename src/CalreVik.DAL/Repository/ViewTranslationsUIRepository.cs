using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6;
using System.Linq.Expressions;
using LinqKit;


namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Repository for View_TranslationsUI
    /// </summary>
    public class ViewTranslationsUIRepository : ReadDataRepositoryBase<CalreVik7Entities, View_TranslationsUI>, IViewTranslationsUIRepository
    {
        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="contextProvider"></param>
        public ViewTranslationsUIRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
    }
}
