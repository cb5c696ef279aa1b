/*
 * Round-trip tests for the framework's cryptography services: RSA in both directions with PEM and
 * XML keys, Rijndael string encryption, CRC-32 and a keyed hash. Each test builds its service
 * directly and generates its own keys, so no test depends on another.
 */
using CalreVik.Framework.Cryptography;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class CryptographyTests
    {
        [Fact]
        public void Rsa_public_encryption_is_reversed_by_the_private_key_and_private_by_the_public()
        {
            var service = new RSACryptographyService();
            var keys = service.GeneratePemKeys(1024);
            // Three hundred characters are more than one 1024-bit RSA block can hold, so the round
            // trip passes only if the service handles texts longer than a block. The trailing
            // non-ASCII character checks that the text encoding survives.
            var text = new string('x', 300) + "@20991231@é";

            // The last argument is true with keys from GeneratePemKeys and false with the keys
            // from GenerateXmlKeys below.
            Assert.Equal(text, service.DecryptText(service.EncryptText(text, keys.PublicKey, true), keys.PrivateKey, true));
            Assert.Equal(text, service.DecryptTextWithPublic(service.EncryptTextWithPrivate(text, keys.PrivateKey, true), keys.PublicKey, true));

            var xmlKeys = service.GenerateXmlKeys(1024);
            Assert.Equal(text, service.DecryptTextWithPublic(service.EncryptTextWithPrivate(text, xmlKeys.PrivateKey, false), xmlKeys.PublicKey, false));
        }

        [Fact]
        public void Rsa_text_from_another_private_key_is_refused()
        {
            var service = new RSACryptographyService();
            var signer = service.GeneratePemKeys(1024);
            var other = service.GeneratePemKeys(1024);
            var cipher = service.EncryptTextWithPrivate("licence", signer.PrivateKey, true);

            // Decrypting with a public key that does not match the signing private key must raise
            // a CryptographicException or a subtype, not return garbled text.
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => service.DecryptTextWithPublic(cipher, other.PublicKey, true));
        }

        [Fact]
        public void Rsa_placeholder_key_does_not_validate_anything()
        {
            var service = new RSACryptographyService();
            const string placeholder = "-----BEGIN PUBLIC KEY-----\r\n        <LICENCE_PUBLIC_KEY_PLACEHOLDER>\r\n        -----END PUBLIC KEY-----";

            Assert.ThrowsAny<Exception>(() => service.DecryptTextWithPublic("AAAA", placeholder, true));
        }

        [Fact]
        public void Rijndael_round_trip_needs_the_same_key_and_salt()
        {
            var service = new RijndaelCryptographyService();
            var cipher = service.EncryptString("secret password", "salt", "key");

            Assert.NotEqual("secret password", cipher);
            Assert.Equal("secret password", service.DecryptString(cipher, "salt", "key"));
            // The outer ThrowsAny accepts either outcome of the wrong key: decryption throwing, or
            // a different text making Assert.Equal throw.
            Assert.ThrowsAny<Exception>(() => Assert.Equal("secret password", service.DecryptString(cipher, "salt", "other key")));
        }

        [Fact]
        public void Crc32_gives_the_standard_check_value()
        {
            var service = new Crc32HashService();

            Assert.Equal("cbf43926", service.HashCrc32("123456789"));
            Assert.True(service.VerifyHash("123456789", "CBF43926"));
            Assert.False(service.VerifyHash("123456780", "cbf43926"));
        }

        [Fact]
        public void Keyed_hash_verifies_only_with_the_same_key()
        {
            var service = new KeyedHashService();
            var key = new byte[] { 1, 2, 3 };
            var hash = service.ComputeHash("password", key);

            Assert.Equal(64, hash.Length);
            Assert.True(service.VerifyHash("password", hash, key));
            Assert.False(service.VerifyHash("password", hash, new byte[] { 1, 2, 4 }));
            Assert.False(service.VerifyHash("Password", hash, key));
        }
    }
}
