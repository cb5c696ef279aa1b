/*
 * Repository for ApplicationFeatureMenusRecord rows, which link features to menus. It looks one
 * link up by both ids, or lists links filtered by either or both ids, building the filter with
 * LinqKit.
 */
using System;
using System.Collections.Generic;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;
using LinqKit;

namespace CalreVik.DAL.Repository
{
    public class ApplicationFeatureMenusRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,ApplicationFeatureMenusRecord>
        , IApplicationFeatureMenusRecordRepository
    {
        public ApplicationFeatureMenusRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public ApplicationFeatureMenusRecord GetById(long id)
            => base.GetFirst(e => e.ApplicationFeatureMenuId == id);
        /// <summary>
        /// Both ids must match, so this finds the single link between one feature and one menu.
        /// </summary>
        public ApplicationFeatureMenusRecord GetAssociation(long featureId, long menuId)
            => base.GetFirst(e => e.ApplicationFeatureId == featureId && e.MenuId == menuId);
        public List<ApplicationFeatureMenusRecord> GetByFeatureIdOrMenuId(long? featureId, long? menuId)
        {
            // With neither id given there is no filter at all, so the call throws instead of
            // listing every link.
            if (!featureId.HasValue && !menuId.HasValue)
                throw new ArgumentNullException("At least one filter must be specified");

            // The predicate starts empty, and each And below adds one condition. For example,
            // featureId 5 with menuId null gives ApplicationFeatureId == 5. With both ids given, a
            // record must match both.
            var expr = PredicateBuilder.New<ApplicationFeatureMenusRecord>();
            if (featureId.HasValue)
                expr.And(afm => afm.ApplicationFeatureId == featureId);
            if (menuId.HasValue)
                expr.And(afm => afm.MenuId == menuId);
            
            return base.GetList(expr);
        }
    }
}
