/*
 * Validates a forgot-password token and then applies the new password. InitPassword looks the
 * token up, checks its age against the App_Security_ForgotPasswordTokenLifeTime setting, and
 * checks that its user exists and is enabled. UpdatePassword checks that the two password entries
 * match and re-runs InitPassword on the token carried in the incoming result. It continues only
 * when that check succeeds for the same user id. It then hashes and saves the password and stamps
 * DateUsage on the token.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using NLog;

namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    public class InitPasswordChangeService : IInitPasswordChangeService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserService _userService;
        private readonly IUserTokenService _userTokenService;
        private readonly IApplicationSettingService _applicationSettingService;
        private readonly IUserPasswordHashService _userPasswordHashService;

        public InitPasswordChangeService(
            IUserService userService, 
            IUserTokenService userTokenService, 
            IApplicationSettingService applicationSettingService, 
            IUserPasswordHashService userPasswordHashService)
        {
            _userService = userService;
            _userTokenService = userTokenService;
            _applicationSettingService = applicationSettingService;
            _userPasswordHashService = userPasswordHashService;
        }

        /// <summary>
        /// The returned result has UserId set only on Success; every other outcome sets just
        /// Result.
        /// </summary>
        public InitPasswordChangeResult InitPassword(string token)
        {
            Logger.Debug("Verify token and life token before changing password ");
            InitPasswordChangeResult initPasswordChangeResult = new InitPasswordChangeResult();
            // GetByToken yields a sequence, and only its first match is used.
            var userToken = _userTokenService.GetByToken(token).FirstOrDefault();
            if (userToken is not null)
            {
                // If the lifetime setting is missing, the result is Error before any age check is
                // made.
                var lifeTokenSetting = _applicationSettingService.GetByKey("App_Security_ForgotPasswordTokenLifeTime", false);
                if (lifeTokenSetting is null)
                {
                    initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Error;
                    return initPasswordChangeResult;
                }
                var timeNow = DateTime.UtcNow;

                // The token's age in minutes must be strictly below the setting, read as an
                // integer string. With a setting of "30", a 12-minute-old token passes, while a
                // 30- or 45-minute-old one is TokenExpired. A null CreationTime becomes
                // DateTime.MinValue, so the age is huge and the token counts as expired. A setting
                // that is not an integer string makes Convert.ToInt32 throw.
                if ((timeNow.Subtract(userToken.CreationTime.GetValueOrDefault()).TotalMinutes) <
                    Convert.ToInt32(lifeTokenSetting.GetStringValue()))
                {
                    var user = _userService.GetById(userToken.UserId, false, false);
                    // Success needs a user that was found, has an Id and has AccountEnabled set.
                    if (user is not null && user.Id is not null && user.AccountEnabled)
                    {
                        //user exist
                        initPasswordChangeResult.UserId = user.Id.Value;
                        initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Success;
                    }
                    else
                    {
                        //user doesnt exist
                        if(user is not null && !user.AccountEnabled)
                        {
                            initPasswordChangeResult.Result = InitPasswordChangeResultEnum.AccountDisabled;
                        }
                        else
                        {
                            initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
                        }
                        
                    }
                }
                else
                {
                    //token life time is expired 
                    initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokenExpired;
                }
            }
            else
            {
                //token not found
                initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokentIsNotValid;
            }
            return initPasswordChangeResult;
        }

        /// <summary>
        /// The incoming result is normally the one InitPassword produced, with TokenUser filled in
        /// by the caller. The returned result sets only Result and never carries a UserId.
        /// </summary>
        public InitPasswordChangeResult UpdatePassword(string password, string confirmPassword, InitPasswordChangeResult initPasswordChangeResultIn)
        {
            Logger.Debug("Verify password and confirme password");
            InitPasswordChangeResult initPasswordChangeResult = new InitPasswordChangeResult();
            if (initPasswordChangeResultIn.UserId != null)
            {
                var user = _userService.GetById(initPasswordChangeResultIn.UserId.Value, false, false);
                // A mismatch between the two entries is reported before the token is checked
                // again.
                if (password != confirmPassword)
                {
                    initPasswordChangeResult.Result = InitPasswordChangeResultEnum.PasswordNotEqualConfirmPassword;
                }
                else
                {
                    // A null TokenUser skips the check entirely, which leaves tokenCheck null.
                    var tokenCheck = initPasswordChangeResultIn.TokenUser is null ? null : InitPassword(initPasswordChangeResultIn.TokenUser);
                    // The token is re-validated here so that expiry or disabling since
                    // InitPassword is caught. The token must also still belong to the same user.
                    if (tokenCheck is null || tokenCheck.Result != InitPasswordChangeResultEnum.Success || tokenCheck.UserId != initPasswordChangeResultIn.UserId)
                    {
                        // A failed re-check passes its own code through, such as TokenExpired. A
                        // missing token, or one that succeeded for another user (say user 7 when
                        // the incoming UserId is 9), becomes TokentIsNotValid.
                        initPasswordChangeResult.Result = tokenCheck is not null && tokenCheck.Result != InitPasswordChangeResultEnum.Success
                            ? tokenCheck.Result
                            : InitPasswordChangeResultEnum.TokentIsNotValid;
                    }
                    else if (user is not null && user.Id is not null)
                    {

                        Logger.Debug("hash password user Id: {user.Id.Value}");
                        // Only the hash is stored, computed by the peppered hash service.
                        user.PasswordHash = _userPasswordHashService.ComputeHash(password);

                        user.ManageTrackingProperties(user.Id);
                        Logger.Debug($"save user:{user.Id.Value}");
                        _userService.Save(user);

                        Logger.Debug($"disabled usertoken for user Id :{user.Id.Value}");
                        // The user is already saved at this point. If the token lookup now finds
                        // nothing, the password stays changed even though the result is
                        // TokentIsNotValid.
                        var userToken = _userTokenService.GetByToken(initPasswordChangeResultIn.TokenUser).FirstOrDefault();
                        if (userToken is not null)
                        {
                            // DateUsage is stamped with local time, while the age check above uses
                            // UTC.
                            userToken.DateUsage = DateTime.Now;
                            _userTokenService.Save(userToken);
                            initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Success;
                        }
                        else
                        {
                            initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokentIsNotValid;
                        }

                    }
                    else
                    {
                        //user doesnt exist
                        initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
                    }
                }
            }
            else
            {
                //initPasswordChangeResultIn.UserId is null
                initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
            }
            return initPasswordChangeResult;

        }



    }
}
