/*
 * Inspector data for one level object, with a static copier and editor gizmos. The gizmos are a
 * blue circle at m_radius and a white circle at the radius FJ.D derives from type, side and
 * m_radius.
 */
using UnityEngine;

public class LevelObjData : MonoBehaviour
{
    public static bool m_enableGizmos;

    public ELevelObj m_levelObj;
    public ESide m_side;
    public float m_health = A.VQ.cte(63886);
    public int m_level = A.VQ.C(63890);
    public float m_radius = Global.Consts.Battle.LevelObjs.DefaultRadius.dfh();
    public GameObject m_prfbReplaceOnDestruction;
    public bool m_destructable;

    /// <summary>
    /// Copies every instance field from source to target; the static m_enableGizmos is shared by
    /// all instances and is not copied.
    /// </summary>
    public static void C(LevelObjData source, LevelObjData target)
    {
        target.m_levelObj = source.m_levelObj;
        target.m_side = source.m_side;
        target.m_health = source.m_health;
        target.m_level = source.m_level;
        target.m_radius = source.m_radius;
        target.m_prfbReplaceOnDestruction = source.m_prfbReplaceOnDestruction;
        target.m_destructable = source.m_destructable;
    }

    private void OnDrawGizmos()
    {
        A.XP radius = A.XP.D(this.m_radius);
        this.DrawCircle(radius, Color.blue);
        A.XP xp = A.FJ.D(this.m_levelObj, this.m_side, A.XP.D(this.m_radius));
        this.DrawCircle(xp, Color.white);
    }

    /// <summary>
    /// Draws num line segments at a fixed height, each from an angle proportional to i/num to one
    /// proportional to (i+1)/num. Each point is offset by the transform's position, so the circle
    /// follows the object.
    /// </summary>
    private void DrawCircle(A.XP radius, Color color)
    {
        Gizmos.color = color;
        int num = A.VQ.C(63846);
        for (int i = A.VQ.C(63850); i < num; i += A.VQ.C(63882))
        {
            A.XP xp = A.XP.D(i * A.VQ.C(63854) * A.VQ.cte(63858) / num);
            A.AQ start = new A.AQ(A.XP.C(radius, A.CQ.H(xp)), A.XP.D(A.VQ.cte(63862)), A.XP.C(radius, A.CQ.G(xp)));
            start = A.AQ.U(start, A.AQ.C(base.transform.position));
            A.XP xp2 = A.XP.D((i + A.VQ.C(63866)) * A.VQ.C(63870) * A.VQ.cte(63874) / num);
            A.AQ end = new A.AQ(A.XP.C(radius, A.CQ.H(xp2)), A.XP.D(A.VQ.cte(63878)), A.XP.C(radius, A.CQ.G(xp2)));
            end = A.AQ.U(end, A.AQ.C(base.transform.position));
            Gizmos.DrawLine(start.C(), end.C());
        }
    }
}
