/*
 * Immutable outcome of a forgot-password request. A call with only the result binds to the
 * one-argument constructor and leaves User null.
 */
namespace CalreVik.Front.BLL.Security.ForgotPassword
{
	public class UserPasswordForgotResult
	{
		public UserPasswordForgotResult(UserPasswordForgotResultEnum result)
		{
			Result = result;
		}

		public CalreVik.BLL.Core.Entities.Users.User User { get;  }
		
		public UserPasswordForgotResult(UserPasswordForgotResultEnum result, CalreVik.BLL.Core.Entities.Users.User user=null)
		{
			Result = result;
			User = user;
		}

		public UserPasswordForgotResultEnum Result { get;  }
	}
}
