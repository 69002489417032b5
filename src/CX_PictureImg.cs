/*
 * Holds one editable outline as an ordered list of CX_Point vertices, each with a point type and,
 * for arc types, a PPDic holding a centre and contact points. The instance edits change vertex
 * positions or membership, renumber PId to match list order where points are added or removed, and
 * then call N_ReCal_Points to rebuild the arc data from the new positions. AddPoint only appends
 * and renumbers, so recalculation is left to its caller. The static MoveCXPictureImg overloads
 * instead shift positions and arc data together by an offset, without recalculating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EditWidget
{
    [Serializable]
    class CX_PictureImg
    {
        public string InPut_Id = "";
        public PointF InPut_OrginPT = new PointF();
        public string InPut_EditType = "";
        public float InPut_OrginPT_Z = 0;
        /// <summary>
        /// When false the outline is open, and RemovePoint treats its first and last points
        /// specially.
        /// </summary>
        public Boolean IsClose = true;
        /// <summary>
        /// The second MoveCXPictureImg overload compares this value to choose which shapes to move.
        /// </summary>
        public int IId { get; set; }
        public CX_ImgType ImgType { get; set; }
        /// <summary>
        /// Stays null until AddPoint creates it. After any add or remove, each point's PId equals
        /// its index here.
        /// </summary>
        public List<CX_Point> CXPoints { get; set; }

        /// <summary>
        /// Copies only the vertex positions into a new list, leaving out types and arc data. A
        /// foreach over a null CXPoints throws.
        /// </summary>
        public List<PointF> GetPointF()
        {
            List<PointF> PTS = new List<PointF>();
            foreach (CX_Point CXPT in CXPoints)
            {
                PTS.Add(new PointF(CXPT.PPoint.X, CXPT.PPoint.Y));
            }
            return PTS;
        }
        public void RemovePoint(int index)
        {
            // The minimum-size check runs before the index checks, so a three-point outline shows
            // the message even for an invalid index.
            if (CXPoints.Count <= 3)
            {
                MessageBox.Show("至少保证有三个点");
                return;
            }
            // An out-of-range index is ignored silently and nothing is recalculated.
            if (index >= CXPoints.Count)
                return;
            if (index < 0)
                return;
            // On an open outline, the point that becomes the new first or last point has only one
            // neighbour, so it is turned into a straight corner before removal.
            if (!IsClose) {
                if(index == 0) {
                    // CXPoints[1] becomes the first point once index 0 is removed.
                    if (CXPoints[1].PType != CX_Point_Type.Line)
                        CXPoints[1].PType = CX_Point_Type.Line;
                }
                else if(index == CXPoints.Count -1) {
                    // The check reads Count - 2 and the write goes to index - 1, which is the same
                    // index here because index == Count - 1.
                    if (CXPoints[CXPoints.Count - 2].PType != CX_Point_Type.Line)
                        CXPoints[index-1].PType = CX_Point_Type.Line;
                }
            }
            this.CXPoints.RemoveAt(index);
            // Renumbers after removal: removing index 1 from five points turns the old PIds 2, 3
            // and 4 into 1, 2 and 3.
            for (int i = 0; i < this.CXPoints.Count; i++)
            {
                this.CXPoints[i].PId = i;
            }
           N_ReCal_Points();
        }

        public void AddMyPoint(CX_Point point, int index)
        {
            // Insert throws if index is outside 0..Count. The caller must pass a valid position.
            CXPoints.Insert(index, point);
         
            for (int i = 0; i < CXPoints.Count; i++)
            {
                CXPoints[i].PId = i;
            }
           N_ReCal_Points();
        }

        /// <summary>
        /// Rebuilds the arc data from the current PPoint values, so every change to a position must
        /// be followed by this call.
        /// </summary>
        public void N_ReCal_Points()
        {
            // Each Scribe point's PCenter is reset to that point's own position.
            foreach (CX_Point item in CXPoints)
            {
                if (item.PType == CX_Point_Type.Scribe)
                {
                    item.PPDic.PCenter = item.PPoint;
                }

            }
            // Inner arcs are computed before outer circles.
            CX_Point.GetAllInCircleArc(this.CXPoints);
            CX_Point.GetAllOutCircle(this.CXPoints);
        }

        public void AddPoint(CX_Point addPT)
        {
            // Creates the list lazily, so a new outline can be built point by point.
            if (this.CXPoints == null)
                this.CXPoints = new List<CX_Point>();
            CXPoints.Add(addPT);
            for (int i = 0; i < this.CXPoints.Count; i++)
            {
                this.CXPoints[i].PId = i;
            }
        }
    
        /// <summary>
        /// Builds a new list from each point's Clong result. When CXPoints is null it returns an
        /// empty list instead of throwing.
        /// </summary>
        public List<CX_Point> Get_Clong_Points()
        {
            List<CX_Point> CXPT = new List<CX_Point>();
            if (this.CXPoints != null)
                foreach (CX_Point item in CXPoints)
                {
                    CXPT.Add(item.Clong());
                }
            return CXPT;
        }

        /// <summary>
        /// Shifts every point of every shape in place and returns the same list. For example, X = 5
        /// and Y = -2 move (10, 10) to (15, 8). InScribe and OutScribe points also move their
        /// centre and both contact points, Scribe points move only their centre, and the arc data
        /// is not recalculated.
        /// </summary>
        public static List<CX_PictureImg> MoveCXPictureImg(List<CX_PictureImg> CXPictureImgs, float X, float Y)
        {
            CXPictureImgs.ForEach(x =>
            {
                x.CXPoints.ForEach(y =>
                {
                    y.PPoint = new PointF(y.PPoint.X + X, y.PPoint.Y + Y);
                    switch (y.PType)
                    {
                        case CX_Point_Type.Line:
                            break;
                        case CX_Point_Type.InScribe:
                            y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                            y.PPDic.PContactOne = new PointF(y.PPDic.PContactOne.X + X, y.PPDic.PContactOne.Y + Y);
                            y.PPDic.PContactTwo = new PointF(y.PPDic.PContactTwo.X + X, y.PPDic.PContactTwo.Y + Y);
                            break;
                        case CX_Point_Type.OutScribe:
                            y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                            y.PPDic.PContactOne = new PointF(y.PPDic.PContactOne.X + X, y.PPDic.PContactOne.Y + Y);
                            y.PPDic.PContactTwo = new PointF(y.PPDic.PContactTwo.X + X, y.PPDic.PContactTwo.Y + Y);
                            break;
                        case CX_Point_Type.Scribe:
                            y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                            break;
                        default:
                            break;
                    }

                });
            });

            return CXPictureImgs;
        }

        /// <summary>
        /// Same shift as the overload above, but only shapes whose IId equals OptionPicImg.IId
        /// move. If several shapes share that IId, all of them move.
        /// </summary>
        public static List<CX_PictureImg> MoveCXPictureImg(List<CX_PictureImg> CXPictureImgs, CX_PictureImg OptionPicImg, float X, float Y)
        {
            CXPictureImgs.ForEach(x =>
            {
                if (x.IId == OptionPicImg.IId)
                {
                    x.CXPoints.ForEach(y =>
                    {
                        y.PPoint = new PointF(y.PPoint.X + X, y.PPoint.Y + Y);
                        switch (y.PType)
                        {
                            case CX_Point_Type.Line:
                                break;
                            case CX_Point_Type.InScribe:
                                y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                                y.PPDic.PContactOne = new PointF(y.PPDic.PContactOne.X + X, y.PPDic.PContactOne.Y + Y);
                                y.PPDic.PContactTwo = new PointF(y.PPDic.PContactTwo.X + X, y.PPDic.PContactTwo.Y + Y);
                                break;
                            case CX_Point_Type.OutScribe:
                                y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                                y.PPDic.PContactOne = new PointF(y.PPDic.PContactOne.X + X, y.PPDic.PContactOne.Y + Y);
                                y.PPDic.PContactTwo = new PointF(y.PPDic.PContactTwo.X + X, y.PPDic.PContactTwo.Y + Y);
                                break;
                            case CX_Point_Type.Scribe:
                                y.PPDic.PCenter = new PointF(y.PPDic.PCenter.X + X, y.PPDic.PCenter.Y + Y);
                                break;
                            default:
                                break;
                        }

                    });
                }

            });

            return CXPictureImgs;
        }

        /// <summary>
        /// Reflects each point across the horizontal line y = center.Y. With center.Y = 10 and a
        /// point at y = 4, S = 12 and the new y is 16. Only PPoint changes and the vertex order
        /// stays the same, so the arcs are rebuilt afterwards.
        /// </summary>
        public void MirrorX(PointF center)
        {
            foreach (CX_Point item in CXPoints)
            {
                float S = (center.Y - item.PPoint.Y) * 2;
                item.PPoint = new PointF(item.PPoint.X, item.PPoint.Y + S);
            }
            N_ReCal_Points();
        }

        /// <summary>
        /// Reflects across the vertical line x = center.X. With center.X = 3 and a point at x = 7,
        /// S = -8 and the new x is -1.
        /// </summary>
        public void MirrorY(PointF center)
        {
            foreach (CX_Point item in CXPoints)
            {
                float S = (center.X - item.PPoint.X) * 2;
                item.PPoint = new PointF(item.PPoint.X + S, item.PPoint.Y);
            }
            N_ReCal_Points();
        }

        /// <summary>
        /// Finds OptionPoint by reference and moves it by newPT minus oldPT, returning that offset
        /// through dxy. For example, old (3, 4) and new (5, 1) give dxy (2, -3). If OptionPoint is
        /// not in the list, no point moves, but dxy is still set and the arcs are still
        /// recalculated.
        /// </summary>
        public void N_MovePT(CX_Point OptionPoint,PointF oldPT, PointF newPT, ref PointF dxy)
        {
            float dX = newPT.X - oldPT.X;
            float dY = newPT.Y - oldPT.Y;
            dxy = new PointF(dX, dY);
            foreach (CX_Point item in CXPoints)
            {
                if (item == OptionPoint)
                {
                    item.PPoint = new PointF(item.PPoint.X + dX, item.PPoint.Y + dY);
                }
            }
            N_ReCal_Points();
        }

        /// <summary>
        /// Moves every vertex by the same offset and reports it through dxy. Unlike
        /// MoveCXPictureImg, it recomputes the arc data rather than shifting it.
        /// </summary>
        public void N_MoveAllPT(PointF oldPT, PointF newPT, ref PointF dxy)
        {
            float dX = newPT.X - oldPT.X;
            float dY = newPT.Y - oldPT.Y;
            dxy = new PointF(dX, dY);
            foreach (CX_Point item in CXPoints)
            {
                item.PPoint = new PointF(item.PPoint.X + dX, item.PPoint.Y + dY);
            }
            N_ReCal_Points();
        }

        public void SetY()
        {

        }
    }
}
