using System;

namespace SeldeVan.MMs.MMLib
{
	/// <summary>
	/// This class stores content related to one portion of the MM
	/// It provides details on the type of the content and access to the raw data.
	/// </summary>
	public class MMFrameContent
	{
		private Mime _Type;
		private byte[] _Data;

		/// <summary>
		/// MIME type of the content
		/// </summary>
		public Mime Type 
		{ 
			get { return _Type;} 
			set { _Type = value;} 
		}

		/// <summary>
		/// Raw data of the content
		/// </summary>
		public byte[] Data 
		{ 
			get { return _Data;} 
			set { _Data = value;} 
		}

		/// <summary>
		/// Default content constructor 
		/// </summary>
		/// <param name="type">MIME type</param>
		public MMFrameContent(Mime type)
		{
			Type = type;
			// An empty array rather than null lets Convert.ToBase64String write an empty data
			// element.
			Data = new byte[0];
		}

		/// <summary>
		/// Full content constructor
		/// </summary>
		/// <param name="type">MIME type</param>
		/// <param name="data">content data</param>
		public MMFrameContent(Mime type, byte[] data)
		{
			Type = type;
			// The array is stored as given, and null makes Convert.ToBase64String throw when
			// saving.
			Data = data;
		}
	}
}
