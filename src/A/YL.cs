/*
 * Reads an atlas descriptor into tokens and fills FastTexture entries from it. The constructor
 * strips several strings, splits the text on one separator character, and reads the content scale
 * and the atlas height and width from keyed tokens. C then finds a texture's name among the tokens
 * and copies its rectangle, sizes and shader choice into the entry.
 */
using System;
using UnityEngine;

namespace A
{
	public sealed class YL
	{
		protected String[] tokens;
		protected Texture2D atlasTexture;
		protected Int32 atlasHeight;
		protected Int32 atlasWidth;
		protected Single contentScale = VQ.cte(53144);
		public YL(Texture2D texture, TextAsset descriptor)
		{
			atlasTexture = texture;
			String fileContents = (descriptor != null) ? descriptor.text : string.Empty;
			if ((texture == null) || (descriptor == null))
			{
				Debug.LogError(UQ.C(39235));
				Application.Quit();
			}
			fileContents = fileContents.Replace(UQ.C(39306), string.Empty);
			fileContents = fileContents.Replace(UQ.C(12732), string.Empty);
			fileContents = fileContents.Replace(UQ.C(39309), string.Empty);
			fileContents = fileContents.Replace(UQ.C(39312), string.Empty);
			fileContents = fileContents.Replace(UQ.C(39315), string.Empty);
			fileContents = fileContents.Replace(UQ.C(9592), string.Empty);
			fileContents = fileContents.Replace(UQ.C(8211), string.Empty);
			fileContents = fileContents.Replace(UQ.C(3527), string.Empty);
			char[] separators = new char[VQ.C(53148)];
			separators[VQ.C(53152)] = UQ.C(12717)[VQ.C(53156)];
			tokens = fileContents.Split(separators);

			// The walk runs backwards and later matches overwrite earlier ones, so scale and
			// height take the occurrences nearest after the width key, where the walk stops.
			for (Int32 j = tokens.Length - VQ.C(53160); j >= VQ.C(53180); j -= VQ.C(53176))
			{
				if (tokens[j] == UQ.C(39318))
				{
					// A failed parse leaves contentScale at 0, since TryParse always writes its
					// out argument.
					float.TryParse(tokens[j + VQ.C(53164)], out contentScale);
				}
				else if (tokens[j] == UQ.C(39329))
				{
					atlasHeight = int.Parse(tokens[j + VQ.C(53168)]);
				}
				else if (tokens[j] == UQ.C(39332))
				{
					atlasWidth = int.Parse(tokens[j + VQ.C(53172)]); break;
				}
			}
		}
		protected static Int32 s_reserved = VQ.C(53184);

		public void C(FastTexture texture, Boolean useAlternateShader, Single scale)
		{
			// Entries are read at fixed offsets from the name token, with a fixed stride between
			// names.
			for (Int32 i = VQ.C(53072); i < tokens.Length; i += VQ.C(53116))
				if (string.Equals(tokens[i], texture.Name))
				{
					Single fx = Convert.ToSingle(tokens[i + VQ.C(53076)]) / atlasWidth;
					Single fy = VQ.cte(53080) - Convert.ToSingle(tokens[i + VQ.C(53084)]) / atlasHeight;
					Single w = Convert.ToSingle(tokens[i + VQ.C(53088)]) / atlasWidth;
					Single h = Convert.ToSingle(tokens[i + VQ.C(53092)]) / atlasHeight;
					texture.MainTextureUniqueID = atlasTexture.GetNativeTextureID();
					texture.InAtlas = VQ.C(53096) != 0;
					texture.Texture = atlasTexture;
					texture.UVRect = new Rect(fx, fy - h, w, h);
					texture.RealWidth = int.Parse(tokens[i + VQ.C(53100)]);
					texture.RealHeight = int.Parse(tokens[i + VQ.C(53104)]);
					// Display size is divided by the descriptor's content scale: RealWidth 128,
					// scale 1 and contentScale 2 give a Width of 64.
					texture.Width = Mathf.RoundToInt(texture.RealWidth * scale / contentScale);
					texture.Height = Mathf.RoundToInt(texture.RealHeight * scale / contentScale);
					texture.Shader = (EShader)(useAlternateShader ? VQ.C(53108) : VQ.C(53112));
					return;
				}
			// An unmatched name only logs an error, and the entry keeps its previous values.
			Debug.LogError(UQ.C(39158) + texture.Name + UQ.C(39177) + Application.loadedLevelName + UQ.C(39218));
		}

		/// <summary>
		/// FastTexture's deferred lookup: the entry with the standard shader.
		/// </summary>
		public void C(FastTexture texture, Single scale)
		{
			C(texture, false, scale);
		}
	}
}
