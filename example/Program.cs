using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host program: starts the product-ID server stand-in, loads the main game scene and plays it
/// one typed command a line (see README.md). What the game and the stand-ins print goes to
/// standard output.
/// </summary>
public static class Program
{
	public static void Main()
	{
		using var server = new ProductServer(Path.Combine(AppContext.BaseDirectory, "product_ids.txt"), ProductServer.Port);
		Scene.Build(server.Url);
		Host.Run(1);
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			string argument = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "tap":
						Scene.Tap(argument);
						break;
					case "swipe":
						Scene.Swipe(argument);
						break;
					case "key":
						Host.Key(Enum.Parse<KeyCode>(argument, true));
						Host.Frame();
						break;
					case "wait":
						Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
						break;
					case "pause":
					case "resume":
						Host.Send("OnApplicationPause", words[0] == "pause");
						Host.Frame();
						break;
					case "answer":
						AndroidDialog.Answer(Enum.Parse<AndroidDialogResult>(argument, true));
						Host.Frame();
						break;
					case "show":
						Scene.Texts().ForEach(Console.WriteLine);
						break;
					case "quit":
						return;
					default:
						Console.WriteLine("Commands: tap NAME, swipe left|right|up, key KEYCODE, wait SECONDS, pause, resume, answer YES|NO, show, quit");
						break;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine("Can't do \"" + line + "\": " + e.Message);
			}
		}
	}
}
