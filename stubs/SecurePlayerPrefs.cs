// Replacement for the SecurePlayerPrefs plug-in: each value is kept in PlayerPrefs, encrypted with
// the password (AES, key from its SHA-256). A missing value, or one the password can't read, gives
// the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class SecurePlayerPrefs {
	public static int GetInt(string key, string defaultValue, string password) {
		return int.Parse(GetString(key, defaultValue, password));
	}

	public static string GetString(string key, string defaultValue, string password) {
		try {
			var data = Convert.FromBase64String(PlayerPrefs.GetString(key, ""));
			using (var aes = Cipher(password))
				return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
		} catch (Exception e) when (e is CryptographicException || e is ArgumentException || e is FormatException) {
			return defaultValue;
		}
	}

	public static void SetString(string key, string value, string password) {
		using (var aes = Cipher(password)) {
			var iv = RandomNumberGenerator.GetBytes(16);
			var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
			PlayerPrefs.SetString(key, Convert.ToBase64String([.. iv, .. data]));
		}
	}

	static Aes Cipher(string password) {
		var aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
		return aes;
	}
}
