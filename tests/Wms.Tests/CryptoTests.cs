/*
 * Checks symmetric encryption round trips, the refusal of empty input, and password hashing with
 * salt, including stored values that are still plain text.
 */
using System;
using System.Security.Cryptography;
using Xunit;

namespace ZALRONIX.Tests
{
    public class CryptoTests
    {
        [Fact]
        public void DecryptReturnsWhatEncryptWasGivenWithTheSameKeyAndIV()
        {
            using (Aes aes = Aes.Create())
            {
                byte[] cipher = Crypto.Encrypt("secret pass-word", aes.Key, aes.IV);

                // The cipher must differ from the plain UTF-8 bytes, so the text is not merely
                // copied.
                Assert.NotEqual("secret pass-word"u8.ToArray(), cipher);
                Assert.Equal("secret pass-word", Crypto.Decrypt(cipher, aes.Key, aes.IV));
            }
        }

        [Fact]
        public void EmptyArgumentsAreRefused()
        {
            byte[] key = new byte[16];
            byte[] iv = new byte[16];

            // Each empty input is refused with ArgumentNullException, and the exception names the
            // parameter that was refused.
            Assert.Equal("plainText", Assert.Throws<ArgumentNullException>(() => Crypto.Encrypt(string.Empty, key, iv)).ParamName);
            Assert.Equal("cipherText", Assert.Throws<ArgumentNullException>(() => Crypto.Decrypt(new byte[0], key, iv)).ParamName);
        }

        [Fact]
        public void PasswordsAreStoredAsSaltedHashesThatOnlyTheRightPasswordMatches()
        {
            string stored = Crypto.HashPassword("wmsadmin");

            Assert.DoesNotContain("wmsadmin", stored);
            // Hashing the same password twice gives different strings, as the test name expects
            // from a salted hash.
            Assert.NotEqual(stored, Crypto.HashPassword("wmsadmin"));
            Assert.True(Crypto.VerifyPassword("wmsadmin", stored));
            Assert.False(Crypto.VerifyPassword("wmsadmiN", stored));
            // The stored hash itself is not accepted as a password.
            Assert.False(Crypto.VerifyPassword(stored, stored));
        }

        [Fact]
        public void PasswordsStoredAsPlainTextBeforeStillMatch()
        {
            // A stored value that is still plain text matches only the exact password.
            Assert.True(Crypto.VerifyPassword("wmsadmin", "wmsadmin"));
            Assert.False(Crypto.VerifyPassword("wrong", "wmsadmin"));
        }
    }
}
