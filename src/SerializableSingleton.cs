/*
 * Gives each subclass one lazily created instance, stored as encrypted XML in a file named after
 * the type in the persistent data folder. The first read of instance tries that file and falls
 * back to a new object when it is missing, empty or unreadable. Save writes the current object
 * back. AES in CBC mode is used with a fixed IV and a key derived through PBKDF2 from a fixed
 * password and salt, so the encryptor and decryptor must match for a file to load.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Random = System.Random;

[Serializable]
public abstract class SerializableSingleton<T> where T : SerializableSingleton<T>, new()
{
	private static T _instance;

	protected SerializableSingleton()
	{}

	static SerializableSingleton()
	{
		// A static constructor runs before the first use of any static member, so this takes
		// effect before any XmlSerializer is created here.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}

	public static ICryptoTransform getEncryptor()
	{
		Rfc2898DeriveBytes k1 = new Rfc2898DeriveBytes("SAVE_PASSWORD_PLACEHOLDER", Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));
		
		RijndaelManaged RMCrypto = new RijndaelManaged();
		// 32 derived bytes make a 256-bit key, and both methods derive it the same way.
		RMCrypto.Key = k1.GetBytes(32);
		RMCrypto.IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");
		RMCrypto.Mode = CipherMode.CBC;
		RMCrypto.Padding = PaddingMode.PKCS7;
		return RMCrypto.CreateEncryptor();
	}

	public static ICryptoTransform getDecryptor()
	{
		Rfc2898DeriveBytes k1 = new Rfc2898DeriveBytes("SAVE_PASSWORD_PLACEHOLDER", Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"));
		
		RijndaelManaged RMCrypto = new RijndaelManaged();
		RMCrypto.Key = k1.GetBytes(32);
		RMCrypto.IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");
		RMCrypto.Mode = CipherMode.CBC;
		RMCrypto.Padding = PaddingMode.PKCS7;
		return RMCrypto.CreateDecryptor();
	}


	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Load();
				if (_instance == null)
				{
					_instance = new T();
				}
			}

			return _instance;
		}
	}

	public static void ResetInstance()
	{
		// Discards the loaded state in favour of a fresh object, and nothing is written until
		// Save.
		_instance = new T();
	}

	private static string getFileName()
	{
		return Application.persistentDataPath + "/" + typeof(T).Name + ".data";
	}

	private static T Load()
	{
		return LoadXml();
	}

	public void Save()
	{
		SaveXml();
	}

	private static T LoadXml()
	{
		T saveObject = null;

		try
		{
			string filePath = getFileName();
			if (File.Exists(filePath))
			{
				FileStream filestream = File.Open(filePath, FileMode.Open);
				Stream fileStream = new CryptoStream(filestream, getDecryptor(), CryptoStreamMode.Read);
				
				try
				{
					// A zero-length file leaves saveObject null, so the getter builds a new T.
					if (filestream.Length > 0)
					{
						XmlSerializer serializer = new XmlSerializer(typeof (T));
						saveObject = (T) serializer.Deserialize(fileStream);
					}
				}
				finally
				{
					// Closing the CryptoStream also closes the file stream beneath it.
					fileStream.Close();
				}
			}
		}
		catch (Exception e)
		{
			// Any read or decrypt error is logged and yields null, which again leads to a new T.
			Debug.LogError(e);
		}

		return saveObject;
	}

	private void SaveXml()
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof (T));

			Stream fileStream = File.Create(getFileName());
			fileStream = new CryptoStream(fileStream, getEncryptor(), CryptoStreamMode.Write);
			serializer.Serialize(fileStream, this);
			fileStream.Close();
		}
		catch (Exception e)
		{
			Debug.LogError(e);
		}
	}
}
