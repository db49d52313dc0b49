/*
 * Unity component that holds the shared UI textures and the font data set in the inspector. Each
 * font has a texture and a TextAsset for the base, RU, EU and currency variants, next to a
 * protected A.TO that is reached only through its property. The assets and the A.TO values are
 * separate fields, and nothing in this class links them.
 */
using UnityEngine;

public class CommonElements : MonoBehaviour
{
    public FastTexture m_texPanelBackground;
    public FastTexture m_texTitleBackground;
    public FastTexture m_texContextHelp;
    public FastTexture m_texBtnX;
    public FastTexture m_texBtnPlay;
    public FastTexture m_texBtnPlayDisabled;

    /// <summary>
    /// Parallel arrays of button textures, enabled and disabled.
    /// </summary>
    public FastTexture[] m_texBtnEmpty;
    public FastTexture[] m_texBtnEmptyDisabled;
    public FastTexture[] m_texCurrency;
    public FastTexture m_texBtnGreat;
    public FastTexture m_texBtnDifficulty;
    public FastTexture m_texBtnFight;
    public FastTexture m_texBtnGiveUp;
    public FastTexture m_texBtnNext;
    public FastTexture m_texBtnSurrender;
    public FastTexture m_texBtnFacebookLogin;
    public FastTexture m_texBtnTwitterLogin;
    public FastTexture m_texEndInVictory;
    public FastTexture m_texEndInDefeat;
    public FastTexture m_texVerticalScrollBar;
    public FastTexture m_texVerticalScrollBarThumb;
    public FastTexture m_texRadialMenuItemIcon;
    public FastTexture m_texPriceTag;
    public FastTexture m_texWhiteLine;
    public FastTexture m_texFontResources;
    public TextAsset m_fontResourcesAsset;
    /// <summary>
    /// Set and read only through FontResources; it is independent of the texture and TextAsset
    /// above it.
    /// </summary>
    protected A.TO m_fontResources;
    public A.TO FontResources { get => m_fontResources; set => m_fontResources = value; }

    /// <summary>
    /// Main font variants come in texture and TextAsset pairs, one pair per language set and one
    /// for currency glyphs.
    /// </summary>
    public FastTexture m_texFontMain;
    public TextAsset m_fontMainAsset;
    public FastTexture m_texFontMainRU;
    public TextAsset m_fontMainAssetRU;
    public FastTexture m_texFontMainEU;
    public TextAsset m_fontMainAssetEU;
    public FastTexture m_texFontMainCurrency;
    public TextAsset m_fontMainAssetCurrency;
    protected A.TO m_fontMain;
    public A.TO FontMain { get => m_fontMain; set => m_fontMain = value; } 

    /// <summary>
    /// Small font variants use the same pairing as the main font.
    /// </summary>
    public FastTexture m_texFontSmall;
    public TextAsset m_fontSmallAsset;
    public FastTexture m_texFontSmallRU;
    public TextAsset m_fontSmallAssetRU;
    public FastTexture m_texFontSmallEU;
    public TextAsset m_fontSmallAssetEU;
    public FastTexture m_texFontSmallCurrency;
    public TextAsset m_fontSmallAssetCurrency;
    protected A.TO m_fontSmall;
    public A.TO FontSmall { get => m_fontSmall; set => m_fontSmall = value; } 
}
