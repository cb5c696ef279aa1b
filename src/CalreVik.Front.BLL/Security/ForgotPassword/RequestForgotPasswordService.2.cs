/*
 * Handles a forgot-password request from a login and an email. The email is first checked against
 * a regex. The user is then looked up by both values, and for an enabled account a ResetPassword
 * token is generated and the reset mail is built and sent. Every outcome becomes one
 * UserPasswordForgotResultEnum value wrapped in a UserPasswordForgotResult.
 */
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Net.Tools;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using NLog;

namespace CalreVik.Front.BLL.Security.ForgotPassword
{
    public class RequestForgotPasswordService : IRequestForgotPasswordService
    {   
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IUserService _userService;       
        private readonly IUserTokenService _userTokenService;
        private readonly IUserForgotPasswordMailService _mailService;
        public RequestForgotPasswordService(IUserService userService,
            IUserTokenService userTokenService, 
            IUserForgotPasswordMailService mailService)
        {
            _userService = userService;
            _userTokenService = userTokenService;
            _mailService = mailService;
        }
        /// <summary>
        /// Each path assigns passwordForgotResultEnum, so the .Value at the end is never read from
        /// null. Only ArgumentException is caught; any other exception reaches the caller.
        /// </summary>
        public UserPasswordForgotResult RequestForgotPasswordFunction(string login, string email)
        {
            UserPasswordForgotResultEnum? passwordForgotResultEnum = null;
            try
            {
                //Validation of email field at first                        
                if (!EmailAddressTools.ValidEmailAddressByRegex(email))
                {
                    // A badly formed address returns BadformedEmail without any user lookup or
                    // logging of the address.
                    passwordForgotResultEnum = UserPasswordForgotResultEnum.BadformedEmail;
                }
                else
                {
                    Logger.Info("Processing a forgot password mail request for " + email);

                    // Both login and email must match the same user.
                    var user = _userService.GetByLoginAndEmail(login, email);
                    // The token is created before the mail, and CreateEmail must precede
                    // SendEmail, because the mail service keeps its built message between the two
                    // calls.
                    if (user != null && user.AccountEnabled)
                    {
                        //Création du token pour le lien
                        var token = _userTokenService.GenerateToken(user, "ResetPassword");
                        //Envoi du mail
                        _mailService.CreateEmail(user, token);
                        // A false from SendEmail becomes SomethingWentWrong, but the generated
                        // token is left in place.
                        if (_mailService.SendEmail())
                        {
                            passwordForgotResultEnum = UserPasswordForgotResultEnum.Success;
                        }
                        else
                        {
                            passwordForgotResultEnum = UserPasswordForgotResultEnum.SomethingWentWrong;
                        }
                    }
                    else
                    {
                        //account is null or disabled
                        if(user is not null && !user.AccountEnabled)
                        {
                            passwordForgotResultEnum = UserPasswordForgotResultEnum.AccountDisabled;
                        }
                        else
                        {
                            passwordForgotResultEnum = UserPasswordForgotResultEnum.UserDoesntExist;                            
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                // Argument errors from validation, lookup, token generation or mailing all end
                // here as SomethingWentWrong.
                Logger.Warn(ex, "An error has happened during the Forgot password mail processing");
                passwordForgotResultEnum = UserPasswordForgotResultEnum.SomethingWentWrong;
            }
            return new UserPasswordForgotResult(passwordForgotResultEnum.Value);
        }
    }
}
