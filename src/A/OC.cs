using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The battle's AI driver (Battle.AI). Each battle step it steps the AI improvers, while its
    /// controller's mode lets the AI act; the tutorial switches that mode.
    /// </summary>
    public sealed class OC
    {
        private readonly AIController controller = new AIController();
        private readonly List<BD> improvers = new List<BD>();

        public AIController Controller
        {
            get { return controller; }
        }

        public void C(XP step)
        {
            if (controller.CurrentMode == AIController.Mode.Disabled)
            {
                return;
            }

            foreach (BD improver in improvers)
            {
                improver.Update(step);
            }
        }
    }
}
