namespace CalreVik.Connectivity.SAPBI;

/// <summary>
/// Represents the method of authentication used by the SAP system.
/// </summary>
public sealed class MASapBoAuthenticationMethod
{
    /// <summary>
    /// Holds the exact identifier the reporting server expects, so changing any of the strings
    /// below changes what is sent at sign-in.
    /// </summary>
    private readonly string name;

    /// <summary>
    /// Defines the authentication method.
    /// </summary>
    /// <param name="name">The name of the authentication method</param>
    private MASapBoAuthenticationMethod(string name)
    {
        // No check for null or empty; only the fixed values below ever reach this.
        this.name = name;
    }

    /// <summary>
    /// Returns the name of the authentication method.
    /// </summary>
    /// <returns>The authentication method's name.</returns>
    public override string ToString()
    {
        // Callers get the server's identifier from here; the only instances are the four fields
        // below, because the constructor is private.
        return name;
    }

    /// <summary>
    /// Authenticate the user with SAP BusinessObjects (Enterprise Database).
    /// </summary>
    public static readonly MASapBoAuthenticationMethod Enterprise = new MASapBoAuthenticationMethod("secEnterprise");
    /// <summary>
    /// Authenticate the user with a LDAP Server.
    /// </summary>
    public static readonly MASapBoAuthenticationMethod Ldap = new MASapBoAuthenticationMethod("secLDAP");
    /// <summary>
    /// Authenticate the user against the Windows Active Directory.
    /// </summary>
    public static readonly MASapBoAuthenticationMethod WinAd = new MASapBoAuthenticationMethod("secWinAD");
    /// <summary>
    /// Authenticate the user with a SAP system.
    /// </summary>
    public static readonly MASapBoAuthenticationMethod SapR3 = new MASapBoAuthenticationMethod("secSAPR3");
}
