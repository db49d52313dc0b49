/*
 * Holds public, inspector-set starting values such as a time of day, counts, amounts, a battle
 * type and a survival time. It has no methods, so other code reads the fields directly.
 */
using UnityEngine;

public class InitialSettings : MonoBehaviour
{
    public EDayTime StartingTime = (EDayTime)A.VQ.C(63818);
    public int m_nMercenaries;
    public int m_nPaladins;
    public int m_nGoblins;
    public int m_nMutants;

    public int m_nOrderFood = A.VQ.C(63822);
    public int m_nFaith = A.VQ.C(63826);
    public int m_nChaosFood = A.VQ.C(63830);
    public int m_nBlood = A.VQ.C(63834);
    public int m_nKnights = A.VQ.C(63838);
    public int m_nOrcs = A.VQ.C(63842);
    public EBattleType m_eBattleType;
    public float m_fTimeToSurvive;
}
