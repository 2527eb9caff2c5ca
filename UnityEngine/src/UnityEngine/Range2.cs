/*
 * Holds a float interval along one axis, used to test overlap and containment of rect spans;
 * Offset shifts both ends together and Clone gives an independent copy.
 */
using System;

namespace UnityEngine
{
    // min <= x < max
    public class Range2
    {
        public float min;
        public float max;
        public Range2(float min, float max)
        {
            SetValue(min, max);
        }
		public override string ToString()
		{
			return string.Format("({0}, {1})", min, max);
		}
        public void SetValue(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
        public void Offset(float value)
        {
            min += value;
            max += value;
        }
        public Range2 Clone()
        {
            return new Range2(min, max);
        }
        public float Range { get { return max-min; } }
        // 是否会和other相重叠
        public bool ContainsAny(Range2 other)
        {
            // Strict comparisons, so ranges that only touch, like (0,10) and (10,20), do not count
            // as overlapping.
            return other.min < this.max && other.max > this.min;
        }
        public bool ContainsAll(Range2 other)
        {
            // Inclusive at both ends, so a range contains itself and any range sharing its
            // endpoints.
            return other.max <= this.max && other.min >= this.min;
        }

        // scrollrect的原点在左上角, y向下
        public static Range2  FromRect(Rect rc, bool is_horz, bool y_down)
        {
            // For a vertical y-down span both ends are negated and swapped, e.g. yMin 0 and yMax
            // 100 give (-100, 0).
            if (is_horz)
            {
                return new Range2(rc.xMin, rc.xMax);
            }
            else if (y_down)
            {
                // ui 坐标 b是0， t是h
                // scrollrect 坐标 b是-h, t是0
                return new Range2(-rc.yMax, -rc.yMin);
            }
            else
            {
                return new Range2(rc.yMin, rc.yMax);
            }
        }
    }
}
