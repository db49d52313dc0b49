/*
 * Keeps one mesh and one material per projectile kind and, on each Draw call, rebuilds every
 * non-empty kind's mesh from the projectile list in the passed state, then draws it at once. Each
 * projectile becomes a strip: every path position behind it adds a pair of vertices on either
 * side, with colour and UV, and quads join the pairs. The constructor fills the table for every
 * kind, so Draw can look up each kind without checking.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Visual part of projectiles.
	/// </summary>
	public sealed class HB
	{
		//-------------------------------------------------------------------
		// Types.

		protected sealed class TypeData
		{
			public Mesh Mesh;
			public Material Material;
			
			public TypeData(Texture2D tex)
			{
				Mesh = new Mesh();
				Material = new Material(Shader.Find("Particles/PixelTails"));
				Material.mainTexture = tex;
				Material.color = Color.white;
			}
		}

		//-------------------------------------------------------------------
		// Fields.

		/// <summary>
		/// The type to the mesh.
		/// </summary>
		protected Dictionary<EProjectile, TypeData> _meshes = new Dictionary<EProjectile, TypeData>();

		//-------------------------------------------------------------------
		// Methods.

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="textures">Textures indexed by type.</param>
		public HB(Texture2D[] textures)
		{
			// Every enum value gets an entry; a kind whose index is past the end of textures gets
			// a material with a null texture.
			foreach (EProjectile type in Enum.GetValues(typeof(EProjectile)))
			{
				int typeInt = (int)type;
				Texture2D tex = null;
				if (typeInt < textures.Length)
				{
					tex = textures[typeInt];
				}

				TypeData data = new TypeData(tex);
				_meshes.Add(type, data);
			}
		}

		/// <summary>
		/// Draws tails.
		/// </summary>
		/// <param name="state">State to draws projectiles from.</param>
		/// <param name="sideDir">Direction used for the width of the tails.</param>
		/// <param name="maxBrightness">Brightness factor.</param>
		public void Draw(HK state, AQ sideDir, XP maxBrightness)
		{
			XP minBrightness = Global.Consts.Battle.Particles.ProjectilesTail.BrightnessMin;
			XP brightness = minBrightness + ((XP)VQ.C(2184) - minBrightness) * maxBrightness;
			foreach (EProjectile type in Enum.GetValues(typeof(EProjectile)))
			{
				List<FK> listInfos = state.get_C()[type];
				int count = listInfos.Count;
				// A skipped kind keeps its mesh from the last call but is not drawn this time.
				if (count <= 0) // Nothing to draw.
					continue;

				TypeData meshInfo = _meshes[type];
				
				// Generate data for the mesh.
				meshInfo.Mesh.Clear();
				// The arrays hold exactly count blocks, so pointIdx, mirrorIdx and triIdx must
				// move forward by one block per projectile.
				Vector3[] vertices = new Vector3[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
				Vector2[] uvs = new Vector2[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
				int[] triangles = new int[count * Global.Consts.Battle.Particles.ProjectilesTail.TrianglePoints];
				Color[] colors = new Color[count * Global.Consts.Battle.Particles.ProjectilesTail.Vertices];
				int pathIdx = VQ.C(2188);
				int pointIdx = VQ.C(2192);
				int mirrorIdx = VQ.C(2196);
				int triIdx = VQ.C(2200);
				foreach (FK info in listInfos)
				{
					AQ projTailDir = AQ.L(info.Balistics.Direction, AQ.T(info.Balistics.Position, sideDir)).get_G();
					// The second and third components are swapped here, as for pDelta below, so
					// both vectors use the same order.
					projTailDir = new AQ(projTailDir.cmu, projTailDir.cmw, projTailDir.cmv);
					XP timeNormalized = info.Balistics.ElapsedTime / info.Balistics.Duration;
					for (int j = VQ.C(2204); j < Global.Consts.Battle.Particles.ProjectilesTail.PathPositions; j += VQ.C(2292))
					{
						XP t = timeNormalized;
						// Distance behind the head is turned into time by dividing by Speed and
						// Duration; with Speed 10, Duration 2 and TailStartDist 4, t moves back by
						// 0.2.
						if (j == 0)
						{
							t = t - Global.Consts.Battle.Particles.ProjectilesTail.TailStartDist / info.Balistics.Speed / info.Balistics.Duration;
						}
						else
						{
							t = t - (Global.Consts.Battle.Particles.ProjectilesTail.TailSecondDist + Global.Consts.Battle.Particles.ProjectilesTail.TailNextQuadsLen * (XP)(j - VQ.C(2208))) / info.Balistics.Speed / info.Balistics.Duration;
						}
						// With t clamped, an early point falls on the path instead of before its
						// start.
						t = CQ.dft(t);
						AQ pDelta = info.Balistics.C(t);
						pDelta = new AQ(pDelta.cmu, pDelta.cmw, pDelta.cmv);

						XP halfWidth = (XP)(VQ.cte(2212) + VQ.cte(2216) * j / Global.Consts.Battle.Particles.ProjectilesTail.PathPositions);
						vertices[pointIdx] = AQ.U(pDelta, AQ.J(projTailDir, halfWidth)).C();
						// Both edge vertices of a pair share one colour and one UV x, so the
						// texture and fade run across the strip evenly.
						vertices[mirrorIdx] = AQ.T(pDelta, AQ.J(projTailDir, halfWidth)).C();

						XP[] dAlphas = new XP[VQ.C(2220)];
						dAlphas[VQ.C(2224)] = (XP)VQ.cte(2228);
						dAlphas[VQ.C(2232)] = (XP)VQ.cte(2236);
						dAlphas[VQ.C(2240)] = (XP)VQ.cte(2244);
						dAlphas[VQ.C(2248)] = (XP)VQ.cte(2252);
						dAlphas[VQ.C(2256)] = (XP)VQ.cte(2260);
						dAlphas[VQ.C(2264)] = (XP)VQ.cte(2268);
						XP dAlpha = dAlphas[j];
						XP ageAlpha = (XP)VQ.cte(2272) - (CQ.C(info.Balistics.ElapsedTime, info.Balistics.Duration) - info.Balistics.Duration) / (info.Balistics.TotalDuration - info.Balistics.Duration);
						Color col = new Color(Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.dfh(), Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.dfh(), Global.Consts.Battle.Particles.ProjectilesTail.MaxAlpha.dfh(), (dAlpha * ageAlpha).dfh());
						col *= brightness.dfh();
						colors[pointIdx] = col;
						colors[mirrorIdx] = col;

						// UV x is the distance travelled at t, so the texture repeats by distance
						// and not by tail length; t 0.5, Duration 2 and Speed 10 give 10.
						float uvX = (t * info.Balistics.Duration * info.Balistics.Speed).dfh();
						uvs[pointIdx] = new Vector2(uvX, VQ.cte(2276));
						uvs[mirrorIdx] = new Vector2(uvX, VQ.cte(2280));

						pointIdx += VQ.C(2284);
						mirrorIdx += VQ.C(2288);
					}

					for (int j = VQ.C(2296); j < Global.Consts.Battle.Particles.ProjectilesTail.Quads; j += VQ.C(2348))
					{
						// verIdx points into the block of the current projectile, so triangles
						// never join vertices of two projectiles.
						int verIdx = pathIdx * Global.Consts.Battle.Particles.ProjectilesTail.Vertices + j * VQ.C(2300);
						triangles[triIdx] = verIdx;
						triIdx += VQ.C(2304);
						triangles[triIdx] = verIdx + VQ.C(2312);
						triIdx += VQ.C(2308);
						triangles[triIdx] = verIdx + VQ.C(2320);
						triIdx += VQ.C(2316);

						triangles[triIdx] = verIdx + VQ.C(2328);
						triIdx += VQ.C(2324);
						triangles[triIdx] = verIdx + VQ.C(2336);
						triIdx += VQ.C(2332);
						triangles[triIdx] = verIdx + VQ.C(2344);
						triIdx += VQ.C(2340);
					}

					// pathIdx counts projectiles and selects the vertex block for the next one.
					pathIdx += VQ.C(2352);
				}

				// After Clear, vertices must be set before triangles, since Unity checks triangle
				// indices against the vertex count.
				meshInfo.Mesh.vertices = vertices;
				meshInfo.Mesh.uv = uvs;
				meshInfo.Mesh.triangles = triangles;
				meshInfo.Mesh.colors = colors;
				// SetPass binds the material that DrawMeshNow then uses right away, so no later
				// material change affects this mesh.
				meshInfo.Material.SetPass(VQ.C(2356));
				Graphics.DrawMeshNow(meshInfo.Mesh, Vector3.zero, Quaternion.identity);
			}
		}

		/// <summary>
		/// Same as Draw.
		/// </summary>
		public void C(HK state, AQ sideDir, XP maxBrightness)
		{
			// Another name for Draw, with the same arguments and behaviour.
			Draw(state, sideDir, maxBrightness);
		}
	} // class ProjectileTailsDrawer
} // namespace A
