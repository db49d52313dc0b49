/*
 * Renders a branded battle screenshot and keeps it as PNG bytes. C(...) must run first to store
 * the camera, textures and font and to build the background material. cwf then starts
 * CaptureRoutine, which over later frames renders the camera into a RenderTexture, draws the
 * background, logo, corner picture and caption, reads the pixels back and encodes them.
 * isCapturing blocks a second capture meanwhile, and cwg hands the bytes out once.
 */
using System.Collections;
using A;
using UnityEngine;

public class BattleScreenshotBehaviour : MonoBehaviour
{
    public void C(Game game, Camera camera, FastTexture background, FastTexture logo, FastTexture corner, TO font)
    {
        this.game = game;
        this.gameCamera = camera;
        this.backgroundTexture = background;
        this.logoTexture = logo;
        this.cornerTexture = corner;
        this.captionFont = font;
        this.backgroundMaterial = new Material(Shader.Find(A.UQ.C(30582)));
        this.backgroundMaterial.color = Color.white;
        this.backgroundMaterial.mainTexture = this.backgroundTexture.Texture;
    }

    public bool C()
    {
        return this.isCapturing;
    }

    public void cwf()
    {
        if (this.isCapturing || this.D())
        {
            return;
        }
        this.isCapturing = (A.VQ.C(29652) != 0);
        base.StartCoroutine(this.CaptureRoutine());
    }

    public bool D()
    {
        // Whether screenshotData is null is compared with a constant flag, so the result flips
        // when cwg clears the field. cwf refuses to start while this is true.
        return this.screenshotData == null == (A.VQ.C(29656) != 0);
    }

    public byte[] cwg()
    {
        byte[] result = this.screenshotData;
        // Clearing the field makes each PNG retrievable only once and lets D change again.
        this.screenshotData = null;
        return result;
    }

    protected void BlendOverlay(Texture2D target, Texture2D overlay, XP centerX, XP centerY)
    {
        int firstX = CQ.E(XP.F(centerX, XP.D((float)overlay.width * A.VQ.cte(29660))));
        int lastX = firstX + overlay.width - A.VQ.C(29664);
        int y = CQ.E(XP.F(centerY, XP.D((float)overlay.height * A.VQ.cte(29668))));
        int lastY = y + overlay.height - A.VQ.C(29672);
        Color32[] pixels = overlay.GetPixels32();
        int index = A.VQ.C(29676);
        while (y <= lastY)
        {
            for (int x = firstX; x <= lastX; x += A.VQ.C(29716))
            {
                Color32 color = pixels[index];
                // index advances before the alpha test, so skipped pixels keep pixels[] in step
                // with x and y. GetPixels32 lists rows from the bottom, matching y counting up.
                index += A.VQ.C(29680);
                XP alpha = XP.D((float)color.a / A.VQ.cte(29684));
                if (XP.H(alpha, XP.D(A.VQ.cte(29688))))
                {
                    Color pixel = target.GetPixel(x, y);
                    // Each channel mixes the target's value with the overlay's by alpha. Pixels
                    // that fail the alpha test keep the target's colour.
                    XP red = XP.E(XP.C(XP.D(pixel.r), XP.F(XP.D(A.VQ.C(29692)), alpha)), XP.C(XP.D((float)color.r / A.VQ.cte(29696)), alpha));
                    pixel.r = red.dfh();
                    XP green = XP.E(XP.C(XP.D(pixel.g), XP.F(XP.D(A.VQ.C(29700)), alpha)), XP.C(XP.D((float)color.g / A.VQ.cte(29704)), alpha));
                    pixel.g = green.dfh();
                    XP blue = XP.E(XP.C(XP.D(pixel.b), XP.F(XP.D(A.VQ.C(29708)), alpha)), XP.C(XP.D((float)color.b / A.VQ.cte(29712)), alpha));
                    pixel.b = blue.dfh();
                    target.SetPixel(x, y, pixel);
                }
            }
            y += A.VQ.C(29720);
        }
    }

    protected Texture2D RenderScreenshot(int width, int height)
    {
        RenderTexture renderTexture = new RenderTexture(width, height, A.VQ.C(29724));
        // Making the texture active and the camera's target before Render sends both the camera's
        // output and the later ReadPixels to it.
        RenderTexture.active = renderTexture;
        this.gameCamera.targetTexture = renderTexture;
        this.gameCamera.Render();
        this.DrawBackground();
        // The logo, corner and caption live in a fresh DC with its own pools, so only these
        // elements are passed to GUIRenderer.C.
        DC overlay = new DC();
        overlay.LabelPool = new FC(overlay, A.VQ.C(29728));
        TB logo = overlay.LabelPool.C();
        logo.set_L(this.logoTexture);
        logo.N();
        XP logoY = XP.D((float)height * A.VQ.cte(29732));
        logo.set_D(new ZP(XP.D(width / A.VQ.C(29736)), logoY));
        // The logo's G is derived from logoY and the logo's own get_I, so its size follows the
        // output height.
        logo.set_G(XP.D(XP.C(logoY, XP.D(A.VQ.C(29740))), logo.get_I()));
        TB corner = overlay.LabelPool.C();
        corner.set_L(this.cornerTexture);
        corner.N();
        corner.set_D(new ZP(XP.C(corner.get_H(), XP.D(A.VQ.cte(29744))), XP.F(XP.D((float)Stage.ScreenHeight), XP.C(corner.get_I(), XP.D(A.VQ.cte(29748))))));
        overlay.Hud = new LC(overlay, A.VQ.C(29752));
        WB caption = overlay.Hud.C();
        caption.set_L(this.captionFont);
        caption.set_F(((int)this.game.SharedState.Side != A.VQ.C(29756)) ? Global.Consts.UI.FontColour.RageRes : Global.Consts.UI.FontColour.DefaultOrder);
        caption.set_L(this.game.SharedState.Texts.C(A.UQ.C(30617)));
        caption.Q();
        caption.set_D(new ZP(XP.D(width / A.VQ.C(29760)), XP.D(height * A.VQ.cte(29764))));
        this.game.GUIRenderer.C(overlay);
        Texture2D result = new Texture2D(width, height, (TextureFormat)A.VQ.C(29768), A.VQ.C(29772) != 0);
        // ReadPixels copies from RenderTexture.active, so it must come before active is reset
        // below. After that, the camera goes back to rendering to the screen.
        result.ReadPixels(this.gameCamera.pixelRect, A.VQ.C(29776), A.VQ.C(29780));
        RenderTexture.active = null;
        this.gameCamera.targetTexture = null;
        Resources.UnloadUnusedAssets();
        return result;
    }

    protected void DrawBackground()
    {
        GL.PushMatrix();
        this.backgroundMaterial.SetPass(A.VQ.C(29784));
        GL.LoadOrtho();
        GL.Begin(A.VQ.C(29788));
        GL.Color(Color.white);
        // Texture coordinates come from the corners of UVRect, so only the background's own region
        // of its texture is drawn.
        GL.TexCoord(new Vector3(this.backgroundTexture.UVRect.xMin, this.backgroundTexture.UVRect.yMin, A.VQ.cte(29792)));
        GL.Vertex3(A.VQ.cte(29796), A.VQ.cte(29800), A.VQ.cte(29804));
        GL.TexCoord(new Vector3(this.backgroundTexture.UVRect.xMin, this.backgroundTexture.UVRect.yMax, A.VQ.cte(29808)));
        GL.Vertex3(A.VQ.cte(29812), A.VQ.cte(29816), A.VQ.cte(29820));
        GL.TexCoord(new Vector3(this.backgroundTexture.UVRect.xMax, this.backgroundTexture.UVRect.yMax, A.VQ.cte(29824)));
        GL.Vertex3(A.VQ.cte(29828), A.VQ.cte(29832), A.VQ.cte(29836));
        GL.TexCoord(new Vector3(this.backgroundTexture.UVRect.xMax, this.backgroundTexture.UVRect.yMin, A.VQ.cte(29840)));
        GL.Vertex3(A.VQ.cte(29844), A.VQ.cte(29848), A.VQ.cte(29852));
        GL.End();
        GL.PopMatrix();
    }

    protected IEnumerator CaptureRoutine()
    {
        // Waiting for end of frame before reading the screen size, and again before rendering,
        // moves the work out of the current frame's drawing. isCapturing stays set across these
        // frames.
        yield return new WaitForEndOfFrame();
        int width = Stage.ScreenWidth;
        int height = Stage.ScreenHeight;
        yield return new WaitForEndOfFrame();
        Texture2D screenshot = this.RenderScreenshot(width, height);
        this.screenshotData = screenshot.EncodeToPNG();
        this.isCapturing = (A.VQ.C(72270) != 0);
        Resources.UnloadUnusedAssets();
    }

    protected Game game;

    protected Camera gameCamera;

    protected byte[] screenshotData;

    protected bool isCapturing;

    protected FastTexture backgroundTexture;

    protected FastTexture logoTexture;

    protected FastTexture cornerTexture;

    protected Material backgroundMaterial;

    protected TO captionFont;
}
