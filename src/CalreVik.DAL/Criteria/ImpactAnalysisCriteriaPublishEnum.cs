/*
 * Lists the three publish filters for impact analysis criteria: everything, only published, or
 * only unpublished.
 */
using CalreVik.DAL.Model;
using System.Linq.Expressions;
using LinqKit;
using CalreVik.Connectivity.Models;

namespace CalreVik.DAL.Criteria
{
    public enum ImpactAnalysisCriteriaPublishEnum
    {
        ALL = 0,
        OnlyPublished = 1,
        OnlyNotPublished = 2
    }

}
