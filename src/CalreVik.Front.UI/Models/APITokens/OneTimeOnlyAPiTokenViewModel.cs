/*
 * Holds an API token shown to the user with its name and creation date, and works out the expiry
 * from those values. With ExtensionUsage the token never expires; otherwise it expires two years
 * after creation. The expiry is formatted for display after passing through
 * DataTypeConversionManager.ConvertToTimeZoneUser.
 */
using CalreVik.BLL.Core.Utilities.DataTypes;
using System;

namespace CalreVik.Front.UI.Models.APITokens
{
    public class OneTimeOnlyAPiTokenViewModel
    {
        public String TokenName
        {
            get;
            set;
        }

        public DateTime CreationDate
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on every read and never stored. A creation on a leap day lands on the last day
        /// of February two years later, because AddYears clamps the day.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                if (this.ExtensionUsage)
                {
                    return DateTime.MaxValue;
                }
                else
                {
                    return this.CreationDate.AddYears(2);
                }
            }
        }

        public String FormatedExpirationDate
        {
            get
            {
                // "g" is the .NET general short date and short time pattern of the current
                // culture.
                return DataTypeConversionManager.ConvertToTimeZoneUser(this.ExpirationDate).Value.ToString("g");
            }
        }

        public String ApiToken
        {
            get;
            set;
        }

        public bool ExtensionUsage
        {
            get;
            set;
        }
    }
}
