// Stands in for Pub.Class (a third-party utility library, not on any package registry): Identify makes a
// random verification code and draws it as a PNG picture into the current response (login captcha, code.aspx).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;

namespace Pub.Class
{
    public class Identify
    {
        private static readonly Random random = new Random();
        // No 0/O, 1/l/I: easy to misread
        private const string Chars = "23456789abcdefghjkmnpqrstuvwxyz";

        /// <summary>
        /// 随机验证码
        /// </summary>
        public static string IdentifyCode(int length)
        {
            StringBuilder sb = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(Chars[random.Next(Chars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 把验证码画成PNG图片写到当前响应：lineCount 条干扰线，pointCount 个干扰点
        /// </summary>
        public static void DrawIdentifyCode(string code, int lineCount, int pointCount)
        {
            int width = code.Length * 16 + 12, height = 26;
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold))
            {
                g.Clear(Color.White);
                lock (random)
                {
                    for (int i = 0; i < lineCount; i++)
                    {
                        using (Pen pen = new Pen(Color.FromArgb(random.Next(150, 230), random.Next(150, 230), random.Next(150, 230))))
                        {
                            g.DrawLine(pen, random.Next(width), random.Next(height), random.Next(width), random.Next(height));
                        }
                    }
                    for (int i = 0; i < code.Length; i++)
                    {
                        using (Brush brush = new SolidBrush(Color.FromArgb(random.Next(0, 120), random.Next(0, 120), random.Next(0, 120))))
                        {
                            g.DrawString(code[i].ToString(), font, brush, 6 + i * 16, random.Next(0, 5));
                        }
                    }
                    for (int i = 0; i < pointCount; i++)
                    {
                        image.SetPixel(random.Next(width), random.Next(height), Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                    }
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    HttpResponse response = HttpContext.Current.Response;
                    response.ClearContent();
                    response.ContentType = "image/png";
                    response.BinaryWrite(ms.ToArray());
                }
            }
        }
    }
}
