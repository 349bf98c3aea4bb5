/*
 * Carries one record of twenty-two values: a Mobile string, an Address, eight integer codes, a
 * Prefix and Postfix, and ten free-form text slots Ext1 to Ext10. It is a serializable data
 * holder; each property reads or writes its own private field, and nothing is computed, validated
 * or shared between instances.
 */
using System;

namespace Model
{
    #region NumberDepository

    /// <summary>
    /// NumberDepository:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class NumberDepository
    {
        /// <summary>
        /// Nothing is initialized here, so the integer properties start at 0 and the string ones at
        /// null; code reading Ext1 to Ext10 should expect null for any slot never set.
        /// </summary>
        public NumberDepository()
        { }

        #region Model



        /// <summary>
        /// Each backing field is the property name with 1 appended, so Ext1 lives in Ext11 and
        /// Ext10 in Ext101; renaming a property leaves its field name unchanged, which matters
        /// because the two look alike.
        /// </summary>
        private int Id1;
        private string Mobile1;
        private int City1;
        private int Area1;
        private int Park1;
        private int Amount1;
        private int Isp1;
        private string Address1;
        private int Sex1;
        private string Prefix1;
        private int Age1;
        private string Ext11;
        private string Ext21;
        private string Ext31;
        private string Ext41;
        private string Ext51;
        private string Ext61;
        private string Ext71;
        private string Ext81;
        private string Ext91;
        private string Ext101;
        private string Postfix1;

        public int Id
        {
            get { return Id1; }
            set { Id1 = value; }
        }

        /// <summary>
        /// Mobile is kept as a string, so leading zeros or a plus sign survive exactly as assigned,
        /// and no format check is made.
        /// </summary>
        public string Mobile
        {
            get { return Mobile1; }
            set { Mobile1 = value; }
        }

        public int City
        {
            get { return City1; }
            set { City1 = value; }
        }

        public int Area
        {
            get { return Area1; }
            set { Area1 = value; }
        }

        public int Park
        {
            get { return Park1; }
            set { Park1 = value; }
        }

        public int Amount
        {
            get { return Amount1; }
            set { Amount1 = value; }
        }

        public int Isp
        {
            get { return Isp1; }
            set { Isp1 = value; }
        }

        public string Address
        {
            get { return Address1; }
            set { Address1 = value; }
        }

        public int Sex
        {
            get { return Sex1; }
            set { Sex1 = value; }
        }

        public string Prefix
        {
            get { return Prefix1; }
            set { Prefix1 = value; }
        }

        public int Age
        {
            get { return Age1; }
            set { Age1 = value; }
        }

        public string Ext1
        {
            get { return Ext11; }
            set { Ext11 = value; }
        }

        public string Ext2
        {
            get { return Ext21; }
            set { Ext21 = value; }
        }

        public string Ext3
        {
            get { return Ext31; }
            set { Ext31 = value; }
        }

        public string Ext4
        {
            get { return Ext41; }
            set { Ext41 = value; }
        }

        public string Ext5
        {
            get { return Ext51; }
            set { Ext51 = value; }
        }

        public string Ext6
        {
            get { return Ext61; }
            set { Ext61 = value; }
        }

        public string Ext7
        {
            get { return Ext71; }
            set { Ext71 = value; }
        }

        public string Ext8
        {
            get { return Ext81; }
            set { Ext81 = value; }
        }

        public string Ext9
        {
            get { return Ext91; }
            set { Ext91 = value; }
        }

        public string Ext10
        {
            get { return Ext101; }
            set { Ext101 = value; }
        }

        /// <summary>
        /// Postfix, like Prefix, is a plain string slot with no link to Mobile; nothing here joins
        /// them into one value.
        /// </summary>
        public string Postfix
        {
            get { return Postfix1; }
            set { Postfix1 = value; }
        }
        #endregion Model

    }

    #endregion
}
