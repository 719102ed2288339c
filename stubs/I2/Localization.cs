// Stand-in for the I2 Localization add-on: it reads the game's terms file,
// Resources/I2Languages.csv beside the program (a row per term, a column per language, the first
// column holding the term; no field holds a comma), and gives the current language's text for a term.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string current;

		/// <summary>Starts at the first language of the file.</summary>
		public static string CurrentLanguage
		{
			get { Load(); return current ?? languages[0]; }
			set { current = value; }
		}

		public static List<string> GetAllLanguages() { Load(); return languages.ToList(); }

		public static bool HasLanguage(string language) { Load(); return languages.Contains(language); }

		/// <summary>The current language's text, the first language's where that is empty, null for a term the file lacks.</summary>
		public static string GetTermTranslation(string term)
		{
			Load();
			string[] row;
			if (term == null || !terms.TryGetValue(term, out row))
				return null;
			string text = row[languages.IndexOf(CurrentLanguage) + 1];
			return text == string.Empty ? row[1] : text;
		}

		static void Load()
		{
			if (terms != null)
				return;
			string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
			languages = lines[0].Split(',').Skip(1).ToList();
			terms = new Dictionary<string, string[]>();
			foreach (string line in lines.Skip(1).Where(l => l.Trim() != string.Empty))
			{
				string[] row = line.Split(',');
				terms[row[0]] = row;
			}
		}
	}

	public class Localize : MonoBehaviour
	{
		/// <summary>The translation being applied, which callbacks may change.</summary>
		public static string MainTranslation;
	}

	public class LanguageSource : MonoBehaviour { }
}
