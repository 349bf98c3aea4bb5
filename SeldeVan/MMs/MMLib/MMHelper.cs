/*
 * Maps Mime values to strings for import and export: a bare file extension, or a type/subtype
 * label. Each mapping falls back to a fixed value when no case matches.
 */
namespace SeldeVan.MMs.MMLib
{
    /// <summary>
    /// MMHelper类提供MM导入导出过程需要用到的一些常量和功能性方法
    /// </summary>
    public class MMHelper
    {
        /// <summary>
        /// 将Mime类型转换成扩展文件名
        /// </summary>
        /// <param name="mime">媒体类型</param>
        /// <returns>扩展文件名,jpg,mp3,wav不包括'.'</returns>
        public static string MimeToExt(Mime mime)
        {
            // The default image and audio values share branches with Jpg and Mp3, so IMAGE_Default
            // yields "jpg" and AUDIO_Default yields "mp3".
            switch (mime)
            {
                case Mime.IMAGE_Default:
                case Mime.IMAGE_Jpg:
                    return "jpg";
                case Mime.IMAGE_Gif:
                    return "gif";
                case Mime.IMAGE_Png:
                    return "png";
                case Mime.TEXT_Html:
                    return "html";
                case Mime.TEXT_Xml:
                    return "xml";
                case Mime.TEXT_Plain:
                    return "txt";
                case Mime.TEXT_RichText:
                    return "rtf";
                case Mime.AUDIO_Default:
                case Mime.AUDIO_Mp3:
                    return "mp3";
                case Mime.AUDIO_Midi:
                    return "midi";
                case Mime.AUDIO_Wav:
                    return "wav";
            }
            // Reached only by values outside the named members, such as (Mime)12, which get an
            // empty extension and no leading dot.
            return "";
        }

        /// <summary>
        /// 将MM媒体类型转换成字符文本
        /// </summary>
        /// <param name="type">媒体类型</param>
        /// <returns>媒体类型对应的字符串，以mime(1)或子媒体类型(2)对应的描述为原则</returns>
        public static string MimeToString(Mime type)
        {
            switch (type)
            {
                // All four text kinds fall through to one label, so Html, Xml, Plain and RichText
                // cannot be told apart by this result.
                case Mime.TEXT_Html:
                case Mime.TEXT_Xml:
                case Mime.TEXT_Plain:
                case Mime.TEXT_RichText:
                    return "plain/txt";
                case Mime.AUDIO_Default:
                    return "audio/mp3";
                case Mime.AUDIO_Midi:
                    return "audio/midi";
                case Mime.AUDIO_Mp3:
                    return "audio/mp3";
                case Mime.AUDIO_Wav:
                    return "audio/wav";
                case Mime.IMAGE_Default:
                    return "image/jpeg";
                case Mime.IMAGE_Gif:
                    return "image/gif";
                case Mime.IMAGE_Png:
                    return "image/png";
                case Mime.IMAGE_Jpg:
                    return "image/jpeg";
            }
            // A value with no case, such as a cast integer, gets "*" here, whereas MimeToExt
            // returns an empty string.
            return "*";
        }
    }
}
