using BattleAI;

namespace A
{
    /// <summary>
    /// A waypoint that follows a target (a warrior's or a building's logic, C): the place and the
    /// arrive distance are those of the target when the waypoint is made. The warriors' logic (LL)
    /// attacks the model of C when it reaches the waypoint. Its kind (State) is the one LL.H tests
    /// to take C's model as the target; plain waypoints keep the kind LD gives them.
    /// </summary>
    public sealed class PC : LD
    {
        private readonly JL target;

        public PC(JL target, ZP place, XP arriveDistance) : base(place, arriveDistance)
        {
            this.target = target;
            m_state = (KD)VQ.C(51108);
        }

        public JL C
        {
            get { return target; }
        }
    }
}
