using System;
using System.Security.Cryptography;
using System.Text;

// AES (256 bit, CBC, PKCS7) over a byte buffer, keyed by a password string (the install id).
// The key is the SHA-256 of the password; a fresh IV leads each encrypted buffer.
public class AESCrypto
{
	private const int IV_SIZE = 16;

	// IV + cipher text of plain
	public static byte[] EncryptString(byte[] plain, string password)
	{
		using (Aes aes = createAes(password)) {
			// For example, a 20-byte plain gives 32 bytes of cipher, because PKCS7 always pads up
			// to the next whole block, so the result is 48 bytes in all.
			byte[] iv = RandomNumberGenerator.GetBytes(IV_SIZE);
			byte[] cipher = aes.EncryptCbc(plain, iv, PaddingMode.PKCS7);

			byte[] result = new byte[IV_SIZE + cipher.Length];
			Buffer.BlockCopy(iv, 0, result, 0, IV_SIZE);
			Buffer.BlockCopy(cipher, 0, result, IV_SIZE, cipher.Length);
			return result;
		}
	}

	// the plain bytes of what EncryptString gave, their length in finalLength;
	// a CryptographicException when the password or the data is wrong
	public static byte[] DecryptString(byte[] encrypted, string password, ref int finalLength)
	{
		// 32 bytes is the shortest valid input: the IV plus one padded block.
		if (encrypted.Length < IV_SIZE * 2)
			throw new CryptographicException("AESCrypto: the data is too short");

		using (Aes aes = createAes(password)) {
			byte[] iv = new byte[IV_SIZE];
			Buffer.BlockCopy(encrypted, 0, iv, 0, IV_SIZE);
			byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(encrypted, IV_SIZE, encrypted.Length - IV_SIZE), iv, PaddingMode.PKCS7);
			finalLength = plain.Length;
			return plain;
		}
	}

	private static Aes createAes(string password)
	{
		Aes aes = Aes.Create();
		// SHA-256 always gives 32 bytes, which is the AES-256 key size, whatever the password's
		// length.
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
		return aes;
	}
}
