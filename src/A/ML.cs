namespace A
{
    public sealed class ML
    {
        public ML() //The best way to keep track of global inputs is 
                    //to query all of them once a turn
        {
            // Input is enabled until set otherwise.
            Enabled = true;
        }

        //Enabled flag
        private bool enabled;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        //This flag shows that Input.GetMouseButtonDown(0) can happen only once 
        //in a turn and applies if set to true.

        private bool isDown;

        public bool IsDown
        {
            get { return isDown; }
            set { isDown = value; }
        }
        //TouchPos/MousePos
        private int posX;

        public int PosX
        {
            get { return posX; }
            private set { posX = value; }
        }

        private int posY;

        public int PosY
        {
            get { return posY; }
            private set { posY = value; }
        }
        
        public ZP get_C()
        {
            return new ZP(PosX, PosY);
        }
        private void C(int x, int y)
        {
            // Keeps the position on screen pixels; for example, a width of 800 allows x from 0 to
            // 799.
            PosX = Global.Math.ClampI(x, 0, Stage.ScreenWidth-1);
            PosY = Global.Math.ClampI(y, 0, Stage.ScreenHeight-1);
        }

        /// <summary>
        /// Counts touches that are neither Ended nor Canceled, so a finger lifted this frame is not
        /// counted. Returns zero when there are no touches.
        /// </summary>
        public static int C()
        {
            var res = 0;
            foreach (var	t in UnityEngine.Input.touches)
            {
                if (t.phase != UnityEngine.TouchPhase.Ended &&
                    t.phase != UnityEngine.TouchPhase.Canceled) res += 1;
            }
            return res;
        }
		
		/// <summary>
		/// Returns true if any touch began this frame, even while other touches are held.
		/// </summary>
		public static bool czs()
		{
			foreach (var t in UnityEngine.Input.touches)
			{
				if (t.phase == UnityEngine.TouchPhase.Began) return true;
			}
			return false;
		}

        //Prevent click from happening during some time
        private bool clickAttempt;

        public bool ClickAttempt
        {
            get { return clickAttempt; }
            private set { clickAttempt = value; }
        }
        private YP disabledClickArea; //Don't listen to input in specific areas 

        public YP DisabledClickArea
        {
            get { return disabledClickArea; }
            set { disabledClickArea = value; }
        }

        /// <summary>
        /// The once-a-turn query of the inputs (Game.Update calls it every frame while input is
        /// not stalled). The position is the first touch's, or the mouse's without touches, in
        /// screen pixels with y growing downwards (as HL reads Input.mousePosition). A held touch
        /// or a held mouse button 0 is a click attempt; it counts as IsDown only while input is
        /// Enabled and outside DisabledClickArea (callers time the hold and act on its edges).
        /// </summary>
        public void UpdateDoubleTouches()
        {
            UnityEngine.Touch[] touches = UnityEngine.Input.touches;
            UnityEngine.Vector2 position = touches.Length > 0
                ? touches[0].position
                : (UnityEngine.Vector2)UnityEngine.Input.mousePosition;
            C((int)position.x, Stage.ScreenHeight - 1 - (int)position.y);

            bool held = C() > 0 || UnityEngine.Input.GetMouseButton(0);
            XP x = PosX;
            XP y = PosY;
            bool inDisabledArea = x >= disabledClickArea.XMin && x < disabledClickArea.XMax
                                  && y >= disabledClickArea.YMin && y < disabledClickArea.YMax;
            ClickAttempt = held;
            IsDown = Enabled && held && !inDisabledArea;
        }
    }
}
