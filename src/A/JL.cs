/*
 * Abstract world-object base on top of KL that adds a Battle, a W model, experience counters and a
 * level. Level starts at 1, and subclasses must still implement C(deltaTime) and D(point, time).
 */
namespace A
{
    public abstract class JL: KL //Base class for all GameObjects in world
    {
        protected JL()
        {
            Level = 1;
        }
        //Reference to battle with this unit

        //Data
        private Battle battle;

        public Battle Battle
        {
            get { return battle; }
            protected set { battle = value; }
        }

        private W model;

        public W Model
        {
            get { return model; }
            protected set { model = value; }
        }

        private int experienceNow;

        public int ExperienceNow
        {
            get { return experienceNow; }
            set { experienceNow = value; }
        }

        private int experienceMax;

        public int ExperienceMax
        {
            get { return experienceMax; }
            set { experienceMax = value; }
        }

        private int level;

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// The base class never calls D; each subclass decides what it does.
        /// </summary>
        public abstract void D(AQ point, XP time);
    }
}
