/*
 * Checks the outline geometry of CX_PictureImg and the static helpers of CX_Point. This covers
 * fillet and three-point arc data, inserting, removing, moving, mirroring and cloning points,
 * selection, bounds, hit testing and signed area. Outline adds the points and then calls
 * N_ReCal_Points, because PPDic arc data is valid only after that call. Tests that change a point
 * type therefore call it again. Expected arc data is usually taken from a second outline built
 * directly at the expected coordinates, and SameArcs compares the two point by point, with angles
 * in degrees from Angle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace EditWidget.Tests
{
    public class OutlineTests
    {
        // An outline built point by point; every point gets the fillet radius, or is a Line at 0.
        static CX_PictureImg Outline(float radius, params float[] xy)
        {
            var img = new CX_PictureImg();
            for (int i = 0; i < xy.Length; i += 2)
            {
                var pt = new CX_Point { PPoint = new PointF(xy[i], xy[i + 1]), PType = radius > 0 ? CX_Point_Type.InScribe : CX_Point_Type.Line };
                pt.PPDic.PRadius = radius;
                img.AddPoint(pt);
            }
            // Recalculation runs once after every point is in place, since each fillet depends on
            // both neighbours.
            img.N_ReCal_Points();
            return img;
        }

        /// <summary>
        /// Diamond is a square standing on a corner, with vertices 10 from the origin in
        /// counterclockwise order. Pentagon runs clockwise.
        /// </summary>
        static readonly float[] Diamond = { 10, 0, 0, 10, -10, 0, 0, -10 };
        static readonly float[] Pentagon = { 0, 10, 10, 0, 5, -10, -5, -10, -10, 0 };

        static float[] Reversed(float[] xy)
        {
            // Pairs are reversed as units, so {1,2,3,4} becomes {3,4,1,2}.
            var pairs = Enumerable.Range(0, xy.Length / 2).Reverse();
            return pairs.SelectMany(i => new[] { xy[2 * i], xy[2 * i + 1] }).ToArray();
        }

        // The points turned about the origin by the given degrees.
        static float[] Turned(double degrees, float[] xy)
        {
            double c = Math.Cos(degrees * Math.PI / 180), s = Math.Sin(degrees * Math.PI / 180);
            // This is a standard rotation: x' = x·cos − y·sin at even indices and y' = x·sin +
            // y·cos at odd ones, each reading its partner in the same pair.
            return xy.Select((v, i) => (float)(i % 2 == 0 ? v * c - xy[i + 1] * s : xy[i - 1] * s + v * c)).ToArray();
        }

        static double Angle(PointF from, PointF to)
        {
            // Atan2 returns −180 to 180. Adding 360 and taking the remainder maps the result into
            // [0, 360), so −90 becomes 270.
            return (Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI + 360) % 360;
        }

        static void Near(double expected, double actual, double tolerance = 0.01)
        {
            Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");
        }

        static void Near(PointF expected, PointF actual)
        {
            Near(expected.X, actual.X, 0.001);
            Near(expected.Y, actual.Y, 0.001);
        }

        // Compares the points of actual with the first points of expected.
        static void SameArcs(CX_PictureImg expected, CX_PictureImg actual)
        {
            // The loop runs over the points of actual only, so expected may be longer.
            for (int i = 0; i < actual.CXPoints.Count; i++)
            {
                CX_Point e = expected.CXPoints[i], a = actual.CXPoints[i];
                Assert.Equal(e.PType, a.PType);
                Near(e.PPoint, a.PPoint);
                Near(e.PPDic.PCenter, a.PPDic.PCenter);
                Near(e.PPDic.PContactOne, a.PPDic.PContactOne);
                Near(e.PPDic.PContactTwo, a.PPDic.PContactTwo);
                Near(e.PPDic.PCoorRageOne, a.PPDic.PCoorRageOne);
                Near(e.PPDic.PCoorRageTwo, a.PPDic.PCoorRageTwo);
            }
        }

        // Turned by 43 degrees, a tangent point lies at 358 degrees, just below the centre.
        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 0)]
        [InlineData(false, 43)]
        public void Fillets_OnATurnedSquare(bool clockwise, double turn)
        {
            var img = Outline(2, Turned(turn, clockwise ? Reversed(Diamond) : Diamond));
            foreach (var p in img.CXPoints)
            {
                double vertex = Angle(PointF.Empty, p.PPoint);
                var arc = p.PPDic;
                // At a 90 degree corner with radius 2, the fillet centre lies 2·√2 from the vertex
                // along the bisector. The bisector points at the origin, so the centre is 10 − 2√2
                // from the origin on the vertex's ray.
                double inset = 10 - 2 * Math.Sqrt(2);
                Near(inset * Math.Cos(vertex * Math.PI / 180), arc.PCenter.X, 0.001);
                Near(inset * Math.Sin(vertex * Math.PI / 180), arc.PCenter.Y, 0.001);
                // Sorting by angle measured from the vertex direction makes the order independent
                // of winding. The contacts lie at the outward normals of the two sides, which are
                // vertex+45 and vertex+315.
                var contacts = new[] { Angle(arc.PCenter, arc.PContactOne), Angle(arc.PCenter, arc.PContactTwo) }.OrderBy(a => (a - vertex + 360) % 360).ToArray();
                Near((vertex + 45) % 360, contacts[0]);
                Near((vertex + 315) % 360, contacts[1]);
                // The arc starts at the +315 contact and sweeps 90 degrees for either winding.
                Near((vertex + 315) % 360, arc.PCoorRageOne);
                Near(90, arc.PCoorRageTwo);
            }
        }

        // Turned by 141.13 degrees, the arc starts at 358 degrees, just below the centre.
        [Theory]
        [InlineData(0)]
        [InlineData(141.13)]
        public void CircleThroughThreePoints_AndScribeCentres(double turn)
        {
            // All three points lie 5 from the origin, so the circle through them has its centre at
            // the origin and radius 5.
            var img = Outline(0, Turned(turn, new float[] { -3, 4, 4, -3, -4, -3 }));
            img.CXPoints[1].PType = CX_Point_Type.OutScribe;
            img.N_ReCal_Points();
            var arc = img.CXPoints[1].PPDic;
            Near(0, arc.PCenter.X, 0.001);
            Near(0, arc.PCenter.Y, 0.001);
            Near(5, arc.PRadius, 0.001);
            // The arc starts at (−4,−3), where atan2 gives 216.87 degrees. It sweeps 270 degrees
            // through the middle point at 323.13 and ends at (−3,4) at 126.87.
            Near((216.87 + turn) % 360, arc.PCoorRageOne);
            Near(270, arc.PCoorRageTwo);
            double middle = Angle(arc.PCenter, img.CXPoints[1].PPoint);
            Assert.InRange((middle - arc.PCoorRageOne + 360) % 360, 0, arc.PCoorRageTwo);

            CX_Point.SetArcToLine(img.CXPoints, img.CXPoints[0]);
            img.CXPoints[2].PType = CX_Point_Type.Scribe;
            img.N_ReCal_Points();
            // After recalculation, a Scribe point's centre is the point itself.
            Assert.Equal(img.CXPoints[2].PPoint, img.CXPoints[2].PPDic.PCenter);
        }

        [Fact]
        public void Insert_AtAPositionAndAfterAPId()
        {
            var img = Outline(1, Diamond);
            var added = new CX_Point { PPoint = new PointF(5, 8), PType = CX_Point_Type.InScribe };
            added.PPDic.PRadius = 1;
            // Inserting at index 1 renumbers PId from 0. It also recomputes the fillets so they
            // match an outline built with the point already in place.
            img.AddMyPoint(added, 1);
            Assert.Same(added, img.CXPoints[1]);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, img.CXPoints.Select(p => p.PId));
            SameArcs(Outline(1, 10, 0, 5, 8, 0, 10, -10, 0, 0, -10), img);

            var list = Outline(0, Diamond).CXPoints;
            list[1].PDepdh = 3;
            var after = new CX_Point { PId = 1, PPoint = new PointF(-5, 5) };
            // The static overload inserts after the point whose PId matches the new point's PId,
            // renumbers, and copies PDepdh (3) from that point.
            list = CX_Point.AddMyPoint(after, list);
            Assert.Same(after, list[2]);
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, list.Select(p => p.PId));
            Assert.Equal(3, after.PDepdh);
            // The new point lies on PId 0's own position, so it is not added and the count stays
            // at 5.
            list = CX_Point.AddMyPoint(new CX_Point { PId = 0, PPoint = new PointF(10, 0) }, list);
            Assert.Equal(5, list.Count);
        }

        [Fact]
        public void Remove_RefusesAtThreePointsAndLinesOnlyTheEndsOfAnOpenOutline()
        {
            var triangle = Outline(1, 0, 0, 10, 0, 0, 10);
            // A three-point outline refuses the removal with a message box and keeps all three
            // points.
            Assert.Contains("至少保证有三个点", MessageBoxes.Dismiss(() => triangle.RemovePoint(0)));
            Assert.Equal(3, triangle.CXPoints.Count);

            var closed = Outline(1, Pentagon);
            // After the first removal the list is renumbered, so index 3 is then (−10,0). The
            // remaining fillets are recomputed as if built from the three corners left.
            closed.RemovePoint(0);
            closed.RemovePoint(3);
            Assert.Equal(new[] { 0, 1, 2 }, closed.CXPoints.Select(p => p.PId));
            SameArcs(Outline(1, 10, 0, 5, -10, -5, -10), closed);

            var open = Outline(1, Pentagon);
            open.IsClose = false;
            // With IsClose false, the first and last remaining points have no neighbour on one
            // side. They become Line while the middle point keeps its fillet.
            open.RemovePoint(0);
            open.RemovePoint(3);
            Assert.Equal("Line,InScribe,Line", string.Join(",", open.CXPoints.Select(p => p.PType)));
        }

        // Pentagon with a fillet at 1, a circle through 1, 2, 3 at 2 and a Scribe point at 3.
        static CX_PictureImg Mixed(float dx = 0, float dy = 0)
        {
            // Every x is shifted by dx and every y by dy, so a moved outline can be built already
            // in place.
            var img = Outline(0, Pentagon.Select((v, i) => v + (i % 2 == 0 ? dx : dy)).ToArray());
            img.CXPoints[1].PType = CX_Point_Type.InScribe;
            img.CXPoints[1].PPDic.PRadius = 1;
            img.CXPoints[2].PType = CX_Point_Type.OutScribe;
            img.CXPoints[3].PType = CX_Point_Type.Scribe;
            img.N_ReCal_Points();
            return img;
        }

        [Theory]
        [InlineData("MoveCXPoints")]
        [InlineData("N_MoveAllPT")]
        [InlineData("MoveCXPictureImg")]
        [InlineData("MoveCXPictureImg by IId")]
        public void MoveOutline_ArcDataFollows(string move)
        {
            var img = Mixed();
            var other = Mixed();
            other.IId = 1;
            var all = new List<CX_PictureImg> { img, other };
            PointF dxy = PointF.Empty;
            switch (move)
            {
                case "MoveCXPoints": CX_Point.MoveCXPoints(img.CXPoints, 3, -2); break;
                // dxy receives the drag between the two points: (4,−1) − (1,1) = (3,−2).
                case "N_MoveAllPT": img.N_MoveAllPT(new PointF(1, 1), new PointF(4, -1), ref dxy); Assert.Equal(new PointF(3, -2), dxy); break;
                // Moving the whole list shifts the second outline as well. The overload that takes
                // img moves only that outline and leaves other where it was.
                case "MoveCXPictureImg": CX_PictureImg.MoveCXPictureImg(all, 3, -2); SameArcs(Mixed(3, -2), other); break;
                default: CX_PictureImg.MoveCXPictureImg(all, img, 3, -2); SameArcs(Mixed(), other); break;
            }
            SameArcs(Mixed(3, -2), img);
        }

        [Fact]
        public void MovePoint_UpPointAndMirror()
        {
            var img = Outline(1, Diamond);
            PointF dxy = PointF.Empty;
            // The drag from (0,10) to (1,12) moves point 1 by (1,2), and the neighbouring fillets
            // are recomputed for the new vertex.
            img.N_MovePT(img.CXPoints[1], new PointF(0, 10), new PointF(1, 12), ref dxy);
            Assert.Equal(new PointF(1, 2), dxy);
            SameArcs(Outline(1, 10, 0, 1, 12, -10, 0, 0, -10), img);

            var moved = Outline(1, Diamond);
            CX_Point.UpPoint(moved.CXPoints, moved.CXPoints[2], new PointF(-7, 3));
            // The absolute move to (−7,3) followed by the relative move of (−3,−3) brings point 2
            // back to (−10,0). Its arc data must return to the values it started with.
            CX_Point.UpPoint(moved.CXPoints, moved.CXPoints[2], -3, -3);
            var arc = moved.CXPoints[2].PPDic;
            var start = Outline(1, Diamond).CXPoints[2].PPDic;
            Near(new PointF(-10, 0), moved.CXPoints[2].PPoint);
            Near(start.PCenter, arc.PCenter);
            Near(start.PContactOne, arc.PContactOne);

            var triangle = Outline(1, 0, 0, 10, 0, 0, 5);
            // Mirroring about y = 10 maps y to 20 − y, so (0,5) becomes (0,15). MirrorY about x =
            // 5 then maps x to 10 − x.
            triangle.MirrorX(new PointF(0, 10));
            SameArcs(Outline(1, 0, 20, 10, 20, 0, 15), triangle);
            triangle.MirrorY(new PointF(5, 0));
            SameArcs(Outline(1, 10, 20, 0, 20, 10, 15), triangle);
        }

        [Fact]
        public void Clone_KeepsZAndOwnsItsArcData()
        {
            var img = Outline(1, Diamond);
            img.CXPoints[0].Z = 4;
            CX_Point.SetArcToLine(img.CXPoints, img.CXPoints[3]);
            var copy = img.Get_Clong_Points();
            Assert.Equal(4, copy[0].Z);
            // The copy keeps Z and the null arc data of the point set to a line.
            Assert.Null(copy[3].PPDic);
            // Moving the copy by (5,5) must leave the original's arcs unchanged, so the copy holds
            // its own arc data. Point 3 moves from (0,−10) to (5,−5).
            CX_Point.MoveCXPoints(copy, 5, 5);
            SameArcs(Outline(1, Diamond), new CX_PictureImg { CXPoints = img.CXPoints.Take(3).ToList() });
            Near(new PointF(5, -5), copy[3].PPoint);
        }

        [Fact]
        public void Selection_Bounds_HitTestAndArea()
        {
            var points = Outline(0, Diamond).CXPoints;
            CX_Point.SetPointSelectIsTrue(points, 1);
            // The overload taking the index first adds to the selection. The overload taking the
            // list first selects only that point and clears the rest.
            CX_Point.SetPointSelectIsTrue(2, points);
            Assert.Equal(new[] { false, true, true, false }, points.Select(p => p.PSelect));
            CX_Point.SetPointSelectIsTrue(points, 3);
            Assert.Equal(new[] { false, false, false, true }, points.Select(p => p.PSelect));

            var box = Outline(0, 0, 0, 1, 5, 10, 2).CXPoints;
            CX_Point.GetPointsXMinAndMax(box, out float maxX, out float minX);
            CX_Point.GetPointsMiddle(box, out float midX, out float midY);
            // The middle is the centre of the bounding box: x = (0+10)/2 and y = (0+5)/2.
            Assert.Equal(new[] { 10f, 0f, 5f, 2.5f }, new[] { maxX, minX, midX, midY });

            Assert.True(CX_Point.GetPointsInPolygon(new PointF(1, 2), points));
            Assert.False(CX_Point.GetPointsInPolygon(new PointF(8, 8), points));
            // Points on an edge, here (5,5), and on a vertex, here (0,10), count as inside.
            Assert.True(CX_Point.GetPointsInPolygon(new PointF(5, 5), points));
            Assert.True(CX_Point.GetPointsInPolygon(new PointF(0, 10), points));

            var corners = points.Select(p => p.PPoint).ToList();
            // The diamond has diagonals of 20, so its area is 200. The counterclockwise order
            // gives −200 and the reversed order gives +200.
            Assert.Equal(-200, CX_Point.Get_Pline_Area(corners));
            corners.Reverse();
            Assert.Equal(200, CX_Point.Get_Pline_Area(corners));
        }
    }
}
