/*
 * Unity component holding a material, with empty Start and OnPostRender hooks.
 */
using UnityEngine;

public class TestCamScript : MonoBehaviour
{
    private Mesh mesh;

    public Material material;

    void Start()
    {
		
    }

    void OnPostRender()
    {

	}
}
