namespace EditWidget
{
    //公式
    internal enum EnumFormula
    {
        /// <summary>
        /// Members are numbered from 0, so the default value is Add, not None.
        /// </summary>
        Add,//两点相加
        Dec,//两点相减
        Mul,//点向量乘以一个矩阵
        Div,//两点相除
        Sin,
        Cos,
        Tan,
        ATan,
        Sqrt,//开平方
        Pow,
        None
    }

}
