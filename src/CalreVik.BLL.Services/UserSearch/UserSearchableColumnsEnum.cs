/*
 * Bit flags for user columns; All joins the four bits, 1|2|4|8 = 15.
 */
using System;

namespace CalreVik.BLL.Services.UserSearch
{
	[Flags]
	public enum UserSearchableColumnsEnum
	{
		Login = 1 << 0,
		Email = 1 << 1,
		FirstName = 1 << 2,
		LastName = 1 << 3,
		All = Login | Email | FirstName | LastName
	}
}
