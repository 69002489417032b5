/*
 * Declares integer-backed enums for editing operations, point kinds and edit modes, each numbered
 * explicitly from 1.
 */
namespace EditWidget
{
    //操作类型
    internal enum CX_Option_Type
    {
        /// <summary>
        /// A zero value, such as an unassigned field, matches no member here.
        /// </summary>
        OptionAddSign = 1,
        OptionRemoveSign = 2,
        OptionMoveSign = 3,
        OptionCancleOption = 4,
        OptionMoveCanvas = 5,
        OptionSelectSign = 6,
        OptionMoveHole = 7,
        OptionOutScribee = 8,
        OptionSelectHode = 9,
        OptionClickPaint = 10,
        OptionClick_None = 11,
    }

    //点类型
    internal enum CX_Point_Type
    {
        Line = 1,
        InScribe = 2,
        OutScribe = 3,
        Scribe = 4

    }

    public enum EditType
    {
        BanJianBianJi = 1,
        DiaoDing = 2
    }

}
