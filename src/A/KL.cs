/*
 * Abstract root holding settable Game and XI references, requiring each concrete subclass to
 * implement C(deltaTime).
 */
namespace A
{
    public abstract class KL
    {
        private Game game;

        public Game Game
        {
            get { return game; }
            set { game = value; }
        }

        private XI god;

        public XI God
        { //standard reference to Gameplay Controller
            get { return god; }
            set { god = value; }
        }

        public abstract void C(XP deltaTime);
    }
}
