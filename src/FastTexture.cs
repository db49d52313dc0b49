using System;
using UnityEngine;

/// <summary>
/// Предоставляет данные об одной текстуре, включая: имя текстуры, сам объект Texture2D, ссылку на атлас, координаты UV и пр.
/// </summary>
[Serializable]
public class FastTexture
{
	public string Name;
	/// <summary>
	/// Initializes a new instance of the <see cref="FastTexture"/> class.
	/// </summary>
	/// <param name="texture">The UnityEngine.Texture object to source the texture information.</param>
	/// <param name="scale">The scale applied to the displayed size.</param>
	public FastTexture(Texture2D texture, float scale = 1f)
	{
		m_nMainTextureUniqueID = A.VQ.C(53220);
		m_nMainTextureUniqueID = texture.GetNativeTextureID();
		m_bInAtlas = A.VQ.C(53224) != 0;
		m_texture = texture;
		m_uvRect = new Rect(A.VQ.cte(53228), A.VQ.cte(53232), A.VQ.cte(53236), A.VQ.cte(53240));
		Name = texture.name;
		m_nRealWidth = texture.width;
		m_nRealHeight = texture.height;
		D(scale);
		m_eShader = (EShader)A.VQ.C(53244);
	}

	/// <summary>
	/// Gets or sets the texture's unique ID.
	/// </summary>
	/// <value>The texture's unique ID.</value>		
	public int MainTextureUniqueID { get { return m_nMainTextureUniqueID; } set { m_nMainTextureUniqueID = value; } }

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="FastTexture"/> is in atlas.
	/// </summary>
	/// <value><c>true</c> if in atlas; otherwise, <c>false</c>.</value>		
	public bool InAtlas { get { return m_bInAtlas; } set { m_bInAtlas = value; } }

	/// <summary>
	/// Gets or sets the texture. Assigns the information relating to the UnityEngine.Texture object.
	/// </summary>
	/// <value>The texture.</value>		
	public Texture2D Texture { get { return m_texture; } set { m_texture = value; } }

	/// <summary>
	/// Gets or sets the UV rectangle corresponding to UV coordinate positions.
	/// </summary>
	/// <value>The UV rectangle.</value>		
	public Rect UVRect { get { return m_uvRect; } set { m_uvRect = value; } }

	/// <summary>
	/// Gets or sets the width of the texture(ex: player_walk_01).
	/// </summary>
	/// <value>The width of the texture.</value>		
	public int Width { get { return m_nWidth; } set { m_nWidth = value; } }
	/// <summary>
	/// Gets or sets the height of the texture(ex: player_walk_02).
	/// </summary>
	/// <value>The height of the texture.</value>		
	public int Height { get { return m_nHeight; } set { m_nHeight = value; } }
	/// <summary>
	/// Gets or sets the actual width of the texture.
	/// </summary>
	/// <value>The width of the master texture.</value>		
	public int RealWidth { get { return m_nRealWidth; } set { m_nRealWidth = value; } }
	/// <summary>
	/// Gets or sets the actual height of the texture.
	/// </summary>
	/// <value>The height of the master texture.</value>		
	public int RealHeight { get { return m_nRealHeight; } set { m_nRealHeight = value; } }
	/// <summary>
	/// Gets or sets the shader.
	/// </summary>
	/// <value>
	/// The shader.
	/// </value>
	public EShader Shader { get { return m_eShader; } set { m_eShader = value; } }

	/// <summary>
	/// Lookup through Atlas happens only while no Texture is set and an Atlas is present. Once a
	/// Texture is assigned, later calls do nothing.
	/// </summary>
	public void C(float scale = 1f)
	{
		if ((m_texture == null) && (Atlas != null)) Atlas.C(this, scale);
	}


	/// <summary>
	/// A null array or null entry throws. Entries that already have a Texture are skipped.
	/// </summary>
	public static void C(FastTexture[] textures, float scale = 1f)
	{
		foreach (FastTexture self in textures)
			if (self.Texture == null) self.C(scale);
	}

	/// <summary>
	/// EndGame's names for C(scale) and C(textures, scale).
	/// </summary>
	public void Prepare(float scale)
	{
		C(scale);
	}

	public static void Prepare(FastTexture[] textures, float scale)
	{
		C(textures, scale);
	}

	/// <summary>
	/// Unlike YL.C, this does not divide by a content scale. Mathf.RoundToInt rounds halves to
	/// even, so 33 × 0.5 = 16.5 gives 16.
	/// </summary>
	public void D(float scale)
	{
		m_nWidth = Mathf.RoundToInt(m_nRealWidth * scale);
		m_nHeight = Mathf.RoundToInt(m_nRealHeight * scale);
	}

	/// <summary>
	/// OSLogo, SplashScreen and EndCampaignScreen: loads the texture at a Resources address into
	/// this entry, filled as the Texture2D constructor fills it (scale 1). An address that loads
	/// nothing leaves the entry without a texture.
	/// </summary>
	public void Init(string address)
	{
		Texture2D texture = (Texture2D)Resources.Load(address, typeof(Texture2D));
		Name = address;
		m_texture = texture;
		if (texture == null) return;
		m_nMainTextureUniqueID = texture.GetNativeTextureID();
		m_bInAtlas = A.VQ.C(53224) != 0;
		m_uvRect = new Rect(A.VQ.cte(53228), A.VQ.cte(53232), A.VQ.cte(53236), A.VQ.cte(53240));
		m_nRealWidth = texture.width;
		m_nRealHeight = texture.height;
		D(1f);
		m_eShader = (EShader)A.VQ.C(53244);
	}

	/// <summary>
	/// CampaignMap's names for loading by address: C(address) = Init(address). The array form
	/// (its one caller passes a name prefix) loads each entry still without a
	/// texture from the prefix followed by the entry's index, the order the callers index by.
	/// </summary>
	public void C(string address)
	{
		Init(address);
	}

	public static void C(FastTexture[] textures, string prefix)
	{
		for (int i = 0; i < textures.Length; i++)
			if (textures[i].Texture == null) textures[i].Init(prefix + i);
	}

	protected Int32 m_nMainTextureUniqueID;
	protected Boolean m_bInAtlas;
	protected Texture2D m_texture;
	protected Rect m_uvRect;
	protected Int32 m_nWidth;
	protected Int32 m_nHeight;
	protected Int32 m_nRealWidth;
	protected Int32 m_nRealHeight;
	protected EShader m_eShader;

	/// <summary>
	/// Atlas is used by C for deferred lookup and may stay null.
	/// </summary>
	public Atlas Atlas;
}
