/*
 * Holds input as plain public fields: the base has an ID and a raw data string, and the subclass
 * adds three float sizes and several text fields.
 */
namespace EditWidget
{
    public class InPutData
    {
        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public string NodeID = "";
        public string AllData = "";
    }
    public class InPutData_DiaoDing: InPutData
    {
        public float width = 0;
        public float length = 0;
        public float height = 0;
        public string shape = "";
        public string edgetype = "";


        public string holes = "";
        public string holeids = "";
        public string holepos = "";
        public string holetypes = "";
    }
}
