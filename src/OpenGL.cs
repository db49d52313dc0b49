/*
 * Unity component with an assignable material and an empty OnPostRender hook that draws nothing.
 */
using UnityEngine;

public class OpenGL : MonoBehaviour {
	public Material mat;

	void OnPostRender() {
	}
}
