using System;
using System.IO;
using System.Security.Cryptography;

namespace ZALRONIX {
	static class Crypto {
		/// <summary>
		/// An empty string throws ArgumentNullException as well, not only null.
		/// </summary>
		internal static byte[] Encrypt(string plainText, byte[] Key, byte[] IV) {
			if (plainText == null || plainText.Length <= 0) // Check arguments. 
				throw new ArgumentNullException("plainText");
			if (Key == null || Key.Length == 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length == 0)
				throw new ArgumentNullException("IV");
			byte[] encrypted;

			// Create an Rijndael object with the specified key and IV. 
			using (Rijndael rijndaelAlg = Rijndael.Create()) {
				rijndaelAlg.Key = Key;
				rijndaelAlg.IV = IV;

				// Create an encryptor to perform the stream transform.
				ICryptoTransform encryptor = rijndaelAlg.CreateEncryptor(rijndaelAlg.Key, rijndaelAlg.IV);
				// Create the streams used for encryption. 
				using (MemoryStream msEncrypt = new MemoryStream()) {
					using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)) {
						using (StreamWriter swEncrypt = new StreamWriter(csEncrypt)) {
							//Write all data to the stream.
							swEncrypt.Write(plainText);
						}
						// Read only after the StreamWriter is disposed, because disposing it
						// flushes the final padded block into the memory stream; reading earlier
						// would truncate the ciphertext.
						encrypted = msEncrypt.ToArray();
					}
				}
			}

			// Return the encrypted bytes from the memory stream. 
			return encrypted;
		}

		/// <summary>
		/// Needs the same Key and IV used for encryption; a wrong key usually ends in a
		/// CryptographicException from padding.
		/// </summary>
		internal static string Decrypt(byte[] cipherText, byte[] Key, byte[] IV) {
			if (cipherText == null || cipherText.Length == 0)  // Check arguments.
				throw new ArgumentNullException("cipherText");
			if (Key == null || Key.Length == 0)
				throw new ArgumentNullException("Key");
			if (IV == null || IV.Length == 0)
				throw new ArgumentNullException("IV");

			string plaintext = null;

			using (Rijndael rijndaelAlg = Rijndael.Create()) {
				rijndaelAlg.Key = Key;
				rijndaelAlg.IV = IV;

				ICryptoTransform decryptor = rijndaelAlg.CreateDecryptor(rijndaelAlg.Key, rijndaelAlg.IV);

				using (MemoryStream msDecrypt = new MemoryStream(cipherText)) {
					using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)) {
						using (StreamReader srDecrypt = new StreamReader(csDecrypt)) {
							// Read the decrypted bytes from the decrypting stream and place them in a string.
							plaintext = srDecrypt.ReadToEnd();
						}
					}
				}
			}
			return plaintext;
		}

		/// <summary>
		/// Salted PBKDF2 hash of a password, stored as "PBKDF2$salt$hash" in Base64.
		/// </summary>
		internal static string HashPassword(string password) {
			byte[] salt = RandomNumberGenerator.GetBytes(16);
			byte[] hash = Pbkdf2(password, salt);
			return "PBKDF2$" + Convert.ToBase64String(salt) + "$" + Convert.ToBase64String(hash);
		}

		/// <summary>
		/// Checks a password against its stored hash. A stored value that is no such hash is a
		/// password saved as plain text before passwords were hashed.
		/// </summary>
		internal static bool VerifyPassword(string password, string stored) {
			string[] parts = (stored ?? string.Empty).Split('$');
			if (parts.Length != 3 || parts[0] != "PBKDF2") {
				return password == stored;
			}
			byte[] hash = Pbkdf2(password, Convert.FromBase64String(parts[1]));
			return CryptographicOperations.FixedTimeEquals(hash, Convert.FromBase64String(parts[2]));
		}

		static byte[] Pbkdf2(string password, byte[] salt) {
			return Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32);
		}
	}
}
