/*
 * Draws a scene's renderables as textured quads through Unity's immediate-mode GL. czz (or
 * LoadStyles) must run first: it fills the quad pool, builds a white texture and creates the two
 * materials. C turns each sprite, label glyph or MB node into pooled quads and batches them until
 * the node's texture id changes. Flush then draws the batch with the material BindMaterial chose,
 * and a final Flush draws whatever is left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public sealed class EM
	{
		protected List<Mesh> meshes = new List<Mesh>();
		protected Int32 lastTextureId;
		protected Quad[] quads = new Quad[VQ.C(53588)];
		protected Int32 quadCount;
		protected Material defaultMaterial;
		protected Material alternateMaterial;
		protected Material currentMaterial;
		protected XP screenWidth;
		protected XP screenHeight;
		protected FastTexture whiteTexture;
		protected static Boolean s_flag = VQ.C(53592) != 0;

		/// <summary>
		/// Returns the next free pool slot without claiming it. Only CommitQuad advances quadCount,
		/// so a slot that is fetched but not committed is handed out again. When the pool is full
		/// it grows by a fixed step, keeping the existing Quads and filling the new slots.
		/// </summary>
		protected Quad NextQuad()
		{
			if (quads.Length == quadCount)
			{
				Quad[] _new = new Quad[quads.Length + VQ.C(53300)];
				for (var i = 0; i < quads.Length; i++) _new[i] = quads[i];
				for (var i = quads.Length; i < _new.Length; i++) _new[i] = new Quad();
				quads = _new;
			}
			return quads[quadCount];
		}

		public void czz()
		{
			screenWidth = XP.D(Stage.ScreenWidth);
			screenHeight = XP.D(Stage.ScreenHeight);
			Int32 i;
			// Every slot needs an instance because NextQuad returns entries as they are and C
			// writes into them.
			for (i = 0; i < quads.Length; i++) quads[i] = new Quad();
			// A small texture painted white, used for MB quads and for nodes that have no texture
			// of their own.
			Texture2D tex = new Texture2D(VQ.C(53324), VQ.C(53328), (TextureFormat)VQ.C(53332), VQ.C(53336) != 0);
			for (Int32 k = VQ.C(53340); k < VQ.C(53360); k += VQ.C(53356))
				for (Int32 j = VQ.C(53344); j < VQ.C(53352); j += VQ.C(53348)) tex.SetPixel(j, k, Color.white);
			tex.Apply(VQ.C(53364) != 0);
			whiteTexture = new FastTexture(tex, VQ.cte(53368));
			defaultMaterial = new Material(Shader.Find(UQ.C(39335)));
			alternateMaterial = new Material(Shader.Find(UQ.C(30582)));
		}


		/// <summary>
		/// Game calls czz under this name at start.
		/// </summary>
		public void LoadStyles()
		{
			czz();
		}

		/// <summary>
		/// Game calls C(DC) under this name to draw the world container.
		/// </summary>
		public void RenderMain(DC scene)
		{
			C(scene);
		}

		protected void Flush()
		{
			if (quadCount == 0) return;

			GL.PushMatrix();

			// Draws with the material bound by the latest BindMaterial, so C must flush before
			// rebinding.
			currentMaterial.SetPass(VQ.C(53372));

			GL.LoadPixelMatrix(VQ.cte(53376), Stage.ScreenWidth - VQ.C(53380), VQ.cte(53384), Stage.ScreenHeight - VQ.C(53388));

			GL.Begin(VQ.C(53392));
			// Each quad emits four vertices in the order 01, 11, 10, 00, with U1/V1 and U0/V0
			// paired to the matching corners, so the corner fields and UV fields must stay
			// consistent.
			for (int j = 0; j < quadCount; j++)
			{
				Quad _vtx = quads[j];
				GL.Color(_vtx.Tint);

				GL.TexCoord2(_vtx.U0.dfh(), _vtx.V1.dfh());
				GL.Vertex(_vtx.Corner01);
				GL.Color(_vtx.Tint);


				GL.TexCoord2(_vtx.U1.dfh(), _vtx.V1.dfh());
				GL.Vertex(_vtx.Corner11);
				GL.Color(_vtx.Tint);


				GL.TexCoord2(_vtx.U1.dfh(), _vtx.V0.dfh());
				GL.Vertex(_vtx.Corner10);
				GL.Color(_vtx.Tint);


				GL.TexCoord2(_vtx.U0.dfh(), _vtx.V0.dfh());
				GL.Vertex(_vtx.Corner00);
			}
			GL.End();

			GL.PopMatrix();

			quadCount = VQ.C(53404);
		}

		protected void CommitQuad(FastTexture texture, Quad quad)
		{
			// Atlas textures keep UVs relative to their own image, and this maps them into the
			// atlas sub-rectangle using its min corner and size. quadCount rises only here, which
			// is what makes the slot from NextQuad part of the batch.
			if (texture.InAtlas)
			{
				Rect uv = texture.UVRect;
				quad.U0 = XP.E(XP.D(uv.xMin), XP.C(quad.U0, XP.D(uv.width)));
				quad.V0 = XP.E(XP.D(uv.yMin), XP.C(quad.V0, XP.D(uv.height)));
				quad.U1 = XP.E(XP.D(uv.xMin), XP.C(quad.U1, XP.D(uv.width)));
				quad.V1 = XP.E(XP.D(uv.yMin), XP.C(quad.V1, XP.D(uv.height)));
			}
			quadCount += VQ.C(53408);
		}

		protected void BindMaterial(K node)
		{
			FastTexture texture = whiteTexture;
			TB sprite = node as TB;
			if (sprite != null) texture = sprite.get_L();
			WB label = node as WB;
			if (label != null) texture = label.get_L().Texture;

			EShader _shader = texture.Shader;

			// Only the one shader value named by the constant gets the alternate material, while
			// the default value and every other value get the default material. Setting the
			// texture changes what the next Flush draws, which is why the pending batch is flushed
			// first.
			if ((_shader == default(EShader)) || (_shader != (EShader)VQ.C(53412)))
			{
				defaultMaterial.SetTexture(UQ.C(39372), texture.Texture);
				currentMaterial = defaultMaterial;

			}
			else
			{
				alternateMaterial.SetTexture(UQ.C(39372), texture.Texture);
				currentMaterial = alternateMaterial;
			}
		}

		public void C(DC scene)
		{
			// When the scene camera has a target and that target's get_E() is true, nothing is
			// drawn in this call.
			if (((scene.Camera != null) && (scene.Camera.Target != null))
				&& scene.Camera.Target.get_E()) return;

			lastTextureId = VQ.C(53416);

			int _current_texture_id = VQ.C(53420);
			foreach (K node in scene.GetRenderables())
			{
				// A change of texture id closes the batch: the pending quads are drawn with the
				// old material before BindMaterial switches it.
				if (_current_texture_id != node.get_L())
				{
					Flush();
					BindMaterial(node);
					_current_texture_id = node.get_L();
				}

				if (node is TB)
				{
					TB sp = (TB)node;
					Quad _dang = NextQuad();
					Matrix4x4 m = node.L();
					XP x1wdt = sp.get_H();
					float wdt = x1wdt.dfh() * VQ.cte(53424);
					XP x1hgt = sp.get_I();
					float hgt = x1hgt.dfh() * VQ.cte(53428);
					// Corners are built around the node's origin in local space from the scaled
					// width and height, then moved by the node's matrix.
					_dang.Corner00 = m.MultiplyPoint(new Vector3(-wdt, -hgt, VQ.cte(53432)));
					_dang.Corner10 = m.MultiplyPoint(new Vector3(wdt, -hgt, VQ.cte(53436)));
					_dang.Corner01 = m.MultiplyPoint(new Vector3(-wdt, hgt, VQ.cte(53440)));
					_dang.Corner11 = m.MultiplyPoint(new Vector3(wdt, hgt, VQ.cte(53444)));
					_dang.Tint = sp.get_F();
					_dang.U0 = XP.D(VQ.C(53448));
					_dang.V0 = XP.D(VQ.C(53452));
					_dang.U1 = XP.D(VQ.C(53456));
					_dang.V1 = XP.D(VQ.C(53460));
					CommitQuad(sp.get_L(), _dang);
				}
				else if (((node is WB) && (((WB)node).Text.Length > VQ.C(53464))))
				{
					WB label = (WB)node;
					TO font = label.get_L();
					FastTexture fTex = font.Texture;
					float pW = VQ.cte(53468) / fTex.RealWidth;
					float pH = VQ.cte(53472) / fTex.RealHeight;
					string sText = label.Text;
					XP x1wdt = label.get_H();
					float wdt = x1wdt.dfh();
					XP x1hgt = label.get_I();
					float hgt = x1hgt.dfh();
					float xPos = -wdt * VQ.cte(53476);
					float yPos = -hgt * VQ.cte(53480);
					TO.TextSize cScale = font.C(sText, VQ.cte(53484));
					// wScale and hScale stretch the font's measured text size to the label's width
					// and height, so the glyph metrics are scaled to fill the label.
					float wScale = wdt / cScale.ccr;
					float hScale = hgt / cScale.D;

					Matrix4x4 m = node.L();

					for (Int32 i = 0; i < sText.Length; i++)
					{
						char charToDisplay = sText[i];
						// Three specific character codes are drawn as one substitute character.
						// Codes beyond the font's glyph table are skipped without advancing xPos.
						if (((sText[i] == VQ.C(53492)) || (sText[i] == VQ.C(53496)))
							 || (sText[i] == VQ.C(53500))) charToDisplay = (char)VQ.C(53504);
						if (charToDisplay >= font.Chars.Length) continue;

						TO.Glyph cur = font.Chars[charToDisplay];
						float w1 = (cur.E * wScale);
						float w2 = (cur.F * hScale);
						float w3 = (cur.G * wScale);
						float w4 = (cur.ccp * wScale);
						float w5 = (cur.ccq * hScale);
						Quad _vsp = NextQuad();

						_vsp.Corner00 = m.MultiplyPoint(new Vector3(xPos + w1, -(yPos + w2), VQ.cte(53508)));
						_vsp.Corner10 = m.MultiplyPoint(new Vector3((xPos + w1) + w4, -(yPos + w2), VQ.cte(53512)));
						_vsp.Corner01 = m.MultiplyPoint(new Vector3(xPos + w1, -((yPos + w2) + w5), VQ.cte(53516)));
						_vsp.Corner11 = m.MultiplyPoint(new Vector3((xPos + w1) + w4, -((yPos + w2) + w5), VQ.cte(53520)));

						// Characters for which UM.C is true get a fixed colour and keep only the
						// label's alpha.
						if (UM.C(charToDisplay)) _vsp.Tint = new Color(VQ.cte(53524), VQ.cte(53528), VQ.cte(53532), label.get_F().a);
						else _vsp.Tint = label.get_F();
						_vsp.U0 = XP.D(cur.C * pW);
						_vsp.V0 = XP.D(cur.D * pH);
						_vsp.U1 = XP.D((cur.C + cur.ccp) * pW);
						_vsp.V1 = XP.D((cur.D - cur.ccq) * pH);

						CommitQuad(fTex, _vsp);
						// Advances the pen by w3, the glyph's scaled G metric, which is separate
						// from the drawn width w4.
						xPos += w3;
					}
				}
				else if (node is MB)
				{
					MB sp = (MB)node;
					Quad _dang = NextQuad();
					Matrix4x4 m = sp.L();
					XP x1wdt = sp.get_H();
					float wdt = x1wdt.dfh() * VQ.cte(53540);
					XP x1hgt = sp.get_I();
					float hgt = x1hgt.dfh() * VQ.cte(53544);
					_dang.Corner00 = m.MultiplyPoint(new Vector3(-wdt, -hgt, VQ.cte(53548)));
					_dang.Corner10 = m.MultiplyPoint(new Vector3(wdt, -hgt, VQ.cte(53552)));
					_dang.Corner01 = m.MultiplyPoint(new Vector3(-wdt, hgt, VQ.cte(53556)));
					_dang.Corner11 = m.MultiplyPoint(new Vector3(wdt, hgt, VQ.cte(53560)));
					_dang.Tint = new Color(sp.get_F().r, sp.get_F().g, sp.get_F().b, sp.get_C().dfh());
					// The UVs are shifted by pW and pH, steps scaled by the white texture's size,
					// before being remapped like any other quad.
					XP pW = XP.D(VQ.cte(53564) / whiteTexture.RealWidth);
					XP pH = XP.D(VQ.cte(53568) / whiteTexture.RealHeight);
					_dang.U0 = XP.E(XP.D(VQ.C(53572)), pW);
					_dang.V0 = XP.E(XP.D(VQ.C(53576)), pH);
					_dang.U1 = XP.F(XP.D(VQ.C(53580)), pW);
					_dang.V1 = XP.F(XP.D(VQ.C(53584)), pH);
					CommitQuad(whiteTexture, _dang);
				}
			}

			// Draws the quads left over after the last texture change.
			Flush();
		}

		protected sealed class Quad
		{
			public Vector3 Corner00;
			public Vector3 Corner10;
			public Vector3 Corner01;
			public Vector3 Corner11;
			public XP U0;
			public XP U1;
			public XP V0;
			public XP V1;
			public Color Tint;
			public Quad()
			{
			}
		}
	}
}
