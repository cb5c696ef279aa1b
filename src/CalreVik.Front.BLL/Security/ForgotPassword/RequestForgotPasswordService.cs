/*
 * Starts the forgot-password flow: the e-mail format is checked, the user is looked up by login
 * and e-mail together, and for an enabled account a reset token is generated and mailed through
 * UserForgotPasswordMailService. Every outcome maps to a UserPasswordForgotResultEnum value. Only
 * ArgumentException is turned into SomethingWentWrong; other exceptions reach the caller.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Contracts;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL.Security.Emailing;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using NLog;
using System.Net.Mail;

namespace CalreVik.Front.BLL.Security.ForgotPassword
{
	/// <summary>
	/// Service de gestion de la procédure de mot de passe oublié
	/// </summary>
	public class RequestForgotPasswordService : IRequestForgotPasswordService
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger(); 
		private readonly IUserService _userService;
		private readonly IUserTokenService _userTokenService;
		private readonly UserForgotPasswordMailService _mailService;
		
		/// <summary>
		/// Constructeur principal
		/// </summary>
		public RequestForgotPasswordService(
			IUserService userService,
			IUserTokenService userTokenService,
			UserForgotPasswordMailService mailService
			) 
		{
			_userService = userService;
			_userTokenService = userTokenService;
			_mailService = mailService;
		}

		

		public UserPasswordForgotResult RequestForgotPasswordFunction(string login, string email)
		{
			UserPasswordForgotResultEnum? resultAction = null;

			try
			{
				if (!EmailAddressTools.ValidEmailAddressByRegex(email))
				{
					resultAction = UserPasswordForgotResultEnum.BadformedEmail;
				}
				else
				{
					Logger.Info("Processing a forgot password mail request for " + email);

					// Login and e-mail must both match the same user; otherwise the request ends
					// as UserDoesntExist.
					var user = _userService.GetByLoginAndEmail(login, email);
					if (user != null && user.AccountEnabled)
					{
						// tokenValue is handed to CreateEmail as the specific object, which
						// UserForgotPasswordMailService expects to be the token string it turns
						// into the reset URL.
						var tokenValue =_userTokenService.GenerateToken(user,Contracts.Constants.User.UserTokensUsageKeys.ResetPassword);
						var body = _mailService.CreateEmail(user, Contracts.Constants.Mail.MailTemplateKeys.UserAccountForgotResetPassword, tokenValue);
						// A false return from SendEmail is reported as SomethingWentWrong, the
						// same value used for a caught ArgumentException.
						if (_mailService.SendEmail(user, body))
						{
							resultAction = UserPasswordForgotResultEnum.Success;
						}
						else
						{
							resultAction = UserPasswordForgotResultEnum.SomethingWentWrong;
						}
					}
					else if (user != null && !user.AccountEnabled)
					{
						resultAction = UserPasswordForgotResultEnum.AccountDisabled;
					}
					else {
						resultAction = UserPasswordForgotResultEnum.UserDoesntExist;
					}
				}

			}
			catch (ArgumentException e)
			{
				// Ne pas engloutir l'exception, elle permet de voir directement ce qui ne va pas
				Logger.Warn(e, "An error has happened during the Forgot password mail processing");
					resultAction = UserPasswordForgotResultEnum.SomethingWentWrong;
			}

			// Every path that reaches this line has set resultAction, so Value does not throw
			// here.
			return new UserPasswordForgotResult(resultAction.Value); 
		}
	}
}
