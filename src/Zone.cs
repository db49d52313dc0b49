/*
 * Builds the zone's rectangular bounds when Unity calls Start. It uses the mesh size scaled by the
 * object's own localScale, together with the object's world x and z position.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
    protected A.YP bounds;

    public A.YP Bounds
    {
        get
        {
            return this.bounds;
        }

        set
        {
            this.bounds = value;
        }
    }

    public void Start()
    {
        Mesh mesh = ((MeshFilter)base.gameObject.GetComponent(A.UQ.C(35473))).mesh;
        var meshBounds = mesh.bounds;
        // Example: a mesh 2 units wide with a localScale.x of 3 gives a width of 6; parent scale
        // and rotation are not applied.
        A.XP width = A.XP.D(meshBounds.size.x * base.gameObject.transform.localScale.x);
        var meshBounds2 = mesh.bounds;
        A.XP depth = A.XP.D(meshBounds2.size.z * base.gameObject.transform.localScale.z);
        this.bounds = new A.YP(A.XP.F(A.XP.D(base.gameObject.transform.position.x), A.XP.D(width, A.XP.D(A.VQ.C(49580)))), A.XP.F(A.XP.D(base.gameObject.transform.position.z), A.XP.D(depth, A.XP.D(A.VQ.C(49584)))), width, depth);
    }
}
