namespace EditWidget
{
    //形状类型
    public enum CX_ImgType
    {
        /// <summary>
        /// InputMB has no input fields for MainImg or BackImg; both fall to the default branch.
        /// </summary>
        MainImg,
        RoundHole,//圆孔
        SquareHole,
        BackImg,//后背景
        HalfRoundHole,//半圆孔
        HalfSquarHole,//半方孔
    }
}
