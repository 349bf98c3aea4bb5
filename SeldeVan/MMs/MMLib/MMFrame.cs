namespace SeldeVan.MMs.MMLib
{
	/// <summary>
	/// This class is used to store all mulitmedia data required to represent
	/// one frame within a MM file.
	/// </summary>
	public class MMFrame
	{		
		private MMFrameContent _Image, _Audio, _Text;
		/// <summary>
		/// Duration is in milliseconds and is not range checked.
		/// </summary>
		private int _Duration;

		/// <summary>
		/// Image associated with the frame
		/// </summary>
		public MMFrameContent Image 
		{ 
			get { return _Image;} 
			set { _Image = value;} 
		}
		
		/// <summary>
		/// Audio associated with the frame
		/// </summary>
		public MMFrameContent Audio 
		{ 
			get { return _Audio;} 
			set { _Audio = value;} 
		}

		/// <summary>
		/// Text associated with the frame
		/// </summary>
		public MMFrameContent Text
		{ 
			get { return _Text;} 
			set { _Text = value;} 
		}

		/// <summary>
		/// Duration of the frame in miliseconds
		/// </summary>
		public int Duration
		{ 
			get { return _Duration;} 
			set { _Duration = value;} 
		}

		/// <summary>
		/// Default constructor which builds a new frame with empty content of defalut types
		/// </summary>
		public MMFrame()
		{
			// Every slot starts filled, so Image, Audio and Text are never null on a new frame,
			// and FromReader sets their Type and Data directly.
			Image = new MMFrameContent(Mime.IMAGE_Default);
			Audio = new MMFrameContent(Mime.AUDIO_Default);
			Text = new MMFrameContent(Mime.TEXT_Plain);
		}
	}
}
