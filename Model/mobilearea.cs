/*
 * Holds one row of a mobile number-segment lookup as private fields behind plain get/set
 * properties. Nothing checks, converts or links the five values, so callers fill them and read
 * them back directly.
 */
namespace Model
{
    /// <summary>
    /// tblMobilearea:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class mobilearea
    {
        #region 属性
        private int _id;
        /// <summary>
        /// NumberSegment is a string, so leading zeros and any other characters are kept exactly as
        /// assigned; it stays null until a caller sets it.
        /// </summary>
        private string _numbersegment;
        private string _area;
        private string _areaname;
        private string _cardtype;

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string NumberSegment
        {
            set { _numbersegment = value; }
            get { return _numbersegment; }
        }
        public string Area
        {
            set { _area = value; }
            get { return _area; }
        }
        public string AreaName
        {
            set { _areaname = value; }
            get { return _areaname; }
        }
        public string CardType
        {
            set { _cardtype = value; }
            get { return _cardtype; }
        }
        #endregion 属性
    }
}
