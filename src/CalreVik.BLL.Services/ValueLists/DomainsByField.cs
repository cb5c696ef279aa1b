/*
 * A plain data holder that pairs a single Field with the collection of Domain entries that go with
 * it.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.ValueLists {

    public class DomainsByField {
        public IEnumerable<Domain> Domains { get; set; }
        public Field Field { get; set; }
    }
}
