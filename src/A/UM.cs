using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	/// <summary>
	/// The game's text table, loaded from the Resources text asset "Data/texts" (Game.GetText) and
	/// kept in SharedState.Texts. Readable callers name it UIText, PhraseDictionary or
	/// TutorialTexts. Each line of the asset holds a key, a tab and the text; a text may carry "\n"
	/// for a line break. A key that is not in the table gives the key itself, so a missing text
	/// shows where it is used.
	/// </summary>
	public sealed class UM
	{
		private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public UM(TextAsset asset)
		{
			string[] lines = asset.text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string rawLine in lines)
			{
				string line = rawLine.TrimEnd('\r');
				int tab = line.IndexOf('\t');
				if (tab <= 0)
				{
					continue;
				}
				string key = line.Substring(0, tab);
				string text = line.Substring(tab + 1).Replace("\\n", "\n");
				// A repeated key keeps its last text.
				texts[key] = text;
			}
		}

		/// <summary>
		/// The text for the key.
		/// </summary>
		public string C(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}

		public string D(string key)
		{
			return C(key);
		}

		public string Get(string key)
		{
			return C(key);
		}

		public string GetText(string key)
		{
			return C(key);
		}

		public string GetTextByKey(string key)
		{
			return C(key);
		}

		/// <summary>
		/// Puts the argument into a text's {0} placeholder.
		/// </summary>
		public static string C(string format, object arg)
		{
			return string.Format(format, arg);
		}

		/// <summary>
		/// Puts three arguments into a text's {0}, {1} and {2} placeholders.
		/// </summary>
		public static string D(string format, object arg0, object arg1, object arg2)
		{
			return string.Format(format, arg0, arg1, arg2);
		}

		/// <summary>
		/// Whether the character is a digit; labels draw digits in a fixed colour.
		/// </summary>
		public static bool C(char character)
		{
			return char.IsDigit(character);
		}
	}
}
