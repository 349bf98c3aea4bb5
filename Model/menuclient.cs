/*
 * Holds one menu entry as a serializable record of four ints and a name; menuid and parentmenuid
 * let callers link entries into a tree, but the class only stores the values and never checks that
 * a parent exists or that menulevel matches the entry's depth.
 */
using System;

namespace Model
{
    /// <summary>
    /// 菜单实体类
    /// </summary>
    [Serializable]
    public class menuclient
    {
        public menuclient()
        { }
        #region Model

        private string _menuname;
        private int _menuid;
        /// <summary>
        /// _parentmenuid starts at 0 when unset, so an entry never given a parent reads the same as
        /// one whose parent id is 0.
        /// </summary>
        private int _parentmenuid;
        private int _id;
        private int _menulevel;
        public int menulevel
        {
            set { _menulevel = value; }
            get { return _menulevel; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 每一级菜单的菜单id
        /// </summary>
        public int menuid
        {
            set { _menuid = value; }
            get { return _menuid; }
        }
        /// <summary>
        /// 父菜单id
        /// </summary>
        public int parentmenuid
        {
            set { _parentmenuid = value; }
            get { return _parentmenuid; }
        }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string menuname
        {
            set { _menuname = value; }
            get { return _menuname; }
        }
        #endregion Model
}
}
