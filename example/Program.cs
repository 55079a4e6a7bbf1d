using System;
using System.IO;
using Facebook;

/// <summary>
/// The start: dotnet run --project example [-- --editor] [--graph FILE], then one command a line.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		Host.Launch (Array.IndexOf (args, "--editor") >= 0);
		int graph = Array.IndexOf (args, "--graph");
		if (graph >= 0) {
			FB.LoadGraph (File.ReadAllText (args[graph + 1]));
		}
		Console.WriteLine (Host.Report ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Console.WriteLine ("> " + line + "\n" + Host.Run (line));
			}
		}
	}
}
