/*
 * Carries an operation's outcome enum value and, when the operation provides one, the related
 * field domain property record.
 */
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.BLL.Services.ValueLists.FieldDomainProperties
{
    public class FieldDomainPropertiesResult
    {
        public FieldDomainProperty? FieldDomainProperty { get; set; }

        public FieldDomainPropertiesResultEnum FieldDomainPropertiesResultEnum { get; set; }
    }
}
