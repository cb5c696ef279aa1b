/*
 * Encrypts and decrypts UTF-8 text with RSA keys given as PEM or XML, and creates key pairs in
 * either form. All four text operations share Transform, which cuts the input into fixed-length
 * chunks and concatenates their results. They also share LoadKey, whose key each caller disposes.
 * The public-key pair uses the provider's PKCS#1 padding; the private-key pair pads by hand and
 * exponentiates through ModPow.
 */
using System.Numerics;
using System.Text;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.Cryptography.RSA;

namespace CalreVik.Framework.Cryptography
{
    /// <summary>
    /// RSA on .NET's provider. Texts longer than one block are cut in blocks; the cipher text is
    /// the base64 of the concatenated blocks. The private-key encryption is the PKCS#1 v1.5 type 1
    /// block that the public key reverses.
    /// </summary>
    public class RSACryptographyService : IRSACryptographyService
    {
        /// <summary>
        /// PKCS#1 v1.5 padding takes at least 11 bytes of each block, leaving 245 data bytes in the
        /// 256-byte block of a 2048-bit key.
        /// </summary>
        private const int Pkcs1Overhead = 11;

        public string EncryptText(string text, string publicKey, bool isPemKey)
        {
            using var rsa = LoadKey(publicKey, isPemKey);
            var blockSize = rsa.KeySize / 8;
            // With a 2048-bit key, a 600-byte text becomes chunks of 245, 245 and 110 bytes, which
            // give 768 cipher bytes. A character split between chunks is rejoined on decryption,
            // since all chunks are decoded together.
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), blockSize - Pkcs1Overhead,
                block => rsa.Encrypt(block, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1)));
        }

        public string DecryptText(string cypherText, string privateKey, bool isPemKey)
        {
            using var rsa = LoadKey(privateKey, isPemKey);
            var blockSize = rsa.KeySize / 8;
            // The cipher text must be whole key-size blocks; with a 2048-bit key each 256-byte
            // block decrypts on its own.
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(cypherText), blockSize,
                block => rsa.Decrypt(block, System.Security.Cryptography.RSAEncryptionPadding.Pkcs1)));
        }

        public string EncryptTextWithPrivate(string text, string privateKey, bool isPemKey)
        {
            using var rsa = LoadKey(privateKey, isPemKey);
            var parameters = rsa.ExportParameters(true);
            var blockSize = rsa.KeySize / 8;
            return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), blockSize - Pkcs1Overhead, block =>
            {
                // 00 01 FF..FF 00 data
                var padded = new byte[blockSize];
                padded[1] = 1;
                // For a 245-byte chunk in a 256-byte block the separator is at 10: FF fills 2 to 9
                // and the data starts at 11.
                var separator = blockSize - block.Length - 1;
                for (var i = 2; i < separator; i++) padded[i] = 0xFF;
                Array.Copy(block, 0, padded, separator + 1, block.Length);
                // Raising the padded block to D modulo the modulus gives a value that the public
                // exponent reverses.
                return ModPow(padded, parameters.D, parameters.Modulus, blockSize);
            }));
        }

        public string DecryptTextWithPublic(string text, string publicKey, bool isPemKey)
        {
            using var rsa = LoadKey(publicKey, isPemKey);
            var parameters = rsa.ExportParameters(false);
            var blockSize = rsa.KeySize / 8;
            return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), blockSize, block =>
            {
                var padded = ModPow(block, parameters.Exponent, parameters.Modulus, blockSize);
                // ModPow left-pads its result, so the leading zero byte is present to check.
                if (padded[0] != 0 || padded[1] != 1)
                    throw new System.Security.Cryptography.CryptographicException("Invalid block padding");
                var index = 2;
                while (index < padded.Length && padded[index] == 0xFF) index++;
                // An index below 10 means fewer than eight FF bytes; the byte after them must be
                // the zero separator.
                if (index < 10 || index >= padded.Length || padded[index] != 0)
                    throw new System.Security.Cryptography.CryptographicException("Invalid block padding");
                return padded.Skip(index + 1).ToArray();
            }));
        }

        public RSAKeys GenerateXmlKeys(int keySize = 2048)
        {
            using var rsa = System.Security.Cryptography.RSA.Create(keySize);
            return new RSAKeys { PublicKey = rsa.ToXmlString(false), PrivateKey = rsa.ToXmlString(true) };
        }

        public RSAKeys GeneratePemKeys(int keySize = 2048)
        {
            using var rsa = System.Security.Cryptography.RSA.Create(keySize);
            return new RSAKeys { PublicKey = rsa.ExportSubjectPublicKeyInfoPem(), PrivateKey = rsa.ExportRSAPrivateKeyPem() };
        }

        private static System.Security.Cryptography.RSA LoadKey(string key, bool isPemKey)
        {
            var rsa = System.Security.Cryptography.RSA.Create();
            try
            {
                if (isPemKey) rsa.ImportFromPem(key);
                else rsa.FromXmlString(key);
                return rsa;
            }
            catch
            {
                // On a bad key the instance is disposed before the exception goes on, since no
                // caller would receive it.
                rsa.Dispose();
                throw;
            }
        }

        private static byte[] Transform(byte[] input, int blockLength, Func<byte[], byte[]> transformBlock)
        {
            var output = new List<byte>();
            // Empty input makes no chunks, so encrypting an empty string gives an empty cipher
            // text.
            for (var offset = 0; offset < input.Length; offset += blockLength)
            {
                output.AddRange(transformBlock(input.Skip(offset).Take(blockLength).ToArray()));
            }
            return output.ToArray();
        }

        private static byte[] ModPow(byte[] data, byte[] exponent, byte[] modulus, int length)
        {
            var result = BigInteger.ModPow(
                new BigInteger(data, isUnsigned: true, isBigEndian: true),
                new BigInteger(exponent, isUnsigned: true, isBigEndian: true),
                new BigInteger(modulus, isUnsigned: true, isBigEndian: true)).ToByteArray(isUnsigned: true, isBigEndian: true);
            // BigInteger drops leading zero bytes; they are put back so every block has the key's
            // length.
            if (result.Length == length) return result;
            var padded = new byte[length];
            Array.Copy(result, 0, padded, length - result.Length, result.Length);
            return padded;
        }
    }
}
