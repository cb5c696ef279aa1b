/*
 * Lists three user action kinds with implicit values 0, 1 and 2.
 */
namespace CalreVik.BLL.Services.UserHistory;

public enum UserKnownActionEnum
{
	Connection,
	MetaUpdate,
	RunConnectivity
}
