/// <summary>
/// Unity calls OnPostRender after this camera renders each frame, which then invokes CB on a Game
/// component.
/// </summary>
public class GameplayCam : UnityEngine.MonoBehaviour
{
    public GameplayCam()
    {
    }

    public void OnPostRender()
    {
        // The object is searched by name on every render, not cached between frames.
        UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find(A.UQ.C(7963));
        Game game = gameObject.GetComponent<Game>();
        game.CB();
    }
}
