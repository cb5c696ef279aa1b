/*
 * Maps one decrypted API token into a grid row. Load converts both dates to the user's time zone
 * and translates the type label. The Formated properties render those times with the short "g"
 * pattern, or null when they are unset.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.APITokens;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserApiToken
{
    using CalreVik.BLL.Core.Utilities.DataTypes;
    using System;

    public class UserApiTokenGridViewModel
    {
        public long TokenId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public DateTime? CreationTime { get; set; }
        public string FormatedCreationTime => CreationTime?.ToString("g");
        public DateTime? ExpirationTime { get; set; }
        public string FormatedExpirationTime => ExpirationTime?.ToString("g");
        public bool Active { get; set; }

        public UserApiTokenGridViewModel()
        {
        }

        public void Load(DecryptApiTokenModel token, IUITranslationProvider uITranslationProvider)
        {
            var typeKey = token.Type.ToString().ToLower();

            // TokenId, CreationDate and ExpirationDate must be set, because .Value throws on null
            // and the controller then skips the row.
            TokenId = token.TokenId.Value;
            Name = token.TokenName;
            CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(token.CreationDate.Value);
            ExpirationTime = DataTypeConversionManager.ConvertToTimeZoneUser(token.ExpirationDate.Value);
            // Active reflects only the revoked flag, not whether ExpirationTime has passed.
            Active = !token.Revoked;
            Type = uITranslationProvider.GetLabel("Enum.EnumApiTokenTypes", typeKey);
        }
    }
}
