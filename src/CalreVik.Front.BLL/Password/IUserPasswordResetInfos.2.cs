namespace CalreVik.Front.BLL.Password
{
	/// <summary>
	/// Model to pass user's new password and confirmation
	/// Also current password for security
	/// </summary>
	public interface IUserPasswordResetInfos
    {
        /// <summary>
        /// Current user's password
        /// </summary>
        string OldPassword { set; get; }

		/// <summary>
		/// New password
		/// </summary>
		string Password { set; get; }

		/// <summary>
		/// New password confirmation
		/// </summary>
		string ConfirmPassword { set; get; }
	}
}
