using UnityEngine;

/// <summary>
/// Test of scaling
/// </summary>
public class ScaleTest : MonoBehaviour {
	/// <summary>
	/// Both Unity callbacks are empty; the component has no runtime effect.
	/// </summary>
	void Start() {
	}

	void Update() {}
}
