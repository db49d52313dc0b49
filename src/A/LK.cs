/*
 * Swings a panel sideways over the screen: it drives an OM oscillator and maps its value through
 * CQ.H to an offset scaled by how much wider the panel is than the screen.
 */
namespace A
{
    public sealed class LK
    {
        protected OM oscillator = new OM();

        public void C(TB panel, XP deltaTime)
        {
            oscillator.dal(deltaTime, (XP)VQ.cte(45812));
            XP offset = CQ.H(oscillator.Value * CQ.cnb * (XP)VQ.cte(45816)) * (panel.Width - (XP)Stage.ScreenWidth) * (XP)VQ.cte(45820);
            panel.Position = new ZP((XP)(Stage.ScreenWidth / VQ.C(45824)) + offset, (XP)(Stage.ScreenHeight / VQ.C(45828)));
        }
    }
}
