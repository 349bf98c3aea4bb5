/*
 * Holds one setting row for a channel: the InterfaceID it belongs to, an int ConfigType, and a
 * key, value and remark that all start null.
 */
using System; 
 

namespace Model
{
	/// <summary>
	/// InterfaceConfig:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class InterfaceConfig
	{
		public InterfaceConfig()
		{}
		#region Model
		private int _InterfaceID;
		private int _ConfigType;
		private string _Value;
        private string _Remark;
        /// <summary>
        /// Pairs with Value as a key/value entry; nothing here prevents two rows with the same key.
        /// </summary>
        private string _key;
		public int InterfaceID
		{
			set{ _InterfaceID=value;}
			get{return _InterfaceID;}
		}
		public int ConfigType
		{
			set{ _ConfigType=value;}
			get{return _ConfigType;}
		}
		public string Value
		{
			set{ _Value=value;}
			get{return _Value;}
		}
        public string Remark
        {
            set { _Remark = value; }
            get { return _Remark; }
        }

        public string key
        {
            set { _key = value; }
            get { return _key; }
        }

		#endregion Model

	}
}
