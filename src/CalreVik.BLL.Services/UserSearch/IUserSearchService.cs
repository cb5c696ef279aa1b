/*
 * Declares user search by text over chosen columns, minimum length defaulting to 3, or by full
 * name.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.UserSearch
{
	public interface IUserSearchService
	{
		IEnumerable<User> SearchByText(string text, UserSearchableColumnsEnum columns, long minimalLength = 3);
		IEnumerable<User> SearchByFullName(string fullname, bool withLogin);
	}
}
