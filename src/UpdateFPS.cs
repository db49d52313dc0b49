/*
 * Unity component whose Start and Update callbacks are empty, so it does nothing.
 */
using UnityEngine;

public class UpdateFPS : MonoBehaviour {
	void Start() {
	}

	void Update() {
	}
}
