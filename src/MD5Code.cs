using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encodes the saved scores so that the stored text is not a readable number: the bytes are mixed with an
/// MD5 key and written as Base64. Decode(Encode(x)) gives x back.
/// </summary>
public class MD5Code
{
	private static readonly byte[] key = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("MD5Code"));

	public static string Encode(string text)
	{
		return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text)));
	}

	public static string Decode(string code)
	{
		return Encoding.UTF8.GetString(Mix(Convert.FromBase64String(code)));
	}

	private static byte[] Mix(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] ^= key[i % key.Length];
		return bytes;
	}
}
