/*
 * Maps an input read from an OM through a piecewise curve of points added with C(threshold, value,
 * curve). Lookup walks the points in the order they were added and carries the value of the last
 * point it passes. It then blends toward the first point whose threshold reaches the input. With
 * no points the result is the constructor's value.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class AM
    {
        protected XP defaultValue;
        protected List<Point> points = new List<Point>();
        public AM(XP initialValue)
        {
            defaultValue = initialValue;
        }

        public void C(XP threshold, XP value, XP curve)
        {
            Point point = new Point(threshold, value, curve);
            points.Add(point);
        }

        public XP C(OM source)
        {
            XP result = defaultValue;
            XP previousThreshold = XP.D(VQ.C(53188));
            XP input = source.get_C();
            // Points are scanned in insertion order, and the first one whose threshold is at or
            // above the input ends the walk, so points must be added with rising thresholds. When
            // the input is past every threshold, the last point's value is returned.
            foreach (Point point in points)
            {
                if (XP.IsGreaterOrEqual(point.Threshold, input))
                {
                    XP span = XP.F(point.Threshold, previousThreshold);
                    XP offset = XP.F(input, previousThreshold);
                    XP ratio = XP.D(offset, span);
                    XP curve = point.Curve;
                    if (XP.IsGreaterOrEqual(curve, XP.D(VQ.C(53192))))
                    {
                        ratio = XP.F(XP.D(VQ.C(53196)), ratio);
                        ratio = XP.F(XP.D(VQ.C(53200)), CQ.E(ratio, XP.E(XP.D(VQ.C(53204)), curve)));
                        result = CQ.F(result, point.Value, ratio);
                    }
                    else
                    {
                        ratio = CQ.E(ratio, XP.F(XP.D(VQ.C(53208)), curve));
                        result = CQ.F(result, point.Value, ratio);
                    }
                    break;
                }
                else
                {
                    previousThreshold = point.Threshold;
                    result = point.Value;
                }
            }
            return result;
        }

        protected sealed class Point
        {
            public XP Threshold;
            public XP Value;
            public XP Curve;
            public Point(XP threshold, XP value, XP curve)
            {
                this.Threshold = threshold;
                this.Value = value;
                this.Curve = curve;
            }
        }
    }
}
