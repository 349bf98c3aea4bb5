/*
 * Serializable record pairing an integer id with a file name and a phones string; each property
 * simply reads or writes its own private field, unchecked.
 */
using System;

namespace Model
{
    [Serializable]
	public class FileResource
	{
		public FileResource()
		{}
		#region Model
		private string _filename;
		private string _phones;
        private int _id;
		public string filename
		{
			set{ _filename=value;}
			get{return _filename;}
		}
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
		public string phones
		{
			set{ _phones=value;}
			get{return _phones;}
		}
		#endregion Model

	}
}
