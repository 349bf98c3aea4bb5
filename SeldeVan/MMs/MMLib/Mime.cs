/*
 * Lists media kinds grouped by prefix into image, text and audio, numbered 0 to 11 in declaration
 * order, so default(Mime) is IMAGE_Default.
 */
namespace SeldeVan.MMs.MMLib
{
    /// <summary>
    /// MM媒体类型，分为4大类：图片，文本，音频，视频，本类中的视频暂无。
    /// </summary>
    public enum Mime
    {
        IMAGE_Default = 0,
        IMAGE_Gif,
        IMAGE_Png,
        IMAGE_Jpg,
        TEXT_Html,
        TEXT_Xml,
        TEXT_Plain,
        TEXT_RichText,
        AUDIO_Default,
        AUDIO_Mp3,
        AUDIO_Midi,
        AUDIO_Wav,
    }
}
