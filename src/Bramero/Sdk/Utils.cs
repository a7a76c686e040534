/*
 * Holds a string cipher pair and a line-based key/value file store. DESEnCode encrypts with DES,
 * writes the ciphertext as uppercase hex and wraps that text in Base64; DESDeCode undoes each
 * layer in reverse, so both need the same key. PropertyImpl reads a properties-style file into a
 * Hashtable that remembers key order, comments included, so Save writes lines back in sequence.
 */
namespace Bramero.Sdk
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using UnityEngine;

	public class BrameroUtils
	{

		// Using DES encryption algorithm
		// Key, 64 bits, 8 bytes
		public static string DESEnCode(string pToEncrypt, string sKey)
		{
			// Using DES encryption algorithm
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();

			// Plaintext is UTF-8 encoded; sKey must give exactly 8 ASCII bytes, as DES requires,
			// and the same bytes serve as the IV.
			byte[] inputByteArray = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(pToEncrypt);

			// Using DES encryption algorithm
			// Key, 64 bits, 8 bytes
			des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			// Initialization state, 64 bits, 8 bytes
			des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(),CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			StringBuilder ret = new StringBuilder();
			// Example: with the default CBC mode and PKCS7 padding, "hi" or even "" becomes one
			// 8-byte block, 16 hex characters, then 24 Base64 characters.
			foreach (byte b in ms.ToArray())
			{
				ret.AppendFormat("{0:X2}", b);
			}

			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ret.ToString()));
		}

		// Using DES decryption algorithm
		public static string DESDeCode(string code, string sKey)
		{

			string result = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(code));


			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			// Hex pairs are parsed back to bytes; an odd trailing character is dropped by the
			// integer division, and a non-hex pair makes Convert.ToInt32 throw FormatException.
			byte[] b = new byte[result.Length / 2];
			for (int x = 0; x < result.Length / 2; x++)
			{
				int i = (Convert.ToInt32(result.Substring(x * 2, 2), 16));
				b[x] = (byte)i;
			}

			des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
			// Initialization state, 64 bits, 8 bytes
			des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(),CryptoStreamMode.Write);
			cs.Write(b, 0, b.Length);
			cs.FlushFinalBlock();

			return System.Text.Encoding.UTF8.GetString(ms.ToArray());
		}
																	

		public static string getPlatform()
		{
			// Always yields "Android"; the actual runtime platform is not consulted.
			return RuntimePlatform.Android.ToString();
		}


	}

	/// <summary>
	/// Hashtable keeps no order, so list records keys as added and Keys returns it; the List setter
	/// swaps that order without touching the table.
	/// </summary>
	public class PropertyImpl : Hashtable
	{
		private string fileName = "";
		private ArrayList list = new ArrayList();
		public ArrayList List
		{
			get { return list; }
			set { list = value; }
		}

		// fileName is the resource file
		public PropertyImpl(string fileName)
		{
			this.fileName = fileName;
			Load(fileName);

		}

		public override void Add(object key, object value)
		{
			base.Add(key, value);
			list.Add(key);
		}

		/// <summary>
		/// Removes then re-adds, so an updated key moves to the end of the order; a missing key is
		/// simply inserted.
		/// </summary>
		public void Update(object key, object value)
		{
			this.Remove(key);
			list.Remove(key);
			Add(key, value);
		}

		public override ICollection Keys
		{
			get { return list; }
		}

		private void Load(string filePath)
		{
			int limit;
			int keyLen;
			int valueStart;
			char c;
			string line = string.Empty;
			bool hasSep;
			bool precedingBackslash;
			using (StreamReader sr = new StreamReader(filePath))
			{
				while (sr.Peek() >= 0)
				{

					line = sr.ReadLine();
					limit = line.Length;
					keyLen = 0;
					valueStart = limit;
					hasSep = false;
					precedingBackslash = false;

					if (line.StartsWith("#"))
					{
						keyLen = limit;
					}

					// A key ends at the first unescaped =, :, space, tab or form feed; backslashes
					// only toggle the escape flag and stay in the key text.
					while (keyLen < limit)
					{
						c = line[keyLen];
						//need check if escaped.
						if ((c == '=' || c == ':') && !precedingBackslash)
						{
							valueStart = keyLen + 1;
							hasSep = true;
							break;
						}
						else if ((c == ' ' || c == '\t' || c == '\f') && !precedingBackslash)
						{
							valueStart = keyLen + 1;
							break;
						}
						if (c == '\\')
						{
							precedingBackslash = !precedingBackslash;
						}
						else
						{
							precedingBackslash = false;
						}
						keyLen++;
					}
					// Skips whitespace and at most one = or : that was not already the key's end,
					// so "a = b", "a=b" and "a b" all give key "a", value "b".
					while (valueStart < limit)
					{
						c = line[valueStart];
						if (c != ' ' && c != '\t' && c != '\f')
						{
							if (!hasSep && (c == '=' || c == ':'))
							{
								hasSep = true;
							}
							else
							{
								break;
							}
						}
						valueStart++;
					}
					String key = line.Substring(0, keyLen);
					String value = line.Substring(valueStart, limit - valueStart);
					// Lines starting with # keep the whole line as key with an empty value; a
					// blank line gets key "#", and repeated #-keys gain extra # until unique, so a
					// second blank line becomes "##". A repeated plain key makes Hashtable.Add
					// throw.
					if (key == "")
					{
						key += "#";
					}

					while (key.StartsWith("#") & this.Contains(key))
					{
						key += "#";
					}
					this.Add(key, value);

				}
			}
		}

		public void Save()
		{
			string filePath = fileName;
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
			}

			FileStream fs = File.Create(filePath);
			StreamWriter sw = new StreamWriter(fs);

			// Keys and values are cast to string, so non-string entries throw; #-keys write their
			// value if non-empty, otherwise the key itself.
			foreach (string key in list)
			{
				string keyValue = (string)this[key];
				if (key.StartsWith("#"))
				{
					if (keyValue == "")
					{
						sw.WriteLine(key);
					}
					else
					{
						sw.WriteLine(keyValue);
					}

				}
				else
				{
					sw.WriteLine(key + "=" + keyValue);
				}

			}
			sw.Close();
			fs.Close();
		}
	}
}
