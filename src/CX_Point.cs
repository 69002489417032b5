/*
 * Keeps a closed 2-D path as a list of CX_Point vertices, with static helpers to add, remove,
 * select, move and measure them. Other helpers turn a vertex into a rounded corner tangent to both
 * edges, or into an arc through the vertex and its two neighbours. Most helpers find points by PId
 * and find neighbours as PId-1 and PId+1 with wraparound, so PIds must run 0..Count-1 in list
 * order; RemovePoint restores this and AddMyPoint keeps it. Arc results go into the point's PPDic:
 * first the centre and end points, then GetInCircleRage or GetOutCircleRage adds a start angle and
 * sweep in degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace EditWidget
{
    /// <summary>
    /// One vertex of the path. PType decides whether PPDic holds circle data, and PId is both the
    /// point's identity and, for several helpers, its position in the list.
    /// </summary>
    [Serializable]
    class CX_Point
    {
        /// <summary>
        /// 点坐标
        /// </summary>
        public PointF PPoint { set; get; }

        public float Z { set; get; }

        /// <summary>
        /// 点类型
        /// </summary>
        public CX_Point_Type PType { set; get; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool PSelect = false;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow = true;
        /// <summary>
        /// 外接圆参数
        /// </summary>
        public PPDic PPDic = new PPDic();
        /// <summary>
        /// 表达式X字段
        /// </summary>
        public string PExperX = "";
        /// <summary>
        /// 表达式Y字段
        /// </summary>
        public string PExperY = "";
        /// <summary>
        /// 表达式R字段
        /// </summary>
        public string PExperR = "";
        /// <summary>
        /// ID
        /// </summary>
        public int PId { set; get; }
        /// <summary>
        /// 控深
        /// </summary>
        public float PDepdh = 0;
        /// <summary>
        /// 偏差
        /// </summary>
        public float PDepdhWidth = 0;
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public CX_Point Clong()
        {
            // The clone gets its own PPDic with the same values, so changing either point's circle
            // data leaves the other alone. A null PPDic (a Line point) stays null.
            CX_Point Pt1 = new CX_Point();

            // The clone keeps the same PId, so if both copies end up in one list, the Find-based
            // helpers reach only the first while the ForEach-based ones change both.
            Pt1.PId = PId;
            Pt1.IsShow = IsShow;
            Pt1.PDepdh = PDepdh;
            Pt1.PDepdhWidth = PDepdhWidth;
            Pt1.PExperR = PExperR;
            Pt1.PExperX = PExperX;
            Pt1.PExperY = PExperY;
            Pt1.Z = Z;
            Pt1.PPDic = PPDic == null ? null : new PPDic() { PCenter = PPDic.PCenter, PContactOne = PPDic.PContactOne, PContactTwo = PPDic.PContactTwo, PRadius = PPDic.PRadius, PCoorRageOne = PPDic.PCoorRageOne, PCoorRageTwo = PPDic.PCoorRageTwo };
            // PPoint is a PointF struct, so the clone gets its own copy of the position.
            Pt1.PPoint = PPoint;
            Pt1.PSelect = PSelect;
            Pt1.PType = PType;


            return Pt1;
        }

        #region 功能

        /// <summary>
        /// 添加点
        /// </summary>
        /// <param name="point"></param>
        public static List<CX_Point> AddMyPoint(CX_Point point, List<CX_Point> CXPoints)
        {
            // An empty list takes the point as is. Otherwise the point is inserted only after an
            // existing point with the same PId whose position differs, and it is dropped when no
            // PId matches or the positions are equal.
            if (CXPoints.Count != 0)
            {
                for (int i = 0; i < CXPoints.Count; i++)
                {
                    if (CXPoints[i].PId == point.PId)
                    {
                        if (point.PPoint.X != CXPoints[i].PPoint.X || point.PPoint.Y != CXPoints[i].PPoint.Y)
                        {
                            // Later points are shifted up by one to make room. With ids 0,1,2,3
                            // and a new point carrying PId 1, the old 2 and 3 become 3 and 4, the
                            // new point takes 2, and the sort below gives 0,1,2,3,4.
                            for (int j = i + 1; j < CXPoints.Count; j++)
                            {
                                CXPoints[j].PId = j + 1;
                            }
                            // The new point takes the slot right after its match and inherits that
                            // point's depth and depth width.
                            point.PId = point.PId + 1;
                            point.PDepdh = CXPoints[i].PDepdh;
                            point.PDepdhWidth = CXPoints[i].PDepdhWidth;
                            CXPoints.Add(point);
                            break;
                        }
                    }
                }
            }
            else
            {
                CXPoints.Add(point);
            }
            // OrderBy builds a new list, so callers must use the returned list; the list passed in
            // also holds the new point, but at its end.
            CXPoints = CXPoints.OrderBy(a => a.PId).ToList();
            return CXPoints;
        }


        /// <summary>
        /// 设置选中点
        /// </summary>
        /// <param name="point"></param>
        public static void SetPointSelectIsTrue(List<CX_Point> CXPoints, int PId = -1)
        {
            // Clearing every flag first means at most one point is selected afterwards; PId -1
            // only clears.
            CXPoints.ForEach(x => x.PSelect = false);
            if (PId != -1)
            {
                // Find returns null when no point has this PId, and the assignment then throws a
                // NullReferenceException.
                CXPoints.Find(x => x.PId == PId).PSelect = true;
            }
        }


        /// <summary>
        /// 设置被选择点
        /// </summary>
        /// <param name="PId"></param>
        public static void SetPointSelectIsTrue( int PId ,List<CX_Point> CXPoints)
        {
            // Unlike the overload above, other points keep their flags, so this adds to an
            // existing multi-selection; a missing PId throws in the same way.
            CXPoints.Find(x => x.PId == PId).PSelect =true;
        }

        /// <summary>
        /// 删除点
        /// </summary>
        /// <param name="point"></param>
        public static List<CX_Point> RemovePoint(List<CX_Point> CXPoints, CX_Point point)
        {
            // Remove matches by reference, since CX_Point does not override Equals, so the exact
            // object from the list must be passed; a copy made by Clong is not found and nothing
            // is removed.
            CXPoints.Remove(point);
            for (int i = 0; i < CXPoints.Count; i++)
            {
                // Renumbering from 0 closes the gap: removing the point with id 1 from ids 0,1,2,3
                // leaves 0,1,2. The neighbour lookups in GetInCirCleArc and SetOutCricle depend on
                // this.
                CXPoints[i].PId = i;
            }
            // The result is a new list, which the caller must keep in place of the one passed in.
            CXPoints = CXPoints.OrderBy(a => a.PId).ToList();
            return CXPoints;
        }

        /// <summary>
        /// 修改后更新点
        /// </summary>
        public static List<CX_Point> UpPoint(List<CX_Point> CXPoints, CX_Point OptionPoint, PointF newPT)
        {
            foreach (var item in CXPoints)
            {
                if (item.PId == OptionPoint.PId)
                {
                    // The offset is taken before PPoint is overwritten and is then added to the
                    // circle data. Moving from (10,10) to (13,6) gives Xa=3, Ya=-4.
                    float Xa = newPT.X - item.PPoint.X;
                    float Ya = newPT.Y - item.PPoint.Y;
                    item.PPoint = newPT;
                    switch (item.PType)
                    {
                        // Line points can have a null PPDic, so this case must not touch it.
                        case CX_Point_Type.Line:
                            break;
                        // Centre and both tangent points move together, so the corner keeps its
                        // shape and its stored start angle and sweep still fit.
                        case CX_Point_Type.InScribe:
                            item.PPDic.PCenter = new PointF(item.PPDic.PCenter.X + Xa, item.PPDic.PCenter.Y + Ya);
                            item.PPDic.PContactOne = new PointF(item.PPDic.PContactOne.X + Xa, item.PPDic.PContactOne.Y + Ya);
                            item.PPDic.PContactTwo = new PointF(item.PPDic.PContactTwo.X + Xa, item.PPDic.PContactTwo.Y + Ya);
                            break;
                        // Only the centre moves here; the contact points and angle range stay as
                        // they were until GetAllOutCircle rebuilds them from the neighbours.
                        case CX_Point_Type.OutScribe:
                            item.PPDic.PCenter = new PointF(item.PPDic.PCenter.X + Xa, item.PPDic.PCenter.Y + Ya);
                            break;
                        case CX_Point_Type.Scribe:
                            item.PPDic.PCenter = new PointF(item.PPDic.PCenter.X + Xa, item.PPDic.PCenter.Y + Ya);
                            break;
                        default:
                            break;
                    }
                }
            }
            return CXPoints;
        }

        /// <summary>
        /// 修改后更新点
        /// </summary>
        public static List<CX_Point> UpPoint(List<CX_Point> CXPoints, CX_Point OptionPoint, float X, float Y)
        {
            // Relative version: X and Y are offsets added to the current position, not a target
            // position.
            CXPoints.ForEach(x =>
            {
                if (x.PId == OptionPoint.PId)
                {
                    x.PPoint = new PointF(x.PPoint.X + X, x.PPoint.Y + Y);
                    switch (x.PType)
                    {
                        case CX_Point_Type.Line:
                            break;
                        case CX_Point_Type.InScribe:
                            x.PPDic.PCenter = new PointF(x.PPDic.PCenter.X + X, x.PPDic.PCenter.Y + Y);
                            x.PPDic.PContactOne = new PointF(x.PPDic.PContactOne.X + X, x.PPDic.PContactOne.Y + Y);
                            x.PPDic.PContactTwo = new PointF(x.PPDic.PContactTwo.X + X, x.PPDic.PContactTwo.Y + Y);
                            break;
                        // Same rule as the absolute overload: OutScribe and Scribe shift only
                        // their centre.
                        case CX_Point_Type.OutScribe:
                            x.PPDic.PCenter = new PointF(x.PPDic.PCenter.X + X, x.PPDic.PCenter.Y + Y);
                            break;
                        case CX_Point_Type.Scribe:
                            x.PPDic.PCenter = new PointF(x.PPDic.PCenter.X + X, x.PPDic.PCenter.Y + Y);
                            break;
                        default:
                            break;
                    }
                }
            });
            return CXPoints;
        }

        /// <summary>
        /// 批量移动点坐标
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public static List<CX_Point> MoveCXPoints(List<CX_Point> CXPoints, float X, float Y)
        {
            // Shifts every point by the same offset; X=5, Y=-2 turns (1,1) into (6,-1). No angle
            // range is recomputed here.
            CXPoints.ForEach(x =>
            {
                x.PPoint = new PointF(x.PPoint.X + X, x.PPoint.Y + Y);
                // Arc data moves with PPoint: InScribe and OutScribe move their centre and both
                // contact points, Scribe moves only its centre.
                switch (x.PType)
                {
                    case CX_Point_Type.Line:
                        break;
                    case CX_Point_Type.InScribe:
                    case CX_Point_Type.OutScribe:
                        x.PPDic.PCenter = new PointF(x.PPDic.PCenter.X + X, x.PPDic.PCenter.Y + Y);
                        x.PPDic.PContactOne = new PointF(x.PPDic.PContactOne.X + X, x.PPDic.PContactOne.Y + Y);
                        x.PPDic.PContactTwo = new PointF(x.PPDic.PContactTwo.X + X, x.PPDic.PContactTwo.Y + Y);
                        break;
                    case CX_Point_Type.Scribe:
                        x.PPDic.PCenter = new PointF(x.PPDic.PCenter.X + X, x.PPDic.PCenter.Y + Y);
                        break;
                    default:
                        break;
                }
            });
            return CXPoints;
        }

        /// <summary>
        /// 得到轨迹X轴最大最小值
        /// </summary>
        /// <param name="Max"></param>
        /// <param name="Min"></param>
        public static void GetPointsXMinAndMax(List<CX_Point> CXPoints, out float Max, out float Min)
        {
            // Max and Min are seeded from the first point, so an empty list throws
            // ArgumentOutOfRangeException; a one-point list gives Max equal to Min.
            Max = CXPoints[0].PPoint.X;
            Min = CXPoints[0].PPoint.X;

            foreach (var item in CXPoints)
            {
                if (item.PPoint.X >= Max)
                {
                    Max = item.PPoint.X;
                }
                if (item.PPoint.X <= Min)
                {
                    Min = item.PPoint.X;
                }
            }
        }

        /// <summary>
        /// 得到轨迹Y轴最大最小值
        /// </summary>
        public static void GetPointsYMinAndMax(List<CX_Point> CXPoints, out float Max, out float Min)
        {
            // Same seeding as the X version: an empty list throws, and a single point gives Max
            // equal to Min.
            Max = CXPoints[0].PPoint.Y;
            Min = CXPoints[0].PPoint.Y;

            foreach (var item in CXPoints)
            {
                if (item.PPoint.Y >= Max)
                {
                    Max = item.PPoint.Y;
                }
                if (item.PPoint.Y <= Min)
                {
                    Min = item.PPoint.Y;
                }
            }
        }

        /// <summary>
        /// 得到点的中心XY值
        /// </summary>
        /// <param name="XMid"></param>
        /// <param name="YMid"></param>
        public static void GetPointsMiddle(List<CX_Point> CXPoints, out float XMid, out float YMid)
        {
            // The middle is the centre of the bounding box, not the average of the points. X from
            // 0 to 10 and Y from 2 to 6 give (5, 4) whatever the number of points.
            float Max;
            float Min;
            GetPointsYMinAndMax(CXPoints, out Max, out Min);
            YMid = (Max + Min) / 2;
            // Max and Min are reused, so YMid must be taken before this call overwrites them.
            GetPointsXMinAndMax(CXPoints, out Max, out Min);
            XMid = (Max + Min) / 2;
        }

        /// <summary>
        /// 得到所有内接圆弧
        /// </summary>
        public static List<CX_Point> GetAllInCircleArc(List<CX_Point> CXPoints)
        {
            // Each rounded corner is rebuilt with the radius it already holds, so every InScribe
            // point needs a non-null PPDic. The loop changes points but not the list itself, so
            // the foreach stays valid.
            foreach (var item in CXPoints)
            {
                if (item.PType == CX_Point_Type.InScribe)
                {
                    GetInCirCleArc(CXPoints, item, item.PPDic.PRadius);
                }
            }
            return CXPoints;
        }
        /// <summary>
        /// 计算单个点的 内切圆点
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static List<CX_Point> GetInCirCleArc(List<CX_Point> CXPoints, CX_Point OptionPoint, float R)
        {
            // Neighbours are found by PId with wraparound: id 0 takes id Count-1 as previous, and
            // the last id takes 0 as next. The example traced below uses vertex (0,0), previous
            // (10,0), next (0,10) and R=2.
            PointF PCenter;
            PointF PContactOne;
            PointF PContactTwo;

            //取得当前点坐标
            PointF point2 = OptionPoint.PPoint;
            //取得前面点坐标
            PointF point1 = CXPoints.Find(x => x.PId == ((OptionPoint.PId == 0) ? CXPoints.Count - 1 : OptionPoint.PId - 1)).PPoint;
            //获取后面点坐标
            PointF point3 = CXPoints.Find(x => x.PId == ((OptionPoint.PId == CXPoints.Count - 1) ? 0 : OptionPoint.PId + 1)).PPoint;
            //内角多边形 判断顺逆时针
            double triArea = GetTriArea(point1, point2, point3);

            // These are the directions from the vertex toward the previous and next point, in
            // radians; in the example bAngE = 0 and bAngF = π/2.
            double bAngE = Math.Atan2(point1.Y - point2.Y, point1.X - point2.X);
            double bAngF = Math.Atan2(point3.Y - point2.Y, point3.X - point2.X);


            // angz is the mean of the two edge directions, the bisector the centre lies on; in the
            // example it is π/4.
            double angz = (bAngE + bAngF) / 2;
            // angx is the signed angle between the edges; in the example it is 0 - π/2 = -π/2.
            double angx = (bAngE - bAngF);

            // The sign of the triangle area shows which way the path turns here and chooses the
            // order of subtraction. For the example the area is +50, so angx becomes π/2.
            if (triArea > 0)
            {
                angx = (bAngF - bAngE);
            }
            // The distance from the vertex to the centre along the bisector is R / sin(half
            // angle). In the example that is 2 / sin(π/4) ≈ 2.83, which puts the centre at (2, 2).
            double ld = R / Math.Sin(angx / 2);

            PCenter = new PointF();
            PContactOne = new PointF();
            PContactTwo = new PointF();
            PCenter.X = (float)(point2.X + ld * Math.Cos(angz));
            PCenter.Y = (float)(point2.Y + ld * Math.Sin(angz));

            // The distance from the vertex to each tangent point along its edge is R / tan(half
            // angle). In the example that is 2, giving PContactOne (2,0) on the edge to the
            // previous point and PContactTwo (0,2) on the edge to the next.
            double ld1 = R / Math.Tan(angx / 2);

            PContactOne.X = (float)(point2.X + ld1 * Math.Cos(bAngE));
            PContactOne.Y = (float)(point2.Y + ld1 * Math.Sin(bAngE));
            PContactTwo.X = (float)(point2.X + ld1 * Math.Cos(bAngF));
            PContactTwo.Y = (float)(point2.Y + ld1 * Math.Sin(bAngF));
            // The write goes by PId rather than through OptionPoint, so every point with that PId
            // gets the new data, and the point becomes InScribe even if it was a Line.
            CXPoints.ForEach(x =>
            {
                if (x.PId == OptionPoint.PId)
                {
                    x.PType = CX_Point_Type.InScribe;
                    x.PPDic = new PPDic() { PCenter = PCenter, PContactOne = PContactOne, PContactTwo = PContactTwo, PRadius = R };
                    // GetInCircleRage writes the start angle and sweep into this same PPDic object
                    // and returns the point, so this reassignment keeps the same object.
                    x.PPDic = GetInCircleRage(x).PPDic;
                }
            });
            return CXPoints;
        }

        /// <summary>
        /// 计算三角形有向面积
        /// </summary>
        /// <param name="dpoint"></param>
        /// <param name="fpoint"></param>
        /// <param name="bpoint"></param>
        /// <returns></returns>
        public static double GetTriArea(PointF dpoint, PointF fpoint, PointF bpoint)
        {
            // The sign follows the order dpoint, fpoint, bpoint, so swapping any two arguments
            // flips it.
            List<PointF> Pts = new List<PointF>() { dpoint, fpoint, bpoint };
            return Get_Pline_Area(Pts);
        }

        /// <summary>
        /// 得到多段线面积
        /// </summary>
        /// <param name="pt_arrayi"></param>
        /// <returns></returns>
        public static double Get_Pline_Area(List<PointF> pt_arrayi)
        {
            // A trapezoid sum over each edge, including the closing edge, gives a signed area.
            // With Y pointing up, the counter-clockwise square (0,0),(1,0),(1,1),(0,1) gives -1
            // and its reverse gives +1.
            double area = 0;
            try
            {
                // Fewer than three points give 0 rather than an error.
                if (pt_arrayi.Count < 3)
                    return 0.0;
                double pre_y = pt_arrayi[0].Y;
                double pre_x = pt_arrayi[0].X;
                double cu_x;
                double cu_y;
                int i = 1;
                while (i < pt_arrayi.Count)
                {
                    cu_x = pt_arrayi[i].X;
                    cu_y = pt_arrayi[i].Y;
                    area = area + (pre_y + cu_y) * (cu_x - pre_x) / 2;
                    pre_x = cu_x;
                    pre_y = cu_y;
                    i++;
                }
                // This adds the closing edge from the last point back to the first.
                cu_x = pt_arrayi[0].X;
                cu_y = pt_arrayi[0].Y;
                area = area + (pre_y + cu_y) * (cu_x - pre_x) / 2;
            }
            catch (Exception e)
            {
                throw e;
            }
            return area;
        }
        /// <summary>
        /// 内切圆角度实现原理。
        /// 根据所给点的坐标与内切圆心的坐标分别求点与x，y坐标轴正半轴的夹角
        /// 根据两个切点与内切圆心求出两个切点分别与x，y坐标轴正半轴的夹角
        /// 将两个切点的角度范围差与两个切点与所给点的角度范围差相比较，取较小的作为路径扫描法进行路径。
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static CX_Point GetInCircleRage(CX_Point point)
        {
            // Angles are measured around the stored centre in degrees from 0 to 360. antPointone
            // is for PContactOne, antPointthree for PContactTwo, and antPointtwo for the point
            // where the line from the centre toward the vertex meets the circle.
            float contactCircleX1 = point.PPDic.PContactOne.X;
            float contactCircleY1 = point.PPDic.PContactOne.Y;
            float newPointX;
            float newPointY;
            float contactCircleX2;
            float contactCircleY2;
            double pointcos;
            double pointsin;
            // This is the unit direction from the centre to the vertex; scaled by the radius
            // below, it gives that meeting point. For centre (2,2), R=2 and vertex (0,0), the
            // result is about (0.59, 0.59), at 225 degrees.
            pointcos = (point.PPoint.X - point.PPDic.PCenter.X) / Math.Sqrt(Math.Pow((point.PPoint.Y - point.PPDic.PCenter.Y), 2)
                + Math.Pow((point.PPoint.X - point.PPDic.PCenter.X), 2));
            pointsin = (point.PPoint.Y - point.PPDic.PCenter.Y) / Math.Sqrt(Math.Pow((point.PPoint.Y - point.PPDic.PCenter.Y), 2)
                + Math.Pow((point.PPoint.X - point.PPDic.PCenter.X), 2));
            newPointX = (float)(point.PPDic.PRadius * pointcos);
            newPointY = (float)(point.PPDic.PRadius * pointsin);
            newPointX = point.PPDic.PCenter.X + newPointX;
            newPointY = point.PPDic.PCenter.Y + newPointY;
            contactCircleX2 = point.PPDic.PContactTwo.X;
            contactCircleY2 = point.PPDic.PContactTwo.Y;

            float contactCirclezX = point.PPDic.PCenter.X;
            float contactCirclezY = point.PPDic.PCenter.Y;
            float contactCircleR = point.PPDic.PRadius;

            double antPointone;
            double antPointtwo;
            double antPointthree;

            double sin1 = (contactCircleY1 - contactCirclezY) / contactCircleR;
            double cos1 = (contactCircleX1 - contactCirclezX) / contactCircleR;
            // The clamp keeps Acos defined when float rounding pushes the ratio just past ±1. As a
            // result, an exact 0 or 180 degrees reads as about 0.26 or 179.74.
            if (cos1 >= 0.99999)
            {
                cos1 = 0.99999;
            }
            if (cos1 <= -0.99999)
            {
                cos1 = -0.99999;
            }
            antPointone = System.Math.Acos(cos1);
            antPointone = (antPointone / Math.PI) * 180;
            // Acos only gives 0 to 180 degrees, so a negative sine maps the angle to the lower
            // half.
            if (sin1 < 0)
            {
                antPointone = 360 - antPointone;
            }

            double sin2 = (newPointY - contactCirclezY) / contactCircleR;
            double cos2 = (newPointX - contactCirclezX) / contactCircleR;
            if (cos2 >= 0.99999)
            {
                cos2 = 0.99999;
            }
            if (cos2 <= -0.99999)
            {
                cos2 = -0.99999;
            }
            antPointtwo = System.Math.Acos(cos2);
            antPointtwo = (antPointtwo / Math.PI) * 180;
            if (sin2 < 0)
            {
                antPointtwo = 360 - antPointtwo;
            }

            double sin3 = (contactCircleY2 - contactCirclezY) / contactCircleR;
            double cos3 = (contactCircleX2 - contactCirclezX) / contactCircleR;
            if (cos3 >= 0.99999)
            {
                cos3 = 0.99999;
            }
            if (cos3 <= -0.99999)
            {
                cos3 = -0.99999;
            }
            antPointthree = System.Math.Acos(cos3);
            antPointthree = (antPointthree / Math.PI) * 180;
            if (sin3 < 0)
            {
                antPointthree = 360 - antPointthree;
            }


            // antdifone is the sweep, in the direction of increasing angle, from contact one to
            // contact two, in [0, 360); antdiftwo is the sweep from contact one to the vertex
            // point.
            double antdifone;
            if (antPointone < antPointthree)
            {
                antdifone = antPointthree - antPointone;
            }
            else
            {
                antdifone = antPointthree - antPointone + 360;
            }

            double antdiftwo;
            if (antPointone < antPointtwo)
            {
                antdiftwo = antPointtwo - antPointone;
            }
            else
            {
                antdiftwo = antPointtwo - antPointone + 360;
            }

            // If the vertex point lies inside the sweep from contact one to contact two, the arc
            // starts at contact one. Otherwise it starts at contact two and runs round to contact
            // one. Either way it is the arc on the vertex side.
            bool antdifthree;
            if (antdifone > antdiftwo)
            {
                antdifthree = true;
            }
            else
            {
                antdifthree = false;
            }
            // PCoorRageOne becomes the start angle and PCoorRageTwo the positive sweep. In the
            // example, contact one is at 270 and contact two at about 179.74; the sweep to contact
            // two (269.74) is not more than the sweep to the vertex point (315), so the result is
            // start 179.74, sweep 90.26, which passes 225.
            if (antdifthree)
            {
                if (antPointthree > antPointone)
                {
                    point.PPDic.PCoorRageOne = (float)antPointone;
                    point.PPDic.PCoorRageTwo = (float)(antPointthree - antPointone);
                }
                else
                {
                    point.PPDic.PCoorRageOne = (float)antPointone;
                    point.PPDic.PCoorRageTwo = (float)(antPointthree - antPointone + 360);
                }
            }
            else
            {
                if (antPointone > antPointthree)
                {
                    point.PPDic.PCoorRageOne = (float)antPointthree;
                    point.PPDic.PCoorRageTwo = (float)(antPointone - antPointthree);
                }
                else
                {
                    point.PPDic.PCoorRageOne = (float)antPointthree;
                    point.PPDic.PCoorRageTwo = (float)(antPointone - antPointthree + 360);
                }
            }

            // The same point is returned, with its PPDic changed in place.
            return point;
        }

        /// <summary>
        /// 设置内切圆为线
        /// </summary>
        /// <param name="point"></param>
        public static List<CX_Point> SetArcToLine(List<CX_Point> CXPoints, CX_Point OptionPoint )
        {
            // The circle data is dropped entirely. The move helpers skip PPDic for Line points,
            // but GetInCircleRage and GetOutCircleRage read PPDic and need new data set first.
            CXPoints.ForEach(x =>
            {
                if (x.PId == OptionPoint.PId)
                {
                    x.PPDic = null;
                    x.PType = CX_Point_Type.Line;
                }
            });
            return CXPoints;
        }

        /// <summary>
        /// 判断点是否在轨迹内部
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static bool GetPointsInPolygon(PointF point, List<CX_Point> CXPoints)
        {

            // Counts the path edges that lie directly above the point, along a ray toward larger
            // Y, and treats an odd count as inside; a point on a vertex or an edge returns true at
            // once. Only each vertex's PPoint is used, so stored arcs do not affect the result.
            int nPoints = CXPoints.Count;     //得到多边形的顶点个数

            // This value never changes and is returned for boundary hits.
            bool ispointinpolygon = true;

            // wn counts crossings, and only its parity decides the result.
            int wn = 0;              //定义wn变量，用来计数

            // This is the tolerance for deciding that the point lies on a sloped edge.
            double e = 2.0e-10;        //定义最小精度

            PointF firstpoint, secondpoint;
            PointF pp = point;               //判断是否在边界上的点

            // An empty list throws here.
            firstpoint = CXPoints[0].PPoint;     //取出第一个顶点

            int i = 1;
            // i runs up to nPoints, so i % nPoints wraps to 0 and the closing edge from the last
            // vertex to the first is tested too.
            while (i <= nPoints)
            {
                if (pp.Equals(firstpoint))
                {
                    return ispointinpolygon;
                }

                secondpoint = CXPoints[(i % nPoints)].PPoint;

                // Edges whose X span does not reach the point are skipped.
                if (pp.X < Math.Min(firstpoint.X, secondpoint.X) || pp.X > Math.Max(firstpoint.X, secondpoint.X))
                {
                    firstpoint = secondpoint;
                }
                else
                {
                    // When the point's X lies strictly inside the edge's X span, the vertical line
                    // through the point crosses that edge once.
                    if (pp.X > Math.Min(firstpoint.X, secondpoint.X) && pp.X < Math.Max(firstpoint.X, secondpoint.X))
                    {
                        // Only edges that reach the point's height or above can be hit by the
                        // upward ray.
                        if (pp.Y <= Math.Max(firstpoint.Y, secondpoint.Y))
                        {
                            if (firstpoint.X == secondpoint.X && pp.Y >= Math.Min(firstpoint.Y, secondpoint.Y))
                            {
                                return ispointinpolygon;
                            }
                            // A horizontal edge at the point's height means the point is on it;
                            // any other horizontal edge that gets here is above the point and
                            // counts.
                            if (firstpoint.Y == secondpoint.Y)
                            {
                                if (firstpoint.Y == pp.Y)
                                {
                                    return ispointinpolygon;
                                }
                                wn++;
                            }
                            else
                            {

                                // Despite its name, x is the edge's Y at the point's X, found by
                                // linear interpolation. A match within e means the point is on the
                                // edge, and a larger value means the edge is above it.
                                double x = (pp.X - firstpoint.X) * (secondpoint.Y - firstpoint.Y) /
                            (secondpoint.X - firstpoint.X) + firstpoint.Y;
                                if (Math.Abs(pp.Y - x) < e)
                                {
                                    return ispointinpolygon;
                                }

                                if (pp.Y < x)
                                {
                                    wn++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Here the point shares X with this edge's end vertex, and that vertex is
                        // above it. Comparing the previous and next vertex decides whether the
                        // path passes through (one crossing) or only touches and turns back (two,
                        // leaving the parity unchanged).
                        if (pp.X == secondpoint.X && pp.Y <= secondpoint.Y)
                        {
                            PointF thirdpoint = CXPoints[((i + 1) % nPoints)].PPoint;
                            if (pp.X >= Math.Min(firstpoint.X, thirdpoint.X) && pp.X <= Math.Max(firstpoint.X, thirdpoint.X))
                            {
                                wn++;
                            }
                            else
                            {
                                wn += 2;
                            }
                        }
                    }

                    firstpoint = secondpoint;
                }
                i++;
            }

            // For the square (0,0),(10,0),(10,10),(0,10), the point (5,5) is crossed only by the
            // top edge, so wn = 1 and the result is true. The point (15,5) spans no edge, so wn =
            // 0 and the result is false.
            if (wn % 2 == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 得到所有外切圆
        /// </summary>
        public static List<CX_Point> GetAllOutCircle(List<CX_Point> CXPoints)
        {
            // Each OutScribe point gets its circle rebuilt through its previous point, itself and
            // its next point, then the arc's start angle and sweep are filled in; this keeps such
            // points in step after their neighbours move.
            CXPoints.ForEach(x =>
            {
                if (x.PType == CX_Point_Type.OutScribe)
                {
                    // SetOutCricle returns the list element with this PId after writing its PPDic
                    // itself, so this assignment and the next act on the same object.
                    x.PPDic = SetOutCricle(CXPoints, x).PPDic;
                    x.PPDic = GetOutCircleRage(x).PPDic;
                }
            });
            return CXPoints;
        }

        /// <summary>
        /// 得到外接圆中心
        /// </summary>
        /// <returns></returns>
        public static CX_Point SetOutCricle(List<CX_Point> CXPoints, CX_Point OptionPoint)
        {
            PointF PCenter;
            PointF contactCircleOne;
            PointF contactCircleTwo;
            double contactCircleR;
            // Find returns null for an unknown PId, and the next line then throws.
            CX_Point item = CXPoints.Find(x => x.PId == OptionPoint.PId);
            PointF newpoint = item.PPoint;
            // Neighbours are taken by list index using PId, wrapping at both ends, so the list
            // must be ordered with PIds 0..Count-1. The previous point becomes PContactOne and the
            // next becomes PContactTwo.
            if (item.PId == 0)
            {
                contactCircleOne = CXPoints[CXPoints.Count - 1].PPoint;
                contactCircleTwo = CXPoints[item.PId + 1].PPoint;
            }
            else if (item.PId == CXPoints.Count - 1)
            {
                contactCircleOne = CXPoints[item.PId - 1].PPoint;
                contactCircleTwo = CXPoints[0].PPoint;
            }
            else
            {
                contactCircleOne = CXPoints[item.PId - 1].PPoint;
                contactCircleTwo = CXPoints[item.PId + 1].PPoint;
            }

            // The centre is where two perpendicular bisectors meet: one for contact one and the
            // vertex, one for contact one and contact two. They are written as x1*X + y1*Y = x3
            // and x2*X + y2*Y = y3 and solved by Cramer's rule.
            float x1 = contactCircleOne.X - newpoint.X;
            float y1 = contactCircleOne.Y - newpoint.Y;
            float x2 = contactCircleOne.X - contactCircleTwo.X;
            float y2 = contactCircleOne.Y - contactCircleTwo.Y;
            float x3 = (contactCircleOne.X * contactCircleOne.X - newpoint.X * newpoint.X -
                (newpoint.Y * newpoint.Y - contactCircleOne.Y * contactCircleOne.Y)) / 2;
            float y3 = (contactCircleOne.X * contactCircleOne.X - contactCircleTwo.X * contactCircleTwo.X -
                (contactCircleTwo.Y * contactCircleTwo.Y - contactCircleOne.Y * contactCircleOne.Y)) / 2;
            // For contact one (0,0), vertex (1,1) and contact two (2,0), the denominator is 2, the
            // centre is (1, 0) and the radius is 1. Collinear points make the denominator zero.
            float XCenter = -(y2 * x3 - y1 * y3) / (y1 * x2 - x1 * y2);
            float YCenter = -(x1 * y3 - x2 * x3) / (y1 * x2 - x1 * y2);
            contactCircleR = System.Math.Sqrt(
                (contactCircleOne.X - XCenter) * (contactCircleOne.X - XCenter)
                + (contactCircleOne.Y - YCenter) * (contactCircleOne.Y - YCenter));

            PCenter = new PointF() { X = XCenter, Y = YCenter };

            item.PType = CX_Point_Type.OutScribe;
            // The range starts as a full circle, start 0 and sweep 360; GetOutCircleRage narrows
            // it to the arc through the vertex.
            item.PPDic = new PPDic() { PCenter = PCenter, PContactOne = contactCircleOne, PContactTwo = contactCircleTwo, PCoorRageOne = 0, PCoorRageTwo = 360, PRadius = (float)contactCircleR };
            return item;
        }

        /// <summary>
        /// 得到外接圆范围
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static CX_Point GetOutCircleRage(CX_Point point)
        {
            float contactCircleX1 = point.PPDic.PContactOne.X;
            float contactCircleY1 = point.PPDic.PContactOne.Y;
            float newPointX = point.PPoint.X;
            float newPointY = point.PPoint.Y;
            float contactCircleX2 = point.PPDic.PContactTwo.X;
            float contactCircleY2 = point.PPDic.PContactTwo.Y;
            // The same bisector system is solved here in double from the stored contact points and
            // PPoint, which gives the same centre as SetOutCricle without reading PCenter.
            double x1 = contactCircleX1 - newPointX;
            double y1 = contactCircleY1 - newPointY;
            double x2 = contactCircleX1 - contactCircleX2;
            double y2 = contactCircleY1 - contactCircleY2;
            double x3 = (contactCircleX1 * contactCircleX1 - newPointX * newPointX + (contactCircleY1 * contactCircleY1 - newPointY * newPointY)) / 2;
            double y3 = (contactCircleX1 * contactCircleX1 - contactCircleX2 * contactCircleX2 + (contactCircleY1 * contactCircleY1 - contactCircleY2 * contactCircleY2)) / 2;
            double div = y1 * x2 - x1 * y2;
            // When the three points are nearly collinear (|div| at most 0.001), nothing is
            // changed, so the range stays as it was, for example 0 and 360 straight after
            // SetOutCricle.
            if (System.Math.Abs(div) > 0.001)
            {
                double OriginalX = -(y2 * x3 - y1 * y3) / div;
                double OriginalY = -(x1 * y3 - x2 * x3) / div;
                double R = System.Math.Sqrt(
                    (contactCircleX1 - OriginalX) * (contactCircleX1 - OriginalX)
                + (contactCircleY1 - OriginalY) * (contactCircleY1 - OriginalY));
                double antPointone;
                double antPointtwo;
                double antPointthree;

                double sin1 = (contactCircleY1 - OriginalY) / R;
                double cos1 = (contactCircleX1 - OriginalX) / R;
                if (cos1 >= 0.99999)
                {
                    cos1 = 0.99999;
                }
                if (cos1 <= -0.99999)
                {
                    cos1 = -0.99999;
                }
                antPointone = System.Math.Acos(cos1);
                antPointone = (antPointone / Math.PI) * 180;
                if (sin1 < 0)
                {
                    antPointone = 360 - antPointone;
                }

                // Here the vertex itself lies on the circle, so its own angle is used without
                // projecting it.
                double sin2 = (newPointY - OriginalY) / R;
                double cos2 = (newPointX - OriginalX) / R;
                if (cos2 >= 0.99999)
                {
                    cos2 = 0.99999;
                }
                if (cos2 <= -0.99999)
                {
                    cos2 = -0.99999;
                }
                antPointtwo = System.Math.Acos(cos2);
                antPointtwo = (antPointtwo / Math.PI) * 180;
                if (sin2 < 0)
                {
                    antPointtwo = 360 - antPointtwo;
                }

                double sin3 = (contactCircleY2 - OriginalY) / R;
                double cos3 = (contactCircleX2 - OriginalX) / R;
                if (cos3 >= 0.99999)
                {
                    cos3 = 0.99999;
                }
                if (cos3 <= -0.99999)
                {
                    cos3 = -0.99999;
                }
                antPointthree = System.Math.Acos(cos3);
                antPointthree = (antPointthree / Math.PI) * 180;
                if (sin3 < 0)
                {
                    antPointthree = 360 - antPointthree;
                }


                // The choice is the same as in GetInCircleRage: the arc between the contacts that
                // passes through the vertex. For contacts (0,0) and (2,0), vertex (1,1) and centre
                // (1,0), the angles 179.74, 90 and 0.26 give start 0.26 and sweep 179.49, which
                // passes 90.
                double antdifone;
                if (antPointone < antPointthree)
                {
                    antdifone = antPointthree - antPointone;
                }
                else
                {
                    antdifone = antPointthree - antPointone + 360;
                }

                double antdiftwo;
                if (antPointone < antPointtwo)
                {
                    antdiftwo = antPointtwo - antPointone;
                }
                else
                {
                    antdiftwo = antPointtwo - antPointone + 360;
                }
                bool antdifthree;
                if (antdifone > antdiftwo)
                {
                    antdifthree = true;
                }
                else
                {
                    antdifthree = false;
                }
                if (antdifthree)
                {
                    if (antPointthree > antPointone)
                    {
                        point.PPDic.PCoorRageOne = (float)antPointone;
                        point.PPDic.PCoorRageTwo = (float)(antPointthree - antPointone);
                    }
                    else
                    {
                        point.PPDic.PCoorRageOne = (float)antPointone;
                        point.PPDic.PCoorRageTwo = (float)(antPointthree - antPointone + 360);
                    }
                }
                else
                {
                    if (antPointone > antPointthree)
                    {
                        point.PPDic.PCoorRageOne = (float)antPointthree;
                        point.PPDic.PCoorRageTwo = (float)(antPointone - antPointthree);
                    }
                    else
                    {
                        point.PPDic.PCoorRageOne = (float)antPointthree;
                        point.PPDic.PCoorRageTwo = (float)(antPointone - antPointthree + 360);
                    }
                }
            }
            // The same point is returned, either changed in place or left as it was.
            return point;
        }
        #endregion

    }
}
