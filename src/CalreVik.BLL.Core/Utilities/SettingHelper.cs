/*
 * Converts between longs and a comma-separated string, e.g. {3, 7} to "3,7" and back. Blank input
 * gives an empty list and empty entries are skipped.
 */
using CalreVik.Contracts.Constants.Meta;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Utilities
{
    public class SettingHelper
    {
        public string FromArray(IEnumerable<long> values)
        {
            return string.Join(",", values);
        }

        public IEnumerable<long> ToArray(string strValue)
        {
            if (!string.IsNullOrWhiteSpace(strValue))
                return strValue.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();

            return new List<long>();
        }
    }
}
