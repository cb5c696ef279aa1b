/*
 * Declares paired operations that turn a raw string into an encrypted one and back.
 */
namespace CalreVik.BLL.Core.Utilities.DataTypes.Abstractions
{

	public interface IDataTypeProtectedStringManager
	{
		string EncryptValue(string rawValue);
		string DecryptValue(string encryptedValue);
	}
}
