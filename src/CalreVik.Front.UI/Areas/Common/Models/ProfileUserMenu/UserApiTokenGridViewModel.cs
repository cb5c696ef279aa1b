/*
 * Flattens a decrypted API token into one grid row. Load copies the id and name, converts the
 * creation and expiration dates to the user's time zone, derives Active from the revoked flag and
 * resolves a translated type label.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.APITokens;
using System;

namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;

public class UserApiTokenGridViewModel
{
    public long TokenId { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }

    public DateTime? CreationTime { get; set; }
    public string FormatedCreationTime
    {
        get
        {
            // "g" is the current culture's short date plus short time; an unset date yields null.
            return CreationTime?.ToString("g");
        }
    }
    public DateTime? ExpirationTime { get; set; }
    public string FormatedExpirationTime {
        get
        {
            return ExpirationTime?.ToString("g");
        }
    }
    public bool Active { get; set; }


    public UserApiTokenGridViewModel()
    {
    }

    public void Load(DecryptApiTokenModel token, IUITranslationProvider uITranslationProvider)
    {
        // TokenId, CreationDate and ExpirationDate must be set, because Value on an empty nullable
        // throws.
        TokenId = token.TokenId!.Value;
        Name = token.TokenName;
        CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(token.CreationDate!.Value);
        ExpirationTime = DataTypeConversionManager.ConvertToTimeZoneUser(token.ExpirationDate!.Value);
        Active = !token.Revoked;
        // The type's string form is lowercased to form the key looked up under
        // Enum.EnumApiTokenTypes.
        var type = token.Type.ToString().ToLower();
        Type = uITranslationProvider.GetLabel("Enum.EnumApiTokenTypes", type, null);
    }
}
