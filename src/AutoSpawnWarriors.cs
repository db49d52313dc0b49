/*
 * Holds inspector settings for spawning one warrior type. In the editor it draws a side-dependent
 * icon at the spawner and a line showing the spawn width.
 */
using UnityEngine;

public class AutoSpawnWarriors : MonoBehaviour
{
    public EWarrior m_Warrior = (EWarrior)A.VQ.C(63782);
    public float m_SpawnWidth = A.VQ.cte(63786);
    public float m_DelayBeforeSpawning = A.VQ.cte(63790);
    public float m_SpawnFrequency = A.VQ.cte(63794);
    public int m_Level = A.VQ.C(63798);
    public float m_ScaleMult = A.VQ.cte(63802);
    public float m_HealthMult = A.VQ.cte(63806);
    public float m_DamageMult = A.VQ.cte(63810);
    public float m_HealAtHome = Global.Consts.Battle.Warriors.AllWarriorsHealHP;
    public float m_SpawnDuration;
    public bool m_ForceAttack = A.VQ.C(63814) != 0;

    public Texture2D m_CustomSkinTexture;
    public Material m_customMaterial;

    private void OnDrawGizmos()
    {
        // FJ.cxf gives the warrior's side; each of two sides gets its own icon, and any other side
        // gets none.
        ESide eSide = A.FJ.cxf(this.m_Warrior);
        if ((int)eSide != A.VQ.C(63750))
        {
            if ((int)eSide == A.VQ.C(63754))
            {
                Gizmos.DrawIcon(base.transform.position, A.UQ.C(266404));
            }
        }
        else
        {
            Gizmos.DrawIcon(base.transform.position, A.UQ.C(266367));
        }
        // The two endpoints use opposite-signed shares of m_SpawnWidth on the local third axis, so
        // the line's length follows the width.
        Vector3 b = base.transform.TransformPoint(A.VQ.cte(63758), A.VQ.cte(63762), this.m_SpawnWidth / A.VQ.cte(63766));
        Vector3 b2 = base.transform.TransformPoint(A.VQ.cte(63770), A.VQ.cte(63774), -this.m_SpawnWidth / A.VQ.cte(63778));
        Gizmos.DrawLine(b, b2);
    }
}
