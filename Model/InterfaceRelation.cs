/*
 * Holds one record of seven values, an info id, a group id, an interface id, a name and three
 * further integers, as a serializable data carrier whose properties read and write private fields
 * without checks.
 */
using System;

namespace Model
{
    #region InterfaceRelation

    /// <summary>
    /// InterfaceRelation:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class InterfaceRelation
    {
        public InterfaceRelation()
        { }
                
        #region Model
		


        /// <summary>
        /// No field has an initializer, so a new instance reads 0 from each of the six int
        /// properties and null from interfaceName until a setter runs.
        /// </summary>
        private int _infoid;
        private int _interfaceGroupID;
        private int _interfaceID;
        private string _interfaceName;
		private int _Errstatus;
		private int _interfacetype;
		private int _Status;
		
		public int Errstatus
		{
			set{ _Errstatus=value;}
			get{return _Errstatus;}
		}

		public int interfacetype
		{
			set{ _interfacetype=value;}
			get{return _interfacetype;}
		}
		
		public int Status
		{
			set{ _Status=value;}
			get{return _Status;}
		}
		
        public int infoid
        {
            set { _infoid = value; }
            get { return _infoid; }
        }
        public int interfaceGroupID
        {
            set { _interfaceGroupID = value; }
            get { return _interfaceGroupID; }
        }
        public int interfaceID
        {
            set { _interfaceID = value; }
            get { return _interfaceID; }
        }
        public string interfaceName
        {
            set { _interfaceName = value; }
            get { return _interfaceName; }
        }
        #endregion Model

	}

	#endregion
}
