/*
 * Sets up the GUI camera from the screen size, using a shifted position on three platforms, and
 * after each render asks the Game on a named object to run DB.
 */
using UnityEngine;

public class GUICam : MonoBehaviour
{
	public Material alphaShiftMaterial;
	public void Start()
	{
		camera.cullingMask &= A.VQ.C(53248);
		if ((((int)Application.platform == A.VQ.C(53252))
			 || ((int)Application.platform == A.VQ.C(53256)))
			 || ((int)Application.platform == A.VQ.C(53260))) transform.position = new Vector3(Stage.ScreenWidth / A.VQ.C(53264) + A.VQ.cte(53268), Stage.ScreenHeight / A.VQ.C(53272) - A.VQ.cte(53276), A.VQ.cte(53280));
		else transform.position = new Vector3(Stage.ScreenWidth / A.VQ.C(53284), Stage.ScreenHeight / A.VQ.C(53288), A.VQ.cte(53292));
		camera.orthographicSize = Stage.ScreenHeight / A.VQ.C(53296);
	}

	public void OnPostRender()
	{
		GameObject go = GameObject.Find(A.UQ.C(7963));
		Game game = go.GetComponent<Game>();
		game.DB();
	}
}
