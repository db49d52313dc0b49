/*
 * Loads a list of acts, each with background, title and line attributes, from an XML TextAsset
 * under Resources using XmlSerializer. Load must succeed before GetActs is called, since data
 * stays null until then.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class Script
{
	private Script.ScriptData data;

	public Script()
	{
	}

	public Script.ScriptData.Act[] GetActs()
	{
		return this.data.Acts;
	}

	protected void Load(TextAsset asset)
	{
		MemoryStream memoryStream = new MemoryStream(asset.bytes);
		TextReader streamReader = new StreamReader(memoryStream);
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(Script.ScriptData));
		// Replaces any earlier data; malformed XML makes Deserialize throw, and the previous data
		// stays in place.
		this.data = (Script.ScriptData)xmlSerializer.Deserialize(streamReader);
		streamReader.Close();
		streamReader.Dispose();
		memoryStream.Close();
		memoryStream.Dispose();
	}

	/// <summary>
	/// Returns whether at least one act was read. A path that finds no asset returns false.
	/// </summary>
	public bool Load(string path)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null)
		{
			return false;
		}
		this.Load(textAsset);
		return this.data.Acts.Length > A.VQ.C(64206);
	}

	/// <summary>
	/// XmlElement on Acts reads each repeated Act element directly under the root, with no wrapper
	/// element.
	/// </summary>
	[XmlRoot("Script")]
	public sealed class ScriptData
	{
		private Script.ScriptData.Act[] acts;

		[XmlElement("Act")]
		public Script.ScriptData.Act[] Acts
		{
			get
			{
				return this.acts;
			}
			set
			{
				this.acts = value;
			}
		}

		public ScriptData()
		{
			this.acts = new Script.ScriptData.Act[A.VQ.C(64210)];
		}

		public sealed class Act
		{
			/// <summary>
			/// XmlSerializer fills these public fields; the getter-only properties below are not
			/// serialized.
			/// </summary>
			[XmlAttribute("Background")]
			public string background;

			[XmlAttribute("Title")]
			public string title;

			[XmlAttribute("Line")]
			public string line;

			public Act()
			{
			}

			public string Background
			{
				get
				{
					return this.background;
				}
			}

			public string Title
			{
				get
				{
					return this.title;
				}
			}

			public string Line
			{
				get
				{
					return this.line;
				}
			}

			public bool IsActive()
			{
				// Returns a VQ.C constant for every act.
				return A.VQ.C(64214) != 0;
			}
		}
	}
}
