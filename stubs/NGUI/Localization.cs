// Stand-in for the NGUI interface library: Localization. Setting the language loads its column of
// Resources/Localization.csv beside the build, keeps the choice for the next launch and sends
// OnLocalize to every active behaviour. Get gives the key itself when it is missing.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string current;
	static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static string language
	{
		get
		{
			if (current == null)
			{
				string saved = PlayerPrefs.GetString("Language");
				Load(saved.Length > 0 ? saved : Rows()[0][1]);
			}
			return current;
		}
		set
		{
			Load(value);
			PlayerPrefs.SetString("Language", value);
			Engine.Broadcast("OnLocalize");
		}
	}

	public static string Get(string key)
	{
		string text;
		return language != null && texts.TryGetValue(key, out text) ? text : key;
	}

	internal static void Reset()
	{
		current = null;
		texts.Clear();
	}

	static void Load(string name)
	{
		List<string[]> rows = Rows();
		int column = System.Array.IndexOf(rows[0], name);
		current = name;
		texts.Clear();
		foreach (string[] row in rows.Skip(1))
		{
			if (column > 0 && column < row.Length)
				texts[row[0]] = row[column];
		}
	}

	static List<string[]> Rows()
	{
		string path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources/Localization.csv");
		return File.ReadAllLines(path, Encoding.UTF8).Where(line => line.Length > 0).Select(Split).ToList();
	}

	/// <summary>
	/// One CSV line; a field in double quotes may hold commas, and "" stands for a quote.
	/// </summary>
	static string[] Split(string line)
	{
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
				field.Append(line[++i]);
			else if (c == '"')
				quoted = !quoted;
			else if (c == ',' && !quoted)
			{
				fields.Add(field.ToString());
				field.Clear();
			}
			else
				field.Append(c);
		}
		fields.Add(field.ToString());
		return fields.ToArray();
	}
}
