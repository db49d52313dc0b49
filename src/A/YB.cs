/*
 * Shows a countdown on a WB label, with XB holding the string.Format pattern that turns a TimeSpan
 * into text. Update writes the remaining time while more than a second is left; otherwise it shows
 * zeros and drives a flash from flashTimer.
 */
using System;

namespace A {
    public sealed class YB {

        public sealed class XB {
            private readonly string pattern;
            private XB(string pattern) { this.pattern = pattern; }

            public static readonly YB.XB HoursMinutesSeconds = new YB.XB("{0:00}:{1:00}:{2:00}");
            /// <summary>
            /// Hours are not zero-padded and no seconds are shown, for example "26:05".
            /// </summary>
            public static readonly YB.XB HoursMinutes = new YB.XB("{0}:{1:00}");

            /// <summary>
            /// The shop's and the purchase panel's offer countdowns (hours, minutes and seconds).
            /// </summary>
            public static YB.XB ie {
                get { return HoursMinutesSeconds; }
            }

            /// <summary>
            /// The one-time offer's countdowns (FF, YF): hours, minutes and seconds.
            /// </summary>
            public static YB.XB D {
                get { return HoursMinutesSeconds; }
            }

            public string Format(TimeSpan time) {
                // Days are folded into hours: 1 day, 2 h, 5 min and 3 s gives "26:05:03" with
                // HoursMinutesSeconds.
                return string.Format(this.pattern, (object)(time.Hours + time.Days * 24), (object)time.Minutes, (object)time.Seconds);
            }
        }

        private readonly WB label;
        private readonly YB.XB format;
        /// <summary>
        /// Made once, so its state carries across Update calls and is not reset when the remaining
        /// time rises above a second again.
        /// </summary>
        private readonly OM flashTimer;

        public YB(WB label, YB.XB format) {
            this.label = label;
            this.format = format;
            this.flashTimer = new OM();
        }

        public void Update(TimeSpan remaining, XP deltaTime) {
            // At exactly one second, below it, or when negative, the label shows zero time and
            // flashes.
            if (remaining.TotalMilliseconds > 1000.0) {
                this.label.set_L(this.format.Format(remaining));
                this.label.set_C(XP.D(0.0f));
            } else {
                this.label.set_L(this.format.Format(TimeSpan.Zero));
                this.Flash(deltaTime);
            }
        }

        public void C(TimeSpan remaining, XP deltaTime) {
            Update(remaining, deltaTime);
        }

        private void Flash(XP deltaTime) {
            this.flashTimer.dal(deltaTime, Global.Consts.Battle.Resources.MaxLimit.FlashDuration);
            XP phase = CQ.G(XP.C(this.flashTimer.get_C(), CQ.cnb));
            this.label.set_C(CQ.F(Global.Consts.Battle.Resources.MaxLimit.FlashMinAlpha, XP.D(0.0f), phase));
        }
    }
}
