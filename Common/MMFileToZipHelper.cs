/*
 * Turns a multimedia message's frames into a list of named byte parts plus a generated SMIL
 * layout, and packs such lists into ZIP archives or unpacks them again. It also has separate bzip2
 * helpers for raw byte arrays. GenerateContentList walks each frame and names every non-empty
 * image, text and audio part by frame position and type extension. It then appends a SMIL document
 * named "mms.smil" as the last element. ZipMMFile, also reached through ZipContentList, writes
 * that list into an in-memory archive, and UnzipContentList reads the entries back into the same
 * shape. The class holds no state: every method is static and builds its own memory streams.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.BZip2;
using SeldeVan.MMs.MMLib;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Model;

namespace Common
{
    /// <summary>
    /// @file MMFileToZipHelper.cs
    /// @brief 把SeldeVan.MMs.MMLib.MMFile转换为ZIP格式的数据
    /// @date 2009-07-31 
    /// </summary>
    public class MMFileToZipHelper
    {
        /// <summary>
        /// Maps a media type to the file extension used in part names. The default audio and image
        /// variants fall back to mp3 and jpg, and the text types other than XML all share txt.
        /// </summary>
        private static string GetMimeExt(Mime mime)
        {
            switch (mime)
            {
                case Mime.AUDIO_Mp3:
                case Mime.AUDIO_Default:
                    return "mp3";
                case Mime.AUDIO_Midi:
                    return "midi";
                case Mime.AUDIO_Wav:
                    return "wav";
                case Mime.IMAGE_Jpg:
                case Mime.IMAGE_Default:
                    return "jpg";
                case Mime.IMAGE_Gif:
                    return "gif";
                case Mime.IMAGE_Png:
                    return "png";
                case Mime.TEXT_Plain:
                case Mime.TEXT_Html:
                case Mime.TEXT_RichText:
                    return "txt";
                case Mime.TEXT_Xml:
                    return "xml";
            }
            // Any type not listed yields an empty extension, so GetContentID then produces a name
            // ending in a bare dot, for example "2.".
            return "";
        }

        /// <summary>
        /// Builds a part name from the frame index and type extension, e.g. index 3 with a PNG
        /// image gives "3.png". The audio, image and text extension groups never overlap, so the
        /// parts of one frame always get different names.
        /// </summary>
        private static string GetContentID(int index, Mime mime)
        {
            return string.Format("{0}.{1}", index, GetMimeExt(mime));
        }

        /// <summary>
        /// Gives a content-type string for each media type; any type not listed produces "*".
        /// </summary>
        private static string MimeTypeToString(Mime type)
        {
            switch (type)
            {
                case Mime.TEXT_Plain:
                case Mime.TEXT_Html:
                case Mime.TEXT_Xml:
                case Mime.TEXT_RichText:
                    return "plain/txt";
                case Mime.AUDIO_Mp3:
                    return "audio/mp3";
                case Mime.AUDIO_Midi:
                    return "audio/midi";
                case Mime.AUDIO_Default:
                    return "audio/mp3";
                case Mime.AUDIO_Wav:
                    return "audio/wav";
                case Mime.IMAGE_Jpg:
                    return "image/jpeg";
                case Mime.IMAGE_Gif:
                    return "image/gif";
                case Mime.IMAGE_Png:
                    return "image/png";
                case Mime.IMAGE_Default:
                    return "image/jpeg";
                default:
                    return "*";
            }
        }

        /// <summary>
        /// Each frame becomes one par element whose duration is Duration times 1000 with an "ms"
        /// suffix, e.g. a Duration of 5 becomes dur="5000ms". Part data arrays are assigned by
        /// reference, so list items share the frame's arrays.
        /// </summary>
        public static List<MM7Content> GenerateContentList(MMFile file)
        {
            List<MM7Content> contentList = new List<MM7Content>();
            StringBuilder builder = new StringBuilder();
            //构造SMIL
            builder.Append("<smil>");
            builder.Append("<head>");
            builder.Append("<layout>");
            // The fixed layout places an Image region above a Text region inside a 180-wide,
            // 240-high root, and every frame reuses these two region ids.
            builder.Append("<root-layout height=\"240\" width=\"180\" />");
            builder.Append("<region id=\"Image\" top=\"0\" left=\"0\" height=\"50\" width=\"100\" fit=\"meet\" />");
            builder.Append("<region id=\"Text\" top=\"50\" left=\"0\" height=\"50\" width=\"100\" fit=\"hidden\" />");
            builder.Append("</layout>");
            builder.Append("</head>");
            builder.Append("<body>");
            // frameIndex counts every frame, including frames with no parts, so names keep the
            // frame's position. A frame at position 2 with only text gives "2.txt" even if frame 1
            // was empty.
            int frameIndex = 0;
            foreach (MMFrame frame in file)
            {
                builder.Append("<par dur=\"" + (frame.Duration * 1000).ToString() + "ms\">");
                // Parts with zero-length data are left out of both the list and the SMIL par. Data
                // must not be null, because Length is read directly.
                if (frame.Image.Data.Length > 0)
                {
                    string imageID = GetContentID(frameIndex, frame.Image.Type);
                    MM7Content content = new MM7Content() { FileID = imageID, Data = frame.Image.Data };
                    contentList.Add(content);
                    builder.Append("<img src=\"" + imageID + "\" region=\"Image\" />");
                }
                if (frame.Text.Data.Length > 0)
                {
                    string textID = GetContentID(frameIndex, frame.Text.Type);
                    MM7Content content = new MM7Content() { FileID = textID, Data = frame.Text.Data };
                    contentList.Add(content);
                    builder.Append("<text src=\"" + GetContentID(frameIndex, frame.Text.Type) + "\" region=\"Text\" />");
                }
                if (frame.Audio.Data.Length > 0)
                {
                    string audioID = GetContentID(frameIndex, frame.Audio.Type);
                    MM7Content content = new MM7Content() { FileID = audioID, Data = frame.Audio.Data };
                    contentList.Add(content);
                    // Audio gets no region attribute, since only the Image and Text regions are
                    // declared in the layout.
                    builder.Append("<audio src=\"" + audioID + "\"/>");
                }
                builder.Append("</par>");
                frameIndex++;
            }
            builder.Append("</body>");
            builder.Append("</smil>");
            //加入SMIL文件
            MM7Content smilContent = new MM7Content() { FileID = "mms.smil", Data = Encoding.Default.GetBytes(builder.ToString()) };
            contentList.Add(smilContent);
            return contentList;
        }


        /// <summary>
        /// Differs from the other overload in two ways: the par duration is written as the raw
        /// Duration value with no unit, and text bytes are re-encoded into the given encoding.
        /// </summary>
        public static List<MM7Content> GenerateContentList(MMFile file,Encoding coding)
        {
            List<MM7Content> contentList = new List<MM7Content>();
            StringBuilder builder = new StringBuilder();
            //构造SMIL
            builder.Append("<smil>");
            builder.Append("<head>");
            builder.Append("<layout>");
            builder.Append("<root-layout height=\"240\" width=\"180\" />");
            builder.Append("<region id=\"Image\" top=\"0\" left=\"0\" height=\"50\" width=\"100\" fit=\"meet\" />");
            builder.Append("<region id=\"Text\" top=\"50\" left=\"0\" height=\"50\" width=\"100\" fit=\"hidden\" />");
            builder.Append("</layout>");
            builder.Append("</head>");
            builder.Append("<body>");
            int frameIndex = 0;
            foreach (MMFrame frame in file)
            {
                builder.Append("<par dur=\"" + frame.Duration.ToString() + "\">");
                if (frame.Image.Data.Length > 0)
                {
                    string imageID = GetContentID(frameIndex, frame.Image.Type);
                    MM7Content content = new MM7Content() { FileID = imageID, Data = frame.Image.Data };
                    contentList.Add(content);
                    builder.Append("<img src=\"" + imageID + "\" region=\"Image\" />");
                }
                if (frame.Text.Data.Length > 0)
                {
                    string textID = GetContentID(frameIndex, frame.Text.Type);
                    // Text data are first decoded with the system default code page and then
                    // encoded with coding. The stored bytes must therefore be in the default code
                    // page for the characters to survive the conversion.
                    MM7Content content = new MM7Content() { FileID = textID, Data = coding.GetBytes(Encoding.Default.GetString(frame.Text.Data)) };
                    contentList.Add(content);
                    builder.Append("<text src=\"" + GetContentID(frameIndex, frame.Text.Type) + "\" region=\"Text\" />");
                }
                if (frame.Audio.Data.Length > 0)
                {
                    string audioID = GetContentID(frameIndex, frame.Audio.Type);
                    MM7Content content = new MM7Content() { FileID = audioID, Data = frame.Audio.Data };
                    contentList.Add(content);
                    builder.Append("<audio src=\"" + audioID + "\"/>");
                }
                builder.Append("</par>");
                frameIndex++;
            }
            builder.Append("</body>");
            builder.Append("</smil>");
            //加入SMIL文件
            MM7Content smilContent = new MM7Content() { FileID = "mms.smil", Data = Encoding.Default.GetBytes(builder.ToString()) };
            contentList.Add(smilContent);
            return contentList;
        }

        /// <summary>
        /// 把byte[]数据用bzip2算法压缩为byte[]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ZipEncode(byte[] data)
        {
            // Compresses with bzip2, not ZIP. The using block disposes the bzip2 stream before
            // ToArray so its final block reaches strm, and ToArray still works on a closed
            // MemoryStream.
            MemoryStream strm = new MemoryStream();
            using (BZip2OutputStream stream = new BZip2OutputStream(strm))
            {
                stream.Write(data, 0, data.Length);
            }
            return strm.ToArray();
        }

        /// <summary>
        /// 把ZIP数据解压为MMContent列表
        /// </summary>
        /// <param name="data">Zip数据</param>
        /// <returns>解压后的MMFile列表</returns>
        public static List<MM7Content> UnzipContentList(byte[] data)
        {
            // Reads entries in archive order, and each file entry becomes one item whose FileID is
            // the entry name. A list made by ZipMMFile therefore comes back with the same names
            // and order.
            List<MM7Content> contentList = new List<MM7Content>();
            MemoryStream stream = new MemoryStream(data);
            using (ZipInputStream inputStream = new ZipInputStream(stream))
            {
                while (true)
                {
                    ZipEntry entry = inputStream.GetNextEntry();
                    if (entry == null) break;
                    // Directory entries carry no data and are skipped.
                    if (entry.IsDirectory) continue;
                    MemoryStream entryStream = new MemoryStream();
                    byte[] buffer = new byte[1024];
                    int readCount = 0;
                    // Read returns 0 at the end of the current entry, which ends the copy loop;
                    // the next GetNextEntry call then moves on to the following entry.
                    while ((readCount = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        entryStream.Write(buffer, 0, readCount);
                    }
                    contentList.Add(new MM7Content() { FileID = entry.Name, Data = entryStream.ToArray() });
                }
            }
            return contentList;
        }

        /// <summary>
        /// 把MMContentList数据压缩为Zip数据
        /// </summary>
        /// <param name="list">MMContentList数据</param>
        /// <returns>Zip数据，错误为null</returns>
        public static byte[] ZipContentList(List<MM7Content> list)
        {
            // Forwards directly to ZipMMFile.
            return ZipMMFile(list);
        }

        /// <summary>
        /// 把MM7Content列表压缩为zip格式的数据
        /// </summary>
        /// <param name="contentList">MM7Content列表</param>
        /// <returns>包含MMFile列表的ZIP格式的数据</returns>
        public static byte[] ZipMMFile(List<MM7Content> contentList)
        {
            byte[] zipData = null;
            MemoryStream strm = new MemoryStream();
            using (ZipOutputStream stream = new ZipOutputStream(strm))
            {
                // Uses compression level 6 on the 0–9 scale. Zip64 is turned off, so the archive
                // uses plain ZIP headers.
                stream.SetLevel(6);
                stream.UseZip64 = UseZip64.Off;
                foreach(MM7Content file in contentList)
                {
                    // Entry names come straight from FileID, so the names made by GetContentID and
                    // "mms.smil" become the archive file names.
                    ZipEntry entry = new ZipEntry(file.FileID);
                    // Each entry is stamped with the current local time.
                    entry.DateTime = DateTime.Now;
                    entry.Offset = 0;
                    stream.PutNextEntry(entry);
                    stream.Write(file.Data, 0, file.Data.Length);
                    stream.CloseEntry();
                }
                // Finish writes the archive's central directory, which must happen before the
                // bytes are taken. ToArray after Close still returns the data because MemoryStream
                // keeps its buffer.
                stream.Finish();
                stream.Close();
                zipData = strm.ToArray();
            }
            return zipData;
        }

        /// <summary>
        /// 把byte[]数据用bzip2算法解压为byte[]
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        internal static byte[] ZipDecode(byte[] data)
        {
            // Reverses ZipEncode by reading the bzip2 stream in 4096-byte chunks until Read
            // returns 0, collecting the output in memory.
            MemoryStream strm = new MemoryStream(data); ;
            using (BZip2InputStream stream = new BZip2InputStream(strm))
            {
                MemoryStream output = new MemoryStream();
                byte[] buffer = new byte[4096];
                int readCount;
                while ((readCount = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, readCount);
                }
                return output.ToArray();
            }
        }
    }
}
