/*
 * Carries paging, sort and filter settings plus metadata ids for a list query; the id list starts
 * empty rather than null.
 */
using CalreVik.Framework.Criteria;
using System.Collections.Generic;

namespace CalreVik.DAL.Criteria;

public class FilterDTO
{
  public FilterDTO()
  {
    MetadataInstanceIds = new List<long>();
  }
  public int Take { get; set; }

  public int Skip { get; set; }

  public Framework.Criteria.SortCriteria.TelerikSort Sort { get; set; }

  public Framework.Criteria.FilterCriteria.TelerikFilter Filter { get; set; }

  public List<long> MetadataInstanceIds { get; set; }
}
