using System;
using System.Drawing;

namespace EditWidget
{
    /// <summary>
    /// Stores the circle data used by a point's fillet or circle. It is serializable together with
    /// CX_Point.
    /// </summary>
    [Serializable]
    class PPDic
    {
        /// <summary>
        /// 内外切点 中心点坐标
        /// </summary>
        public PointF PCenter = new PointF();
        /// <summary>
        /// 内外切点第一个切点坐标
        /// </summary>
        public PointF PContactOne = new PointF();
        /// <summary>
        /// 内外切点第二个切点坐标
        /// </summary>
        public PointF PContactTwo = new PointF();
        /// <summary>
        /// 内外切点半径
        /// </summary>
        public float PRadius { set; get; }
        /// <summary>
        /// 内外切点第一个角度
        /// </summary>
        public float PCoorRageOne { set; get; }
        /// <summary>
        /// 内外切点范围
        /// </summary>
        public float PCoorRageTwo { set; get; }
    }
}
