/*
 * Encrypts and decrypts with DES in CBC mode by writing through a CryptoStream into a
 * MemoryStream. The string overloads carry ciphertext as uppercase hex, and the byte overloads
 * pass raw bytes. Every method builds both the key and the IV from the first eight characters of
 * the key string, read as ASCII, so Encrypt and Decrypt must get the same key string. Decrypt logs
 * any failure through Unity and returns its input unchanged rather than throwing.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

//DES加密算法

public class DESEncryption
{
	public DESEncryption()
	{
	}
	/// <summary>
	///DES加密
	/// </summary>
	/// <param name="data">要加密的字符</param>
	/// <param name="key">密钥</param>
	/// <returns>返回加密后的密文</returns>
	public static string Encrypt(string data, string key)
	{
        // Null or empty text comes back as is, before the key is touched, so an empty value never
        // needs an eight-character key.
        if (string.IsNullOrEmpty(data)) return data;
		StringBuilder ret = new StringBuilder();
		// Key and IV are the same eight ASCII bytes. A key shorter than eight characters makes
		// Substring throw, and characters past the eighth are ignored.
		byte[] DESIV = //初始化向量
			ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
		byte[] DESKEY =
			ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
		byte[] by = UTF8Encoding.UTF8.GetBytes(data);
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Mode = CipherMode.CBC;
		des.Key = DESKEY;
		des.IV = DESIV;
		MemoryStream ms = new MemoryStream();
		CryptoStream CryStream = new CryptoStream(ms,
			des.CreateEncryptor(), CryptoStreamMode.Write);

		CryStream.Write(by, 0, by.Length);
		// FlushFinalBlock pads and writes the last block, so the output is always a whole number
		// of 8-byte blocks: 5 bytes of UTF-8 give 8 bytes and 16 hex characters, while 8 bytes
		// give 16 bytes and 32 characters.
		CryStream.FlushFinalBlock();

		foreach (byte b in ms.ToArray())
		{
			// Each byte becomes two uppercase hex digits, so 10 becomes "0A", which is the form
			// the string Decrypt parses back.
			ret.AppendFormat("{0:X2}", b);
		}
		CryStream.Close();
		ms.Close();
		return ret.ToString();
	}

	/// <summary>
	/// Follows the same steps as the string overload but returns the cipher bytes without hex.
	/// Nothing is caught here, so a null array or a short key throws to the caller.
	/// </summary>
	public static byte[] Encrypt(byte[] dataByteArray, string key)
	{

		byte[] DESIV =//初始化向量
			ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
		byte[] DESKEY =
			ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));

		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		des.Mode = CipherMode.CBC;
		des.Key = DESKEY;
		des.IV = DESIV;
		MemoryStream ms = new MemoryStream();
		CryptoStream CryStream = new CryptoStream(ms,
			des.CreateEncryptor(), CryptoStreamMode.Write);

		CryStream.Write(dataByteArray, 0, dataByteArray.Length);
		CryStream.FlushFinalBlock();
		byte[] cryptByteFile = ms.ToArray();
		CryStream.Close();
		ms.Close();
		return cryptByteFile;

	}

	/// <summary>
	/// DES解密
	/// 
	/// </summary>
	/// <param name="data">要解密的字符</param>
	/// <param name="key">密钥</param>
	/// <returns>返回解密后的字符</returns>
	public static string Decrypt(string data, string key)
	{
        if (string.IsNullOrEmpty(data)) return data;
        try
        {
            byte[] DESIV =//初始化向量
		        ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
            byte[] DESKEY =
                ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
            // Each pair of hex characters becomes one byte, so "0AFF" gives 10 and 255. With an
            // odd length the last character is dropped, and a non-hex pair throws into the catch
            // below.
            byte[] by = new byte[data.Length / 2];
            for (int x = 0; x < data.Length / 2; x++)
            {
                int i = Convert.ToInt32(data.Substring(x * 2, 2), 16);
                by[x] = (byte) i;
            }
            // Mode is left at the provider's default, which is CBC, so it matches the encryptors
            // above.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = DESKEY;
            des.IV = DESIV;
            MemoryStream ms = new MemoryStream();
            CryptoStream CryStream = new CryptoStream(ms,
                des.CreateDecryptor(), CryptoStreamMode.Write);

            CryStream.Write(by, 0, by.Length);
            // A wrong key or damaged ciphertext normally fails the padding check here and lands in
            // the catch.
            CryStream.FlushFinalBlock();
            CryStream.Close();
            string str = UTF8Encoding.UTF8.GetString(ms.ToArray());
            ms.Close();
            return str;
        }
        catch (Exception e)
        {
            // On any failure the exception is logged and the hex input itself is returned as the
            // result.
            UnityEngine.Debug.LogException(e);
            return data;
        }
	}

	public static byte[] Decrypt(byte[] dataByteArray, string key)
	{
        try
        {
            byte[] DESIV =//初始化向量
                ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
            byte[] DESKEY =
                ASCIIEncoding.ASCII.GetBytes(key.Substring(0, 8));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = DESKEY;
            des.IV = DESIV;
            MemoryStream ms = new MemoryStream();
            CryptoStream CryStream = new CryptoStream(ms,
                des.CreateDecryptor(), CryptoStreamMode.Write);

            CryStream.Write(dataByteArray, 0, dataByteArray.Length);
            CryStream.FlushFinalBlock();
            CryStream.Close();

            byte[] strByteArray = ms.ToArray();
            ms.Close();
            return strByteArray;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
            // As in the string overload, a failure returns the input bytes unchanged after
            // logging.
            return dataByteArray;
        }
	}
}
