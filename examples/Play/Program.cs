using System;

namespace Play
{
	/// <summary>dotnet run --project examples/Play [-- SCENE], then one command a line on standard input.</summary>
	static class Program
	{
		static void Main(string[] args)
		{
			var session = new Session(args.Length > 0 ? args[0] : "loader");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				session.Do(line);
			}
		}
	}
}
