/*
 * Holds one row of package data as a plain serializable object; each of the nine private fields is
 * read and written through a matching public property with no checks, so whatever a caller assigns
 * is returned unchanged.
 */
using System;

namespace Model
{
    /// <summary>
    /// Modelt TblPackageRelation
    /// </summary>
    [Serializable]
    public class TblPackagerelation
    {

        /// <summary>
        /// Because of [Serializable], these private fields are what gets serialized, so renaming or
        /// retyping one changes the shape of stored instances; the int fields start at 0 and the
        /// strings at null until set.
        /// </summary>
        private int _infoid;
        private int _packageGroupId;
        private int _packageId;
        private int _point;
        private string _packageinfo;
        private int _packagetype;
        /// <summary>
        /// Kept as a string, so no parsing or rounding happens here; any caller that adds or
        /// compares amounts must convert it first.
        /// </summary>
        private string _money;
        private int _ismms;
        private string _packagedesc;

        public string packagedesc
        {
            set { _packagedesc = value; }
            get { return _packagedesc; }
        }
        public int infoid
        {
            set { _infoid = value; }
            get { return _infoid; }
        }
        public int packageGroupId
        {
            set { _packageGroupId = value; }
            get { return _packageGroupId; }
        }
        public int packageId
        {
            set { _packageId = value; }
            get { return _packageId; }
        }
        public int point
        {
            set { _point = value; }
            get { return _point; }
        }
        public string packageinfo
        {
            set { _packageinfo = value; }
            get { return _packageinfo; }
        }
        public int packagetype
        {
            set { _packagetype = value; }
            get { return _packagetype; }
        }
        public string money
        {
            set { _money = value; }
            get { return _money; }
        }
        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }

    }
}
