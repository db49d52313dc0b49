/*
 * Draws each line buffered in MM.bwl as a text field on every GUI pass, stepping the y position by
 * a fixed amount per line. It sets the shared skin's text field font size and alignment just for
 * this drawing and restores them afterwards.
 */
using UnityEngine;

public class LoggerVisualizer : MonoBehaviour
{
    public void OnGUI()
    {
        Draw();
    }

    private static void Draw()
    {
        int prewFontSize = GUI.skin.textField.fontSize;
        TextAnchor prevAlignment = GUI.skin.textField.alignment;

        GUI.skin.textField.fontSize = A.VQ.C(60778);
        GUI.skin.textField.alignment = (TextAnchor)A.VQ.C(60782);

        int startY = A.VQ.C(60786);
        foreach (string msg in A.MM.bwl.F)
        {
            GUI.TextField(new Rect(A.VQ.cte(60790), startY, Stage.ScreenWidth - A.VQ.C(60794), A.VQ.cte(60798)), msg);
            startY += A.VQ.C(60802);
        }

        GUI.skin.textField.fontSize = prewFontSize;
        GUI.skin.textField.alignment = prevAlignment;
    }
}
