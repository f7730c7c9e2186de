// Stand-in for the EasySave save-file plug-in: real saving to files, one file a name, in one
// folder (saves/ under the working directory unless the start or a test names another). While
// encryptionOn is set, what is saved is encrypted with a key made from encryptionPassword, and
// loads only with the same password.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

public static class EasySave
{
	public static string folder = "saves";
	public static string encryptionPassword = "";
	public static bool encryptionOn;

	public static bool fileExists(string name) => File.Exists(Path.Combine(folder, name));

	public static void save(int[,] value, string name)
	{
		var rows = new int[value.GetLength(0)][];
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i] = new int[value.GetLength(1)];
			for (int j = 0; j < rows[i].Length; j++) rows[i][j] = value[i, j];
		}
		Write(name, rows);
	}

	public static void save(float[] value, string name) => Write(name, value);

	public static void save(string[] value, string name) => Write(name, value);

	public static int[,] loadIntArray2(string name)
	{
		var rows = Read<int[][]>(name);
		var value = new int[rows.Length, rows.Length == 0 ? 0 : rows[0].Length];
		for (int i = 0; i < rows.Length; i++)
			for (int j = 0; j < rows[i].Length; j++) value[i, j] = rows[i][j];
		return value;
	}

	public static float[] loadFloatArray(string name) => Read<float[]>(name);

	public static string[] loadStringArray(string name) => Read<string[]>(name);

	static void Write<T>(string name, T value)
	{
		var data = JsonSerializer.SerializeToUtf8Bytes(value);
		if (encryptionOn)
		{
			var sealedData = new byte[28 + data.Length];
			RandomNumberGenerator.Fill(sealedData.AsSpan(0, 12));
			using var aes = new AesGcm(Key(), 16);
			aes.Encrypt(sealedData.AsSpan(0, 12), data, sealedData.AsSpan(28), sealedData.AsSpan(12, 16));
			data = sealedData;
		}
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, name), data);
	}

	/// <summary>With another password than the one it was saved with, the load throws.</summary>
	static T Read<T>(string name)
	{
		var data = File.ReadAllBytes(Path.Combine(folder, name));
		if (encryptionOn)
		{
			var plain = new byte[data.Length - 28];
			using var aes = new AesGcm(Key(), 16);
			aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(28), data.AsSpan(12, 16), plain);
			data = plain;
		}
		return JsonSerializer.Deserialize<T>(data);
	}

	static byte[] Key() => SHA256.HashData(Encoding.UTF8.GetBytes(encryptionPassword ?? ""));
}
