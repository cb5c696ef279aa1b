/*
 * Groups the entities that use one field category under that category's label. The constructor
 * starts Entities as an empty list so callers can add to it at once.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
    public class EntitiesUsingFieldCategories
    {
        public EntitiesUsingFieldCategories()
        {
            Entities = new List<EntityWithFieldCategories>();
        }

        public string FieldCategoryLabel { get; set; }
        
        public List<EntityWithFieldCategories> Entities { get; set; }
    }
}
