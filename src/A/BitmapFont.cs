/*
 * Reads a text font description from a TextAsset into glyph records indexed by character code,
 * then measures strings by adding up glyph advances. Load reads the same stream twice. The first
 * pass finds the glyph ids so the Chars array can be grown. The second fills the charset info and
 * each glyph's position, size, offsets and advance. When a base texture and the font texture share
 * an atlas, glyph positions are shifted by the font's offset from the base. Measure, MeasureSample
 * and the size getters read Chars and the line height, so Load must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace A
{
	public sealed class TO
	{
		/// <summary>
		/// Set once by the static constructor and used for the atlas and scale mismatch messages
		/// below.
		/// </summary>
		private static readonly HM Log;

		/// <summary>
		/// Built on the first load and then shared by every instance; maps each key of the common
		/// line to a case of the switch that reads it.
		/// </summary>
		private static Dictionary<string, int> commonKeys;

		/// <summary>
		/// Built the same way for the keys of glyph lines.
		/// </summary>
		private static Dictionary<string, int> charKeys;

		/// <summary>
		/// Copied from the common line's line height; Measure uses it for the text height, and each
		/// glyph's OffsetY is computed against it.
		/// </summary>
		private int lineHeight;

		private BitmapFont.CharsetInfo charset;

		/// <summary>
		/// Indexed directly by character code; slots added by the grow step in Load hold Glyph
		/// objects with every field zero until a glyph line fills them.
		/// </summary>
		private BitmapFont.Glyph[] chars;

		private FastTexture texture;

		public BitmapFont.CharsetInfo Charset
		{
			get
			{
				return this.charset;
			}
			private set
			{
				this.charset = value;
			}
		}

		public BitmapFont.Glyph[] Chars
		{
			get
			{
				return this.chars;
			}
			private set
			{
				this.chars = value;
			}
		}

		public FastTexture Texture
		{
			get
			{
				return this.texture;
			}
			private set
			{
				this.texture = value;
			}
		}

		static TO()
		{
			HM log;
			// The editor logs through MM.D, every other platform through MM.C.
			if (Platform.IsUnityEditor)
			{
				HM editorLog = MM.D;
				log = editorLog;
			}
			else
			{
				log = MM.C;
			}
			BitmapFont.Log = log;
		}

		/// <summary>
		/// Stores the font texture and loads with no base texture, which skips the atlas offset
		/// step; the three-argument overload does not set Texture itself.
		/// </summary>
		public bool Load(TextAsset fontFile, FastTexture fontTexture)
		{
			this.Texture = fontTexture;
			return this.Load(fontFile, null, fontTexture);
		}

		public bool Load(TextAsset fontFile, FastTexture baseTexture, FastTexture fontTexture)
		{
			// Collects the charset fields during the second pass; it is assigned to Charset only
			// at the end.
			BitmapFont.CharsetInfo info = default(BitmapFont.CharsetInfo);
			char[] separators = new char[VQ.C(63894)];
			separators[VQ.C(63898)] = (char)VQ.C(63902);
			separators[VQ.C(63906)] = (char)VQ.C(63910);
			// Atlas offsets (offsetX, offsetY) and file adjustments (adjustX, adjustY) start from
			// VQ.cte constants, and all four are added to every glyph position.
			float offsetX = VQ.cte(63914);
			float offsetY = VQ.cte(63918);
			float adjustX = VQ.cte(63922);
			float adjustY = VQ.cte(63926);
			// The offset applies only when both textures are in the atlas with the same main
			// texture; otherwise the reasons are logged and the starting offsets stay.
			if (baseTexture != null && fontTexture != null)
			{
				if (!baseTexture.InAtlas || !fontTexture.InAtlas || baseTexture.MainTextureUniqueID != fontTexture.MainTextureUniqueID)
				{
					BitmapFont.Log.D(UQ.C(266441));
					BitmapFont.Log.D(UQ.C(266512) + baseTexture.InAtlas);
					BitmapFont.Log.D(UQ.C(266547) + fontTexture.InAtlas);
					BitmapFont.Log.D(UQ.C(266592) + baseTexture.MainTextureUniqueID);
					BitmapFont.Log.D(UQ.C(266651) + fontTexture.MainTextureUniqueID);
				}
				else
				{
					// Horizontal distance in pixels between the two regions, e.g. UV xMin 0.5
					// against 0.25 on a 1024-wide texture gives 256.
					offsetX = (fontTexture.UVRect.xMin - baseTexture.UVRect.xMin) * (float)baseTexture.Texture.width;
					float scale;
					// The vertical factor depends on the font texture's shader; the difference of
					// the UV tops is scaled to pixels by it, then corrected by the two textures'
					// height difference.
					if ((int)fontTexture.Shader == VQ.C(63930))
					{
						scale = VQ.cte(63934);
					}
					else
					{
						scale = VQ.cte(63938);
					}
					offsetY = (fontTexture.UVRect.yMax - baseTexture.UVRect.yMax) * (float)baseTexture.Texture.height * scale + baseTexture.Height - fontTexture.Height;
				}
			}
			// The reader and stream serve both passes and are closed only after the second.
			MemoryStream memoryStream = new MemoryStream(fontFile.bytes);
			StreamReader streamReader = new StreamReader(memoryStream);
			int glyphCount = VQ.C(63942);
			string line;
			// The first pass only sizes the array: on each glyph line it finds the id key and
			// raises the count from any id that reaches the current count.
			while ((line = streamReader.ReadLine()) != null)
			{
				string[] parts = line.Split(separators);
				if (parts[VQ.C(63946)] == UQ.C(266720))
				{
					for (int i = VQ.C(63950); i < parts.Length; i += VQ.C(63962))
					{
						if (parts[i] == UQ.C(264909))
						{
							int id = int.Parse(parts[i + VQ.C(63954)]);
							if (id >= glyphCount)
							{
								glyphCount = id + VQ.C(63958);
							}
						}
					}
				}
			}
			// Existing glyph objects are carried over at their indices, so loading a second file
			// into the same instance merges into the earlier glyphs, and the array never shrinks.
			int oldLength = (this.Chars != null ? this.Chars.Length : VQ.C(63966));
			int newLength = Math.Max(glyphCount, oldLength);
			BitmapFont.Glyph[] glyphs = new BitmapFont.Glyph[newLength];
			for (int j = VQ.C(63970); j < newLength; j += VQ.C(63974))
			{
				glyphs[j] = (j >= oldLength ? new BitmapFont.Glyph() : this.Chars[j]);
			}
			this.Chars = glyphs;
			// The reader's buffer must be dropped before the stream is moved back, or ReadLine
			// would keep returning text buffered during the first pass.
			streamReader.DiscardBufferedData();
			streamReader.BaseStream.Seek((long)VQ.C(63978), (SeekOrigin)VQ.C(63982));
			streamReader.BaseStream.Position = (long)VQ.C(63986);
			while ((line = streamReader.ReadLine()) != null)
			{
				string[] parts = line.Split(separators);
				// The second pass dispatches on the first field of each line; each matched key's
				// value is read from a fixed offset after the key.
				if (parts[VQ.C(63990)] == UQ.C(266729))
				{
					for (int k = VQ.C(63994); k < parts.Length; k += VQ.C(64010))
					{
						if (parts[k] == UQ.C(266738))
						{
							// The adjustments affect only glyph lines read after this line, since
							// each line's values are used as it is read.
							info.Size = int.Parse(parts[k + VQ.C(63998)]);
						}
						if (parts[k] == UQ.C(266747))
						{
							adjustX = float.Parse(parts[k + VQ.C(64002)]);
						}
						if (parts[k] == UQ.C(266774))
						{
							adjustY = float.Parse(parts[k + VQ.C(64006)]);
						}
					}
				}
				else if (parts[VQ.C(64014)] == UQ.C(266801))
				{
					for (int l = VQ.C(64018); l < parts.Length; l += VQ.C(64058))
					{
						string key = parts[l];
						if (key != null)
						{
							if (BitmapFont.commonKeys == null)
							{
								Dictionary<string, int> keys = new Dictionary<string, int>(VQ.C(64022))
								{
									{ UQ.C(266814), VQ.C(64026) },
									{ UQ.C(266835), VQ.C(64030) },
									{ UQ.C(266844), VQ.C(64034) },
									{ UQ.C(266857), VQ.C(64038) }
								};
								BitmapFont.commonKeys = keys;
							}
							int keyIndex;
							if (BitmapFont.commonKeys.TryGetValue(key, out keyIndex))
							{
								switch (keyIndex)
								{
									case 0:
									{
										// Line height is also kept in the field so later glyph
										// lines and Measure can use it.
										info.LineHeight = int.Parse(parts[l + VQ.C(64042)]);
										this.lineHeight = info.LineHeight;
										continue;
									}
									case 1:
									{
										info.Base = int.Parse(parts[l + VQ.C(64046)]);
										continue;
									}
									case 2:
									{
										info.ScaleWidth = int.Parse(parts[l + VQ.C(64050)]);
										// A scale width that differs from the texture's RealWidth
										// is only logged; loading carries on.
										if (info.ScaleWidth != fontTexture.RealWidth)
										{
											BitmapFont.Log.D(UQ.C(266870) + fontTexture.Name + UQ.C(266899));
										}
										continue;
									}
									case 3:
									{
										info.ScaleHeight = int.Parse(parts[l + VQ.C(64054)]);
										if (info.ScaleHeight != fontTexture.Height)
										{
											BitmapFont.Log.D(UQ.C(266870) + fontTexture.Name + UQ.C(267018));
										}
										continue;
									}
									default:
									{
										continue;
									}
								}
							}
						}
					}
				}
				else if (parts[VQ.C(64062)] == UQ.C(266720))
				{
					// The id key, the same one the first pass counted, selects the glyph, and the
					// fields after it write into that glyph; fields listed before it on a line
					// land on the glyph at the starting index.
					int glyphId = VQ.C(64066);
					for (int m = VQ.C(64070); m < parts.Length; m += VQ.C(64142))
					{
						string key = parts[m];
						if (key != null)
						{
							if (BitmapFont.charKeys == null)
							{
								Dictionary<string, int> keys = new Dictionary<string, int>(VQ.C(64074))
								{
									{ UQ.C(264909), VQ.C(64078) },
									{ UQ.C(41123), VQ.C(64082) },
									{ UQ.C(267139), VQ.C(64086) },
									{ UQ.C(265336), VQ.C(64090) },
									{ UQ.C(265347), VQ.C(64094) },
									{ UQ.C(267142), VQ.C(64098) },
									{ UQ.C(267157), VQ.C(64102) },
									{ UQ.C(267172), VQ.C(64106) }
								};
								BitmapFont.charKeys = keys;
							}
							int keyIndex;
							if (BitmapFont.charKeys.TryGetValue(key, out keyIndex))
							{
								switch (keyIndex)
								{
									case 0:
									{
										glyphId = int.Parse(parts[m + VQ.C(64110)]);
										continue;
									}
									case 1:
									{
										this.Chars[glyphId].X = (float)int.Parse(parts[m + VQ.C(64114)]) + offsetX + adjustX;
										continue;
									}
									case 2:
									{
										// Flips the row against the scale height, then shifts it;
										// e.g. scale height 256 and y 40 give 216 before offsets.
										// This needs the common line read earlier, since
										// ScaleHeight is otherwise zero.
										this.Chars[glyphId].Y = (float)(info.ScaleHeight - int.Parse(parts[m + VQ.C(64118)])) + offsetY + adjustY;
										continue;
									}
									case 3:
									{
										this.Chars[glyphId].Width = int.Parse(parts[m + VQ.C(64122)]);
										continue;
									}
									case 4:
									{
										this.Chars[glyphId].Height = int.Parse(parts[m + VQ.C(64126)]);
										continue;
									}
									case 5:
									{
										this.Chars[glyphId].OffsetX = int.Parse(parts[m + VQ.C(64130)]);
										continue;
									}
									case 6:
									{
										// Re-bases the offset on baseline minus line height, e.g.
										// 5 + 20 - 24 = 1; both values come from the common line,
										// so it must precede glyph lines.
										this.Chars[glyphId].OffsetY = int.Parse(parts[m + VQ.C(64134)]) + info.Base - this.lineHeight;
										continue;
									}
									case 7:
									{
										this.Chars[glyphId].Advance = int.Parse(parts[m + VQ.C(64138)]);
										continue;
									}
									default:
									{
										continue;
									}
								}
							}
						}
					}
				}
			}
			// Close is skipped on Metro builds; Dispose runs on every platform.
			bool isUnityMetro = Platform.IsUnityMetro;
			if (!isUnityMetro)
			{
				streamReader.Close();
			}
			streamReader.Dispose();
			if (!isUnityMetro)
			{
				memoryStream.Close();
			}
			memoryStream.Dispose();
			// The parsed info replaces Charset only while the stored Pages is zero, and nothing in
			// this method sets Pages.
			if (this.Charset.Pages == 0)
			{
				this.Charset = info;
			}
			// The result is a VQ.C constant, not an outcome of parsing.
			return VQ.C(64146) != 0;
		}

		/// <summary>
		/// Adds each glyph's advance times scale, e.g. advances 10 and 12 at scale 0.5 give a width
		/// of 11; the height is one line height times scale whatever the text holds.
		/// </summary>
		public BitmapFont.TextSize Measure(string text, float scale)
		{
			BitmapFont.TextSize size = default(BitmapFont.TextSize);
			for (int i = VQ.C(64150); i < text.Length; i += VQ.C(64186))
			{
				char chr = text[i];
				// Three character codes given by VQ.C constants are skipped, and codes at or
				// beyond the array length add nothing.
				if (text[i] != VQ.C(64154) && text[i] != VQ.C(64158) && text[i] != VQ.C(64162))
				{
					if (chr < this.Chars.Length)
					{
						BitmapFont.Glyph glyph = this.Chars[(int)chr];
						// For a missing glyph, the code and the array length are written to the
						// Unity log.
						if (glyph == null)
						{
							object[] parts = new object[VQ.C(64166)];
							parts[VQ.C(64170)] = UQ.C(267189);
							parts[VQ.C(64174)] = (int)chr;
							parts[VQ.C(64178)] = UQ.C(267198);
							parts[VQ.C(64182)] = this.Chars.Length;
							Debug.Log(string.Concat(parts));
						}
						float advance = (float)glyph.Advance * scale;
						size.Width = size.Width + advance;
					}
				}
			}
			size.Height = (float)this.lineHeight * scale;
			return size;
		}

		public BitmapFont.TextSize MeasureSample(float scale)
		{
			// Adds up advances over a fixed sample string in the same way, without skipping any
			// characters.
			string sample = UQ.C(267231);
			BitmapFont.TextSize size = default(BitmapFont.TextSize);
			for (int i = VQ.C(64190); i < sample.Length; i += VQ.C(64194))
			{
				char chr = sample[i];
				if (chr < this.Chars.Length)
				{
					BitmapFont.Glyph glyph = this.Chars[(int)chr];
					float advance = (float)glyph.Advance * scale;
					size.Width = size.Width + advance;
				}
			}
			size.Height = (float)this.lineHeight * scale;
			return size;
		}

		public void GetSampleSize(out XP width, out XP height)
		{
			// Measured at a VQ.cte scale, then each dimension is wrapped through XP.D.
			BitmapFont.TextSize size = this.MeasureSample(VQ.cte(64198));
			width = XP.D(size.Width);
			height = XP.D(size.Height);
		}

		public void GetTextSize(out XP width, out XP height, string text)
		{
			BitmapFont.TextSize size = this.Measure(text, VQ.cte(64202));
			width = XP.D(size.Width);
			height = XP.D(size.Height);
		}

		// Letter names of the two measurements.

		public void C(out XP width, out XP height, string text)
		{
			GetTextSize(out width, out height, text);
		}

		public void C(out XP width, out XP height)
		{
			GetSampleSize(out width, out height);
		}

		// Letter names: C(asset, texture[, texture]) = Load, C(text, scale) = Measure.
		// TO.SO is TextSize and TO.QO is Glyph at the letter call sites.
		public bool C(TextAsset fontFile, FastTexture fontTexture)
		{
			return Load(fontFile, fontTexture);
		}

		public bool C(TextAsset fontFile, FastTexture baseTexture, FastTexture fontTexture)
		{
			return Load(fontFile, baseTexture, fontTexture);
		}

		public BitmapFont.TextSize C(string text, float scale)
		{
			return Measure(text, scale);
		}

		/// <summary>EndCampaignScreen's name for GetTextSize.</summary>
		public void Dimensions(out XP width, out XP height, string text)
		{
			GetTextSize(out width, out height, text);
		}

		/// <summary>
		/// One glyph's atlas position (X, Y), pixel size, drawing offsets and horizontal advance,
		/// all filled by Load.
		/// </summary>
		public sealed class Glyph
		{
			public float X;

			public float Y;

			public int Width;

			public int Height;

			public int OffsetX;

			public int OffsetY;

			public int Advance;

			public Glyph()
			{
			}

			// Names GUIRenderer and PurchasePanel use: C/D = X/Y, ccp/ccq = Width/Height,
			// E/F = OffsetX/OffsetY, G = Advance.
			public float C { get { return X; } set { X = value; } }

			public float D { get { return Y; } set { Y = value; } }

			public int ccp { get { return Width; } set { Width = value; } }

			public int ccq { get { return Height; } set { Height = value; } }

			public int E { get { return OffsetX; } set { OffsetX = value; } }

			public int F { get { return OffsetY; } set { OffsetY = value; } }

			public int G { get { return Advance; } set { Advance = value; } }
		}

		/// <summary>
		/// Header values from the font file as Load reads them; ScaleHeight also feeds every
		/// glyph's Y.
		/// </summary>
		public struct CharsetInfo
		{
			public int LineHeight;

			public int Base;

			public int Size;

			public int ScaleWidth;

			public int ScaleHeight;

			public int Pages;
		}

		/// <summary>
		/// Measure and MeasureSample fill Width and Height and leave Count at its default.
		/// </summary>
		public struct TextSize
		{
			public int Count;

			public float Width;

			public float Height;

			// GUIRenderer's names: ccr = Width, D = Height.
			public float ccr { get { return Width; } set { Width = value; } }

			public float D { get { return Height; } set { Height = value; } }
		}
	}
}
