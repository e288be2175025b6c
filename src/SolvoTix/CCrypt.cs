/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding, carrying the
 * ciphertext as Base64 text. The string overloads turn key and IV into ASCII bytes and pass them
 * to the byte-array overloads. Encryption writes the text through a StreamWriter into a
 * CryptoStream over a MemoryStream, and decryption reads it back through the same chain. Any
 * exception inside byte-array decryption ends in a null result.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SolvoTix {		
	public static class CCrypt {
		public static string GetCrypted(string str, string pKey, string pIv) {

			// Get encoding

			Encoding ASCII = Encoding.ASCII;
			// ASCII gives one byte per character, so the key must have 16, 24 or 32 characters to
			// be a valid Rijndael key; non-ASCII characters become '?'.
			byte[] rijnKey = ASCII.GetBytes(pKey);
			// The IV must match the default 128-bit block size, so it needs 16 characters.
			byte[] rijnIV = ASCII.GetBytes(pIv);

			// Get crypted

			return (GetCrypted(str, rijnKey, rijnIV));
		}

		
		public static string GetCrypted(string str, byte[] rijnKey, byte[] rijnIV) {
			RijndaelManaged rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
	
			using (MemoryStream memoryStream = new MemoryStream()) {
				using (ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(rijnKey, rijnIV)) {
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write)) { 
	
						using (StreamWriter writer = new StreamWriter(cryptoStream)) {
							writer.Write(str);
							// Closing the writer flushes it into the CryptoStream, which then
							// writes the final padded block.
							writer.Close();
						}
	
						cryptoStream.Close();
					}
				} 
					
				// ToArray still returns the bytes after the CryptoStream has closed the
				// MemoryStream.
				string encrypted = Convert.ToBase64String(memoryStream.ToArray());
				memoryStream.Close();
	
				rijndaelManaged.Clear();
				 rijndaelManaged = null;
					
				return (encrypted);
			}
		}

		
		public static string GetDecrypted(string data, string pKey, string pIv) {

			// Get encoding

			Encoding ASCII = Encoding.ASCII;
			byte[] rijnKey = ASCII.GetBytes(pKey);
			byte[] rijnIV = ASCII.GetBytes(pIv);

			// Get decrypted

			return (GetDecrypted(data, rijnKey, rijnIV));
		}

		public static string GetDecrypted(string data, byte[] rijnKey, byte[] rijnIV) {
			try {
				RijndaelManaged rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
				// Invalid Base64, a wrong key or IV, or bad padding throws here or while reading,
				// and the catch returns null.
				byte[] encrypted = Convert.FromBase64String(data);
				ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(rijnKey, rijnIV);
				string decrypted;
	
				using (MemoryStream memoryStream = new MemoryStream(encrypted)) {
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read)) {
						using (StreamReader reader = new StreamReader(cryptoStream)) {
							decrypted = reader.ReadToEnd();
							
							reader.Close();
						}
						
						cryptoStream.Close();
					}
							
					memoryStream.Close();
				}
				
				cryptoTransform = null;
				encrypted = null;
				rijndaelManaged = null;
	
				// Trailing NUL characters are removed from the plaintext.
				return decrypted.TrimEnd('\0');
			} 
			catch (Exception) {
				return null;
			}
		}
	}
}
