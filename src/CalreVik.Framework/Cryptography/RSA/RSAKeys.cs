namespace CalreVik.Framework.Cryptography.RSA
{
    /// <summary>
    /// A generated RSA key pair, both keys in the same format (XML or PEM)
    /// </summary>
    public class RSAKeys
    {
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
    }
}
