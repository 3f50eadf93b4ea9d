// Stand-in for I2 Localization's LocalizationManager: terms from I2Languages.csv (Term,English,Japanese) beside the game; English until switched.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> languages;
		static Dictionary<string, List<string>> terms;
		static string current = "English";

		public static string CurrentLanguage
		{
			get { return current; }
			set { Load(); if (languages.Contains(value)) current = value; }
		}

		/// <summary>
		/// SkipDisabled is ignored: every language in the file's header row is listed, while I2
		/// leaves out disabled languages when it is true.
		/// </summary>
		public static List<string> GetAllLanguages(bool SkipDisabled = true)
		{
			Load();
			return new List<string>(languages);
		}

		// A term missing from the file shows as its own name.
		internal static string Translate(string term)
		{
			Load();
			List<string> row;
			if (!terms.TryGetValue(term, out row)) return term;
			int column = languages.IndexOf(current) + 1;
			return column < row.Count ? row[column] : "";
		}

		static void Load()
		{
			if (terms != null) return;
			var rows = ParseCsv(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv")));
			languages = rows[0].GetRange(1, rows[0].Count - 1);
			terms = new Dictionary<string, List<string>>();
			for (int i = 1; i < rows.Count; i++)
				if (rows[i][0].Length > 0) terms[rows[i][0]] = rows[i];
		}

		// CSV with "quoted" cells ("" inside a quoted cell is one quote).
		static List<List<string>> ParseCsv(string text)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				if (quoted) {
					if (c != '"') cell.Append(c);
					else if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
					else quoted = false;
				} else if (c == '"') quoted = true;
				else if (c == ',') { row.Add(cell.ToString()); cell.Clear(); }
				else if (c == '\n') { row.Add(cell.ToString()); cell.Clear(); rows.Add(row); row = new List<string>(); }
				else if (c != '\r') cell.Append(c);
			}
			if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
			return rows;
		}
	}
}
