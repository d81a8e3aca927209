/*
 * Static pass-throughs to System.IO.File for checking, writing and reading whole files by path,
 * adding no checks of their own.
 */
using UnityEngine;

using System.IO;

public class FileX : MonoBehaviour {

	public static bool Exist(string path)
	{
		return File.Exists (path);
	}
	public static void WriteAllBytes(string path, byte[] bytes)
	{
		File.WriteAllBytes(path, bytes);
	}

	public static byte[] ReadAllBytes(string path)
	{
		return File.ReadAllBytes(path);
	}
}
