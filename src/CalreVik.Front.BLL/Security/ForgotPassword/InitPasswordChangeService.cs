/*
 * Runs the second half of the forgot-password flow: InitPassword checks a reset token's existence,
 * age and owner, and UpdatePassword then stores the new password hash and marks the token used.
 * The caller carries state between the two calls in an InitPasswordChangeResult. InitPassword
 * never sets TokenUser, so the caller must copy the token into it before calling UpdatePassword.
 * Every path reports its outcome through the Result enum rather than by throwing.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using NLog;

namespace CalreVik.Front.BLL.Security.ForgotPassword
{
	/// <summary>
	/// Service de gestion de la procédure de changement  de mot de passe pour les utilisateurs
	/// </summary>
	public class InitPasswordChangeService : IInitPasswordChangeService
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger(); 
		private readonly IUserService _userService;
		private readonly IUserTokenService _userTokenService;
		private readonly IApplicationSettingService _applicationSettingService;
		private readonly IUserPasswordHashService _userPasswordHashService;

		/// <summary>
		/// Constructeur principal
		/// </summary>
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
		///  InitPassword func
		/// </summary>
		public InitPasswordChangeResult InitPassword(string token)
		{
			Logger.Debug("Verify token and life token before changing password ");
			InitPasswordChangeResult _initPasswordChangeResult = new InitPasswordChangeResult();
			// Only the first token record matching the value is used; no match leads to
			// TokentIsNotValid.
			var userToken = _userTokenService.GetByToken(token).FirstOrDefault();
			if (userToken != null)
			{
				var applicationSetting = _applicationSettingService.GetByKey(Contracts.Cache.SettingKeyConstants.App_Security_ForgotPasswordTokenLifeTime);
				if (applicationSetting == null)
				{
					_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Error; 
					// Pas de valeur active dans les settings, comportement impossible, on notifie l'utilisateur sur l'erreur
					return _initPasswordChangeResult;
				}

				DateTime nowDate = DateTime.UtcNow;
				// Elapsed minutes since creation must be strictly below the setting. With a
				// setting of "30", a token created 29.5 minutes ago passes and one created 30
				// minutes ago gives TokenExpired. A null CreationTime becomes DateTime.MinValue,
				// so such a token always counts as expired, and a non-numeric setting makes
				// Convert.ToInt32 throw.
				if (nowDate.Subtract(userToken.CreationTime.GetValueOrDefault()).TotalMinutes < Convert.ToInt32( applicationSetting.GetStringValue()))
				{
					var user = _userService.GetById(userToken.UserId,false,false);
					// An enabled user whose Id is null falls to the last branch and is reported as
					// UserDoesntExist, like a missing user.
					if (user != null && user.Id.HasValue && user.AccountEnabled)
					{
						_initPasswordChangeResult.UserId = user.Id.Value;
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Success;
					}
					else if (user != null && !user.AccountEnabled)
					{
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.AccountDisabled;
					}
					else {
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
					}
				}
				else
				{
					_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokenExpired;
				}
			}
			else
			{
				_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokentIsNotValid;
			}
			return _initPasswordChangeResult;
		}

		/// <summary>
		///  MAJ of User password func
		/// </summary>
		public InitPasswordChangeResult UpdatePassword(string password, string confirmPassword, InitPasswordChangeResult initPasswordChangeResultIn)
		{
			Logger.Debug("Verify password and confirme password");
			// The result is a fresh object, so on return only Result is set; UserId and TokenUser
			// from the input are not carried over.
			InitPasswordChangeResult _initPasswordChangeResult = new InitPasswordChangeResult();

			if (initPasswordChangeResultIn.UserId.HasValue)
			{
				var user = _userService.GetById(initPasswordChangeResultIn.UserId.Value, false, false);
				if (password != confirmPassword)
				{
					_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.PasswordNotEqualConfirmPassword;
				}
				else
				{
					// The token is fetched again rather than trusted from InitPassword. It must
					// still exist, belong to the same user and have no DateUsage, so a token
					// consumed by an earlier call is refused.
					var userTokenCurrent = _userTokenService.GetByToken(initPasswordChangeResultIn.TokenUser).FirstOrDefault();
					if (userTokenCurrent == null
						|| userTokenCurrent.UserId != initPasswordChangeResultIn.UserId.Value
						|| userTokenCurrent.DateUsage != null)
					{
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.TokentIsNotValid;
					}
					else if (user != null && user.Id.HasValue)
					{
						Logger.Debug($"hash password user Id: {user.Id.Value}");
						user.PasswordHash = _userPasswordHashService.ComputeHash(password);

						user.ManageTrackingProperties(user.Id);

						Logger.Debug($"save user:{user.Id.Value}");
						// The user is saved before the token is marked used. Setting DateUsage is
						// what makes the check above reject any later reuse of the same token.
						_userService.Save(user);
						Logger.Debug($"disabled usertoken for user Id :{user.Id.Value}");

						userTokenCurrent.DateUsage = DateTime.Now;
						_userTokenService.Save(userTokenCurrent);
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.Success;
					}
					else
					{
						_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
					}
				}
			}
			else
			{
				_initPasswordChangeResult.Result = InitPasswordChangeResultEnum.UserDoesntExist;
			}

			return _initPasswordChangeResult;
		}
	}
}
