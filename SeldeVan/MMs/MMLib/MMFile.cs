using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SeldeVan.MMs.MMLib
{
	/// <summary>
	/// This class stores a collection of MMFrames and allows:
	///  - reading/writing to the file system
	///	 - reading/writing gto a string buffer
	///  
	/// There can be any number of MMFrames in a file.
	/// </summary>
	public class MMFile : IEnumerable
	{
		private string _Subject;
		private string _FilePath;
		
		/// <summary>
		/// File wide truncated subject of the conversation.
		/// Once this is set for the first frame it is assumed to be the subject of the whole movie.
		/// </summary>
		public string Subject 
		{ 
			get { return _Subject;} 
			set { _Subject = value;} 
		}

		/// <summary>
		/// Current file path associated with this instance 
		/// </summary>
		public string FilePath
		{
			get{ return _FilePath;}
			set	{ _FilePath = value;} 
		}

		private List<MMFrame> _Frames = new List<MMFrame>();

		/// <summary>
		/// Default file constructor
		/// </summary>
		public MMFile()
		{
		}

		public int FrameCount
		{
			get { return this._Frames.Count;}
		}

		public MMFrame GetFrame(int frameIndex)
		{
			return this._Frames[frameIndex];
		}

		/// <summary>
		/// Write the content of a MMFile object to a path on the file system.
		/// File should have a ".mm" extension.
		/// </summary>
		/// <param name="filePath">Full path to the destination of a file</param>
		/// <param name="file">File to store</param>
		public static void Save(string filePath, MMFile file)
		{
			InternalSave(filePath, file);
		}

		/// <summary>
		/// Read the content of a previously stored MM file at a location on the file system
		/// File should have a ".mm" extension.
		/// </summary>
		/// <param name="filePath">Full path to a previously stored file</param>
		/// <returns>Previously stored MMFile object</returns>
		public static MMFile Open(string filePath)
		{
			MMFile f = InternalRead(filePath);
			// Only Open sets FilePath; Save leaves it unchanged.
			f.FilePath = filePath;
			return f;
		}

		/// <summary>
		/// Output a string representation of a MMFile object.
		/// This is represented in a custom MM XML format.
		/// </summary>
		/// <returns>String containing all serialized data of the MMFile content</returns>
		public override string ToString()
		{
			// The disposed writer closes this stream, so it is read back inside the using block.
			MemoryStream ms = new MemoryStream();
			using (XmlTextWriter xw = new XmlTextWriter(ms, Encoding.Default))
			{
				ToWriter(this, xw);
				xw.Flush();

				using (StreamReader sr = new StreamReader(ms, Encoding.Default))
				{
					// The flush leaves the position at the end; without rewinding, ReadToEnd
					// returns nothing.
					ms.Seek(0, SeekOrigin.Begin);
					return sr.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Re-initialzie a MMFile object from a string value previously saved from the ToString() method.
		/// </summary>
		/// <param name="content">Previously outputed string value of a MMFile object.</param>
		public void FromString(string content)
		{
			// The bytes use the same Encoding.Default as ToString, so characters outside that code
			// page do not round-trip.
			using (XmlTextReader xr = new XmlTextReader(new MemoryStream(Encoding.Default.GetBytes(content))))
			{
				// Read frames are appended to those already held, and Subject is overwritten; call
				// Clear first to replace the content.
				FromReader(this, xr);
			}
		}

		#region Internal implementation of File system serializer

		private static void InternalSave(string filePath, MMFile file)
		{
			using (XmlTextWriter xw = new XmlTextWriter(filePath, Encoding.Default))
			{
				ToWriter(file, xw);
			}
		}

		private static void ToWriter(MMFile file, XmlTextWriter xw)
		{
			// FromReader relies on this indented layout and on the text, audio, image order below.
			xw.Formatting = Formatting.Indented;
			xw.WriteStartDocument();
			xw.WriteStartElement("mm");
			xw.WriteElementString("subject", file.Subject);

			foreach (MMFrame fr in file) 
			{
				xw.WriteStartElement("frame");
				xw.WriteElementString("duration", fr.Duration.ToString());

				xw.WriteStartElement("text");
				// Mime is stored as its integer value, so renumbering the enum changes the meaning
				// of existing files.
				xw.WriteElementString("type", ((int)fr.Text.Type).ToString());
				xw.WriteElementString("data", Convert.ToBase64String(fr.Text.Data));
				xw.WriteEndElement();

				xw.WriteStartElement("audio");
				xw.WriteElementString("type", ((int)fr.Audio.Type).ToString());
				xw.WriteElementString("data", Convert.ToBase64String(fr.Audio.Data));
				xw.WriteEndElement();

				xw.WriteStartElement("image");
				xw.WriteElementString("type", ((int)fr.Image.Type).ToString());
				xw.WriteElementString("data", Convert.ToBase64String(fr.Image.Data));
				xw.WriteEndElement();

				xw.WriteEndElement();
			}

			xw.WriteEndElement();
			xw.WriteEndDocument();
		}

		private static MMFile InternalRead(string filePath)
		{
			MMFile f = new MMFile();

			using (XmlTextReader xr = new XmlTextReader(filePath))
			{
				FromReader(f, xr);
			}

			return f;
		}

		private static void FromReader(MMFile file, XmlTextReader xr)
		{
			// A null resolver stops external references in the document from being fetched.
			xr.XmlResolver = null;
			xr.ReadStartElement("mm");
			file.Subject = xr.ReadElementString("subject");

			// Each Read() steps over the single whitespace node that indented output leaves
			// between elements. It reaches the next frame or the closing mm, which ends the loop,
			// so empty frame lists are fine.
			while(xr.Read() && xr.Name == "frame")
			{
				xr.ReadStartElement("frame");

				MMFrame f = new MMFrame();
				
				if (xr.Read())
					f.Duration = xr.ReadElementContentAsInt("duration", xr.NamespaceURI);

				// The Read() consumes a node even when the name does not match, so a missing
				// element shifts the rest of the frame.
				if (xr.Read() && xr.Name == "text")
				{
					xr.ReadStartElement("text");
					f.Text.Type = (Mime)Convert.ToInt32(xr.ReadElementString("type"));
					f.Text.Data = Convert.FromBase64String(xr.ReadElementString("data"));
					xr.ReadEndElement();
				}
				if (xr.Read() && xr.Name == "audio")
				{
					xr.ReadStartElement("audio");
					f.Audio.Type = (Mime)Convert.ToInt32(xr.ReadElementString("type"));
					f.Audio.Data = Convert.FromBase64String(xr.ReadElementString("data"));
					xr.ReadEndElement();
				}
				if (xr.Read() && xr.Name == "image")
				{
					xr.ReadStartElement("image");
					f.Image.Type = (Mime)Convert.ToInt32(xr.ReadElementString("type"));
					f.Image.Data = Convert.FromBase64String(xr.ReadElementString("data"));
					xr.ReadEndElement();
				}

				xr.ReadEndElement();

				file.AddFrame(f);
			}

			xr.ReadEndElement();
		}

		#endregion
		
		#region IEnum and Col

		public void AddFrame(MMFrame frame)
		{
			_Frames.Add(frame);
		}

		public void InsertFrame(int index, MMFrame frame)
		{
			_Frames.Insert(index, frame);
		}

		public MMFrame RemoveFrame(int index)
		{
			// Remove drops the first equal item, so a frame added twice loses its earlier
			// occurrence.
			MMFrame mmf = _Frames[index];
			_Frames.Remove(mmf);
			return mmf;
		}

		public void Clear()
		{
			_Frames.Clear();
		}

		/// <summary>
		/// This enumerates the live list, so adding or removing frames during a foreach throws.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _Frames.GetEnumerator();
		}
		
		#endregion
	}
}
