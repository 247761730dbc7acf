using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.Hex
{
    /// <summary>
    /// Pointy-top hexes of a given size (centre to corner) laid on a plane: a hex's centre, the
    /// hex under a point, and a hex's six corners. The plane's y grows as r falls, so rows with a
    /// higher r lie lower.
    /// </summary>
    public class Layout
    {
        private static readonly float SQRT3 = Mathf.Sqrt(3f);

        public readonly float size;

        public Layout(float size)
        {
            this.size = size;
        }

        public Vector2 HexToPixel(Hex h)
        {
            return new Vector2(size * (SQRT3 * h.q + SQRT3 / 2f * h.r), -size * 1.5f * h.r);
        }

        /// <summary>
        /// The hex whose cell holds the point: the fractional cube coordinates are rounded, and the
        /// one that moved most is rebuilt from the other two.
        /// </summary>
        public Hex PixelToHex(Vector2 p)
        {
            float r = -p.y / (size * 1.5f);
            float q = p.x / (size * SQRT3) - r / 2f;
            float s = -q - r;
            int rq = Mathf.RoundToInt(q);
            int rr = Mathf.RoundToInt(r);
            int rs = Mathf.RoundToInt(s);
            float dq = Mathf.Abs(rq - q);
            float dr = Mathf.Abs(rr - r);
            float ds = Mathf.Abs(rs - s);
            if (dq > dr && dq > ds)
            {
                rq = -rr - rs;
            }
            else if (dr > ds)
            {
                rr = -rq - rs;
            }
            return new Hex(rq, rr);
        }

        public List<Vector2> PolygonCorners(Hex h)
        {
            List<Vector2> corners = new List<Vector2>();
            Vector2 center = HexToPixel(h);
            for (int i = 0; i < 6; i++)
            {
                float angle = Mathf.PI / 180f * (60f * i - 30f);
                corners.Add(new Vector2(center.x + size * Mathf.Cos(angle), center.y + size * Mathf.Sin(angle)));
            }
            return corners;
        }
    }
}
