/*
 * Reads two title strings from an XML configuration file and provides static helpers for message
 * sending. The helpers count message parts per recipient, filter and de-duplicate comma-separated
 * number lists, and sort numbers into groups by prefix patterns. They also shuffle arrays and
 * lists, read and write whole text files, choose an extension code by keyword, and build date
 * strings. cleanMobiles relies on IsMobile, and the two partial-shuffle methods pass their middle
 * slice to getArrRoundAll. The P2P temp helpers go through writeFileContents and readFileContents.
 * The public static pattern strings are the only shared state, and many methods catch exceptions,
 * log them through LogsHelper and return a default instead of rethrowing.
 */
using System;

using System.Collections.Generic;

using System.Text;

using Model;

using System.Xml;



using System.IO;

using System.Web;

using System.Text.RegularExpressions;



using System.Collections.Concurrent;

using System.Security.Policy;
namespace Common
{
    /// <summary>
    /// Holds only static members and no instance state. The pattern fields are public and not
    /// readonly, so assigning one at run time changes what IsMobile or getMobileSystemType return
    /// for every caller in the process.
    /// </summary>
    public class CommonsHelper
    {
        /// <summary>
        /// 获取网站title信息
        /// </summary>
        /// <returns></returns>
        public static configs GetConfigTitles()
        {
            // Both streams are declared before the try so the finally block can close whichever
            // one was opened, even when the read or the XML parse throws.
            FileStream fs = null;
            StreamReader sr = null;
            // This object is returned on every path. A missing file, an empty file or malformed
            // XML all yield it with sitetitle and clienttitle not set by this method.
            configs confignew = new configs();
            try
            {
                // The relative part is joined by plain concatenation, so PubConstant.Path must
                // already end with a directory separator.
                string fileUrl = PubConstant.Path + "clientsite\\clientsite\\configs.xml";
                string xmlstr = string.Empty;
                if (System.IO.File.Exists(fileUrl))
                {
                    // FileShare.ReadWrite lets this read open the file while other handles have it
                    // open for reading or writing.
                    fs = new FileStream(fileUrl, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs);
                    xmlstr = sr.ReadToEnd();
                    // Closing here on success and again in finally is harmless, because closing an
                    // already closed reader or stream does nothing.
                    sr.Close();
                    fs.Close();
                }
                //解析XML获取标题
                if (!string.IsNullOrEmpty(xmlstr))
                {
                    XmlDocument xmlConfigDoc = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities.
                    xmlConfigDoc.XmlResolver = null;
                    xmlConfigDoc.LoadXml(xmlstr);
                    // Selecting the text() child gives a node whose Value is the element text. A
                    // missing element gives a null node, which FormatNodeValue turns into an empty
                    // string.
                    confignew.sitetitle = FormatNodeValue(xmlConfigDoc.SelectSingleNode("/configs/sysconfig/sitetitle/text()"));
                    confignew.clienttitle = FormatNodeValue(xmlConfigDoc.SelectSingleNode("/configs/sysconfig/clienttitle/text()"));
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, as message, source, full text and then the exception
                // itself, and are not rethrown.
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            finally
            {
                // Each close has its own try, so a failure closing the reader still lets the file
                // stream be closed.
                try
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }

                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # 关闭文件流异常 # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
            return confignew;
        }
        /// <summary>
        /// 计算手机条数
        /// </summary>
        /// <param name="contentLength"></param>
        /// <param name="firstLength"></param>
        /// <param name="phonelength"></param>
        /// <returns></returns>
        public static int mobilecount(int contentLength, int firstLength, int phonelength)
        {
            // A first-part length of 3 or less is replaced by 70, which keeps partLength
            // (firstLength - 3) above zero for the division below.
            if (firstLength <= 3)
            {
                firstLength = 70;
            }
            // Zero or negative lengths count as one character, so empty content is still counted
            // as one part per number.
            if (contentLength <= 0)
            {
                contentLength = 1;
            }
            int count = phonelength;
            // Once content exceeds firstLength, every part is sized three characters shorter than
            // firstLength.
            int partLength = firstLength - 3;
            // Content that fits within firstLength takes one part per number: with firstLength 70,
            // a 70-character text sent to 10 numbers returns 10.
            if (contentLength <= firstLength)
            {
                count = phonelength;
            }
            else
            {
                // With contentLength 150, firstLength 70 and phonelength 10, partLength is 67 and
                // ceil(150 / 67) = 3, so the result is 30. A 71-character text already needs
                // ceil(71 / 67) = 2 parts per number.
                count = Convert.ToInt32(Math.Ceiling((double)contentLength / partLength)) * phonelength;
            }
            return count;
        }
        /// <summary>
        /// 清理号码
        /// </summary>
        /// <param name="mobiles"></param>
        /// <returns></returns>
        public static string cleanMobiles(string mobiles)
        {
            // Each kept number is appended with a leading comma, and the first character is cut
            // off at the end, so no check for a needed separator is required.
            StringBuilder stbPhones = new StringBuilder();
            stbPhones.Append("");
            try
            {
                // Empty pieces and pieces with surrounding spaces fail IsMobile and are dropped. A
                // null input throws here and goes to the catch.
                string[] arrTemp = mobiles.Split(",".ToCharArray());
                // The set keeps the first occurrence of each number in input order and skips later
                // repeats. For example, "13800000000,x,13800000000,13900000000" returns
                // "13800000000,13900000000".
                HashSet<string> existPhone = new HashSet<string>();
                foreach (string mobile in arrTemp)
                {
                    if (IsMobile(mobile) && !existPhone.Contains(mobile))
                    {
                        stbPhones.Append(",").Append(mobile);
                        existPhone.Add(mobile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
                // On any failure the original input is returned unfiltered. For null input, Append
                // adds nothing, so the result is an empty string once the leading comma is
                // removed.
                stbPhones = new StringBuilder();
                stbPhones.Append(",").Append(mobiles);
            }
            mobiles = stbPhones.ToString();
            if (!string.IsNullOrEmpty(mobiles))
            {
                // When no number survived, the builder is empty and an empty string is returned
                // without calling Substring.
                mobiles = mobiles.Substring(1);
            }
            return mobiles;
        }
        /// <summary>
        /// 2017-11-25  打乱顺序
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string[] arrRoundAlls(string[] arr)
        {
            try
            {
                // Draws without replacement: each pass picks a random index among the first
                // remaining slots of arr, copies that item to the next result slot, and refills
                // the slot from the end of the unpicked range. For [A,B,C], pick 1 gives B and arr
                // becomes [A,C,C]; pick 0 gives A and arr becomes [C,C,C]; pick 0 gives C, so the
                // result is [B,A,C].
                string[] result = new String[arr.Length];
                int len = arr.Length;
                int pickedCount = 0;
                int pickIndex = 0;
                int resultIndex = 0;
                // The seed is the millisecond part of the clock, 0 to 999, so calls that see the
                // same millisecond value produce the same permutation for input of equal length.
                Random r = new Random(System.DateTime.Now.Millisecond);
                // The do-while runs at least once, so an empty array throws on arr[0], which is
                // caught, and the empty input is returned. A null array throws on Length, and null
                // is returned.
                do
                {
                    int remaining = len - pickedCount;
                    pickIndex = r.Next(remaining);
                    result[resultIndex++] = arr[pickIndex];
                    pickedCount++;
                    // Moves the last still-unpicked item into the slot just taken, so the front
                    // remaining - 1 entries stay unpicked. This overwrites the caller's array; only the
                    // returned array holds every item.
                    arr[pickIndex] = arr[remaining - 1];
                } while (pickedCount < len);
                return result;
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper  # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper  # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper  # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Reached only after an exception, and returns the caller's own array object rather
            // than a copy.
            return arr;
        }
        /// <summary>
        /// 2017-11-25  打乱顺序
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string[] getArrRoundAll(string[] arr)
        {
            // Uses the same draw without replacement as arrRoundAlls, including overwriting the
            // caller's array and seeding from the millisecond.
            try
            {
                string[] result = new String[arr.Length];
                int len = arr.Length;
                int pickedCount = 0;
                int pickIndex = 0;
                int resultIndex = 0;
                Random r = new Random(System.DateTime.Now.Millisecond);
                do
                {
                    int remaining = len - pickedCount;
                    pickIndex = r.Next(remaining);
                    result[resultIndex++] = arr[pickIndex];
                    pickedCount++;
                    // getArrRandomsRate and getArrRandomsRateCounts pass a freshly built middle
                    // array here, so this overwrite never reaches their callers' arrays.
                    arr[pickIndex] = arr[remaining - 1];
                } while (pickedCount < len);
                return result;
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper  # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper  # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper  # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return arr;
        }
        /// <summary>
        /// 获取新打乱模式顺序
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string[] getArrRandomsRate(string[] arr, int randomtype)
        {
            int length = arr.Length;
            // Arrays shorter than 5 come back as the same instance, not as a copy.
            if (length < 5)
            {
                return arr;
            }
            // One fifth of the length, rounded down, is kept at each end. For length 12, edgeCount
            // is 2, tailStart is 10 and middleCount is 8.
            int edgeCount = length / 5;
            int tailStart = length - edgeCount;
            int middleCount = tailStart - edgeCount;
            string[] newAll = new String[length];
            string[] middle = new String[middleCount];
            int position = 0;
            // Copies arr[edgeCount .. tailStart - 1] into its own array, so shuffling it leaves
            // arr untouched.
            for (int i = edgeCount; i < tailStart; i++)
            {
                middle[position] = arr[i];
                position++;
            }
            //顺序
            position = 0;
            for (int i = 0; i < edgeCount; i++)
            {
                newAll[position] = arr[i];
                position++;
            }
            // The tail goes straight after the head, so the result is head, then tail, then the
            // shuffled middle. For length 12 that is arr[0], arr[1], arr[10], arr[11], followed by
            // arr[2..9] in random order.
            for (int i = tailStart; i < length; i++)
            {
                newAll[position] = arr[i];
                position++;
            }
            string[] shuffledMiddle = getArrRoundAll(middle);
            for (int i = 0; i < middleCount; i++)
            {
                newAll[position] = shuffledMiddle[i];
                position++;
            }
            return newAll;
        }

        /// <summary>
        /// 获取新打乱模式顺序 按指定数量进行打乱
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string[] getArrRandomsRateCounts(string[] arr, int randomnums)
        {
            int length = arr.Length;
            // The first and last randomnums items keep their original order. The array must be
            // longer than twice randomnums, or it is returned unchanged as the same instance.
            int edgeTotal = randomnums * 2;
            if (length <= edgeTotal)
            {
                return arr;
            }

            // For length 10 and randomnums 3, tailStart is 7 and middleCount is 4, giving
            // arr[0..2], then arr[7..9], then a shuffle of arr[3..6]. A randomnums of 0 shuffles
            // the whole array. A negative value makes the copy loop index below zero, and that
            // IndexOutOfRangeException is not caught in this method.
            int tailStart = length - randomnums;
            int middleCount = tailStart - randomnums;
            string[] newAll = new String[length];
            string[] middle = new String[middleCount];
            int position = 0;
            for (int i = randomnums; i < tailStart; i++)
            {
                middle[position] = arr[i];
                position++;
            }
            //顺序
            position = 0;
            for (int i = 0; i < randomnums; i++)
            {
                newAll[position] = arr[i];
                position++;
            }
            // As in getArrRandomsRate, the tail is placed right after the head, ahead of the
            // shuffled middle.
            for (int i = tailStart; i < length; i++)
            {
                newAll[position] = arr[i];
                position++;
            }
            string[] shuffledMiddle = getArrRoundAll(middle);
            for (int i = 0; i < middleCount; i++)
            {
                newAll[position] = shuffledMiddle[i];
                position++;
            }
            return newAll;
        }
        /// <summary>
        /// 2017-11-25  打乱顺序
        /// </summary>
        /// <param name="listtemp"></param>
        public static void Reshuffle<T>(List<T> listtemp)
        {
            try
            {
                // Uses the default Random constructor rather than the millisecond seed used by the
                // array shuffles.
                Random ran = new Random();
                int index;
                T temp;
                int len = listtemp.Count;
                for (int i = 0; i < len; i++)        //循环 len 次，确保每个数都能移动到
                {
                    // Shuffles from the back: pass i picks an index in 0 .. Count-1-i and swaps it
                    // into slot Count-1-i, which then stays fixed. For three items, pass 0 fills
                    // slot 2 from any of 3, pass 1 fills slot 1 from 2, and the last pass swaps
                    // slot 0 with itself. The list is changed in place; an empty list is left as
                    // is and a null list is only logged.
                    index = ran.Next(0, listtemp.Count - i);
                    temp = listtemp[index];
                    listtemp[index] = listtemp[listtemp.Count - 1 - i];
                    listtemp[listtemp.Count - 1 - i] = temp;

                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper  # Reshuffle # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper  # Reshuffle # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper  # Reshuffle # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
        }
        /// <summary>
        /// Returns an empty string instead of null for a missing node, and otherwise the node's
        /// Value. For an element node Value is null, so callers select text() nodes to get the
        /// element's text.
        /// </summary>
        public static string FormatNodeValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return string.Empty;
            }
            return xmlNode.Value;
        }
        /// <summary>
        /// getMobileSystemType tests these patterns in groups, and only mobiledxlt1 is also used by
        /// IsMobile.
        /// </summary>
        public static string mobileyd3 = "^13[4|5|6|7|8|9]\\d{8}$";
        public static string mobileyd5 = "^15[0|1|2|4|7|8|9]\\d{8}$";
        public static string mobileyd8 = "^18[2|3|4|7|8]\\d{8}$";
        public static string mobileyd9 = "^14[0|7]\\d{8}$";
        public static string mobileyd7 = "^170(3|5|6)\\d{7}$";
        public static string mobileyds = "^1(78|48|49)\\d{8}$";

        public static string mobilelt1 = "^1[7960|7961|7908]\\d{6}$";
        public static string mobilelt3 = "^13[0|1|2]\\d{8}$";
        public static string mobilelt5 = "^1[791]\\d{7}$";
        public static string mobilelt4 = "^1(44|45|46|43|55|56|76|71|75|85|86)\\d{8}$";
        public static string mobilelt7 = "^17(04|07|08|09)\\d{7}$";
        public static string mobiledxm1 = "^1(33|49|73|53|77)\\d{8}$";
        public static string mobiledxm2 = "^1(7900|7901|7908|7909|7968|7969)\\d{6}$";
        public static string mobiledxm3 = "^18[0|1|9]\\d{8}$";
        public static string mobiledxm4 = "^1(797)\\d{7}$";
        public static string mobiledxm7 = "^170(0|1|2)\\d{7}$";
        /// <summary>
        /// Matches a 0, then either two digits starting 1-9 or three digits starting 3-9, then
        /// eight digits. Examples are "01012345678" (11 characters) and "075512345678" (12
        /// characters).
        /// </summary>
        public static string mobiledxlt1 = "^0(([1-9]\\d)|([3-9]\\d{2}))\\d{8}$";

        public static string mobile = "^1[3|4|5|6|7|8]\\d{9}$";
        /// <summary>
        /// 判断是否手机
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static bool IsMobile(string mobile)
        {
            // Null and empty input return false before Regex.IsMatch is reached, since that call
            // would throw on null.
            if (string.IsNullOrEmpty(mobile))
            {
                return false;
            }
            // Both patterns are anchored with ^ and $, so the whole string must be one number:
            // either 11 characters starting with 1, or the zero-prefixed shape of mobiledxlt1. A
            // value with a leading space fails.
            return Regex.IsMatch(mobile, "^1[3|4|5|8|7]\\d{9}$")
                || Regex.IsMatch(mobile, mobiledxlt1);
        }
        /// <summary>
        /// 文件IO读取第二个参数允许公开打开文件。如果文件已由其他线程或进程打开，则要访问该文件使用线程或进程必须使用读/写访问权限。
        /// </summary>
        /// <param name="fileurl"></param>
        /// <returns></returns>
        public static string readFileContents(string fileurl)
        {
            // Declared outside the try so the finally block can close them after a failed read.
            FileStream fs = null;
            StreamReader sr = null;
            string contents = "";
            try
            {

                // A missing path is logged and gives an empty string, the same result as an empty
                // file, so callers cannot tell the two apart.
                if (System.IO.File.Exists(fileurl))
                {
                    // The file is opened with read-write access, so the process needs write
                    // permission on it even though it only reads. Without that permission the open
                    // throws, the error is logged, and an empty string is returned.
                    fs = new FileStream(fileurl, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                    // StreamReader honours a byte-order mark and otherwise decodes as UTF-8, which
                    // matches the default encoding used by writeFileContents.
                    sr = new StreamReader(fs);
                    contents = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();
                }
                else
                {
                    LogsHelper.Error("CommonsHelper 指定文件不存在 # {0} ", fileurl);
                }


            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            finally
            {
                try
                {
                    if (sr != null)
                    {
                        sr.Close();
                        sr = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
            return contents;
        }
        /// <summary>
        /// 写内容到文件中
        /// </summary>
        /// <param name="fileurl"></param>
        /// <param name="contents"></param>
        public static void writeFileContents(string fileurl, string contents)
        {
            // Defaults to UTF-8, so the file starts with a byte-order mark, as the three-argument
            // overload notes.
            writeFileContents(fileurl, contents, Encoding.UTF8);
        }
        /// <summary>
        /// 写内容到文件中
        /// 会自动创建文件夹中的指定名字的文件
        /// </summary>
        /// <param name="fileurl">文件名完整路径名</param>
        /// <param name="contents"></param>
        public static void writeFileContents(string fileurl, string contents, Encoding encodes)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            // FileMode.Create makes the file but not its folder, so a missing directory throws, is
            // logged, and nothing is written. Any write failure is only logged, so callers get no
            // signal that the content was not saved.
            try
            {
                // Create truncates an existing file or makes a new one, so no old bytes remain.
                // Encoding.UTF8 also writes a byte-order mark
                // at the start of the stream.
                fs = new FileStream(fileurl, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                // A null encodes makes the StreamWriter constructor throw, and that is logged like
                // any other failure.
                sw = new StreamWriter(fs, encodes);
                sw.Write(contents);
                // Closing the writer flushes its buffered text into the file stream and also
                // closes that stream, so the following fs.Close has nothing left to do.
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            finally
            {
                try
                {
                    if (sw != null)
                    {
                        sw.Close();
                        sw = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }

                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
        }
        /// <summary>
        /// 清理文件中的内容
        /// </summary>
        /// <param name="fileurl"></param>
        public static void clearFileContents(string fileurl)
        {
            // Goes through writeFileContents, so the emptied file still holds the UTF-8 byte-order
            // mark rather than zero bytes.
            writeFileContents(fileurl, "", Encoding.UTF8);
        }
        /// <summary>
        /// 清理文件中的内容
        /// </summary>
        /// <param name="fileurl"></param>
        /// <param name="contents"></param>
        /// <param name="encodes"></param>
        public static void clearFileContents(string fileurl, string contents, Encoding encodes)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // Create mode already truncates an existing file. With no FileShare argument,
                // other handles may only read, so the open fails while another handle has the file
                // open for writing.
                fs = new FileStream(fileurl, FileMode.Create, FileAccess.ReadWrite);
                fs.Seek(0, SeekOrigin.Begin);
                // SetLength(0) leaves zero bytes. No writer is created, so unlike the one-argument
                // clearFileContents, no byte-order mark is written.
                fs.SetLength(0);//清空txt里面的所有内容  
                if (sw != null)
                {
                    sw.Close();
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            finally
            {
                try
                {
                    if (sw != null)
                    {
                        sw.Close();
                        sw = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }

                try
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static string ReadStreamToEnds(Stream stream)
        {
            StreamReader sr = null;
            string contents = "";
            try
            {
                // The reader takes over the stream: closing it also closes the caller's stream,
                // which cannot be used after this call. Reading starts at the stream's current
                // position. A null stream throws in the constructor, and an empty string is
                // returned.
                sr = new StreamReader(stream);
                contents = sr.ReadToEnd();

                sr.Close();

            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            finally
            {
                try
                {
                    if (sr != null)
                    {
                        sr.Close();
                        sr = null;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                    LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                    LogsHelper.Error(ex);
                }
            }
            return contents;
        }
        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static int GetRandomNums(int maxValue)
        {
            // The upper bound is exclusive, so GetRandomNums(10) returns a value from 0 to 9.
            return GetRandomNums(0, maxValue);
        }
        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <returns></returns>
        public static int GetRandomNums(int minValue, int maxValue)
        {
            //随机数
            long tick = DateTime.Now.Ticks;
            // The seed ORs the low and high 32 bits of the tick count, and a new Random is built
            // on every call. Next throws ArgumentOutOfRangeException when minValue exceeds
            // maxValue, which is not caught here; equal bounds return minValue.
            Random ran = new Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
            return ran.Next(minValue, maxValue);
        }
        /// <summary>
        /// 获取字符串通过分隔符分切转为集合
        /// </summary>
        /// <param name="mobiles"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        public static List<string> GetListFromString(string mobiles, string split)
        {
            List<string> list = new List<string>();
            // Each character of split is a separate separator, so ",;" splits on either one. Empty
            // pieces are kept, so "a,,b" gives "a", "" and "b". An empty split string makes
            // String.Split break on white space, and a null mobiles or split throws to the caller.
            string[] arr = mobiles.Split(split.ToCharArray());
            for (int i = 0, len = arr.Length; i < len; i++)
            {
                list.Add(arr[i]);
            }
            return list;
        }
        /// <summary>
        /// 获取扩展码  当前扩展码
        /// </summary>
        /// <param name="ExtNo">当前扩展码  每个通道存储特殊的识别码</param>
        /// <param name="content">发送短信内容</param>
        /// <param name="usinterface">里面有特殊的扩展码设置信息，可为null</param>
        /// <returns></returns>
        public static string GetExtNo(Interface usinterface, string content, string ExtNo)
        {
            // The incoming ExtNo is returned unchanged when usinterface is null, when its
            // setfocussignnolocs is not 2, when no rule matches, or when an exception occurs.
            string newExtNo = ExtNo;
            try
            {
                #region 扩展码
                int keywordyn = 0;
                if (usinterface != null && usinterface.setfocussignnolocs == 2)//根据关键字来设置
                {
                    keywordyn = 1;
                }
                if (keywordyn == 1 && !string.IsNullOrEmpty(usinterface.setfocussignnos))
                {
                    // Splitting on the CR and LF characters with empty entries removed accepts
                    // both CRLF and LF line endings, with one rule per line.
                    string[] arrSetSignnos = usinterface.setfocussignnos.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (string tempSignno in arrSetSignnos)
                    {
                        // A rule must split into exactly two non-empty parts, keyword then code,
                        // and other lines are skipped. The keyword is matched untrimmed, while the
                        // code is trimmed.
                        string[] arrKey = tempSignno.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        if (arrKey != null && arrKey.Length == 2)
                        {
                            // The first rule whose keyword occurs in content wins: with rules
                            // "sale,01" and "vip,02" and content "vip sale", the result is "01".
                            // Contains is ordinal and case-sensitive. A null content throws, the
                            // error is logged, and ExtNo is returned.
                            if (content.Contains(arrKey[0]))
                            {
                                newExtNo = arrKey[1].Trim();
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return newExtNo;
        }
        /// <summary>
        /// 关键字判断发送系统 默认是电信
        /// </summary>
        /// <param name="mobiles"></param>
        /// <returns></returns>
        public static int getMobileSystemType(string mobiles)
        {
            // Falls back to CHINAWHOLES when no pattern matches.
            int mobileType = CommonsParamatersHelper.SITE_INTERFACE_MOBILE_CHINAWHOLES;//默认类型
            // The groups are tried in order and the first match decides, so a value that matches
            // patterns in two groups takes the earlier group's type. "13000000000" matches
            // mobilelt3 and gives SITE_INTERFACE_MOBILE_CHINAMOBILE. "13800000000" fails every lt
            // pattern, matches mobileyd3, and gives SITE_INTERFACE_MOBILE_CHINAUNICOM. A null
            // argument makes Regex.IsMatch throw, and that is not caught here.
            if (Regex.IsMatch(mobiles, mobilelt3) || Regex.IsMatch(mobiles, mobilelt5) || Regex.IsMatch(mobiles, mobilelt1) || Regex.IsMatch(mobiles, mobilelt4) || Regex.IsMatch(mobiles, mobilelt7))//移动
            {
                mobileType = CommonsParamatersHelper.SITE_INTERFACE_MOBILE_CHINAMOBILE;
            }
            else if (Regex.IsMatch(mobiles, mobileyd3) || Regex.IsMatch(mobiles, mobileyd5) || Regex.IsMatch(mobiles, mobileyd8) || Regex.IsMatch(mobiles, mobileyd9) || Regex.IsMatch(mobiles, mobileyd7) || Regex.IsMatch(mobiles, mobileyds))//联通
            {
                mobileType = CommonsParamatersHelper.SITE_INTERFACE_MOBILE_CHINAUNICOM;
            }
            else if (Regex.IsMatch(mobiles, mobiledxm1) || Regex.IsMatch(mobiles, mobiledxm2) || Regex.IsMatch(mobiles, mobiledxm3) || Regex.IsMatch(mobiles, mobiledxm4) || Regex.IsMatch(mobiles, mobiledxm7) || Regex.IsMatch(mobiles, mobiledxlt1))
            {
                // The zero-prefixed mobiledxlt1 shape is handled in this last group.
                mobileType = CommonsParamatersHelper.SITE_INTERFACE_MOBILE_CHINATELCOM;
            }
            return mobileType;
        }
        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <param name="timeformat"></param>
        /// <returns></returns>
        public static string GetDateFormatStr(int yearAdd, int monthAdd, int dayAdd, int hourAdd, int minutesAdd, int secondsAdd, string timeformat)
        {
            // An invalid format, or an offset that moves past the DateTime range, is logged and an
            // empty string is returned.
            string result = "";
            try
            {
                DateTime dt = System.DateTime.Now;
                // Offsets are applied from the largest unit down, and the order matters because
                // AddMonths clamps to the month's last day. Starting on the 31st, monthAdd 1 into
                // a 30-day month gives the 30th, and a following dayAdd 1 gives the 1st of the
                // month after.
                if (yearAdd != 0)
                {
                    dt = dt.AddYears(yearAdd);
                }
                if (monthAdd != 0)
                {
                    dt = dt.AddMonths(monthAdd);
                }
                if (dayAdd != 0)
                {
                    dt = dt.AddDays(dayAdd);
                }
                if (hourAdd != 0)
                {
                    dt = dt.AddHours(hourAdd);
                }
                if (minutesAdd != 0)
                {
                    dt = dt.AddMinutes(minutesAdd);
                }
                if (secondsAdd != 0)
                {
                    dt = dt.AddSeconds(secondsAdd);
                }
                result = dt.ToString(timeformat);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # GetDateFormatStr # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # GetDateFormatStr # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # GetDateFormatStr # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return result;
        }
        public static string GetDateFormatStr(string format)
        {
            // A null or empty format falls back to "yyyy-MM-dd HH:mm:ss", while an invalid format
            // throws to the caller.
            if (string.IsNullOrEmpty(format))
            {
                format = "yyyy-MM-dd HH:mm:ss";
            }
            return System.DateTime.Now.ToString(format);
        }
        /// <summary>
        /// 获取｜本周日期
        /// </summary>
        /// <returns></returns>
        public static int GetTodayWeekIndex()
        {
            DateTime dt = System.DateTime.Now;
            // DayOfYear runs from 1 to 366, so integer division gives 0 for days 1 to 6, 1 for
            // days 7 to 13, and at most 52.
            int weekindex = dt.DayOfYear / 7;
            if (weekindex < 0)
            {
                weekindex = 1;
            }
            return weekindex;
        }
        /// <summary>
        /// 获取本周上周周次范
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, int> GetWeekIndex()
        {
            Dictionary<int, int> weekIndex = new Dictionary<int, int>();
            try
            {
                DateTime dt = System.DateTime.Now;
                // Key 0 holds this week's index and key 1 holds the previous one, both counted as
                // DayOfYear / 7.
                int index = dt.DayOfYear / 7;
                if (index < 0)
                {
                    index = 0;
                }
                weekIndex[0] = index;
                int lastWeekIndex = index - 1;
                // Days 1 to 6 give index 0, so the previous index comes from the last day of the
                // prior year: 365 or 366 divided by 7 gives 52. Otherwise the previous index is
                // simply index - 1, so day 20 gives 2 and 1.
                if (index == 0)
                {
                    // The date is built as a "yyyy-12-31" string and read back with DateTime.Parse
                    // under the current culture. If the parse fails, the error is logged and the
                    // dictionary keeps only key 0.
                    string lastYearEnd = (int.Parse(dt.ToString("yyyy")) - 1) + "-12-31";//找到上年开始的日期
                    dt = DateTime.Parse(lastYearEnd);
                    lastWeekIndex = (dt.DayOfYear) / 7;
                }
                weekIndex[1] = lastWeekIndex;
            }
            catch (Exception ex)
            {
                LogsHelper.Error("CommonsHelper # GetWeekIndex # {0} ", ex.Message);
                LogsHelper.Error("CommonsHelper # GetWeekIndex # {0} ", ex.Source);
                LogsHelper.Error("CommonsHelper # GetWeekIndex # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return weekIndex;
        }
        /// <summary>
        /// 获取年月日期添加  月
        /// </summary>
        /// <param name="yearadd"></param>
        /// <param name="monthadd"></param>
        /// <param name="daysadd"></param>
        public static Dictionary<string, string> GetDateTimeDeals(int yearadd, int monthadd, int daysadd)
        {
            // Returns the first and last day of the month reached after the offsets, under the
            // keys "starttime" and "endtime", as "yyyy-MM-dd" strings with no time part.
            Dictionary<string, string> dicKeyValue = new Dictionary<string, string>();
            DateTime dt = System.DateTime.Now;
            if (yearadd != 0)
            {
                dt = dt.AddYears(yearadd);
            }
            if (monthadd != 0)
            {
                dt = dt.AddMonths(monthadd);
            }
            if (daysadd != 0)
            {
                dt = dt.AddDays(daysadd);
            }
            // Year and month are recovered by formatting and parsing, so DaysInMonth gets the
            // month's real length, including 29 for a leap February.
            int tempYear = int.Parse(dt.ToString("yyyy"));
            int tempMonth = int.Parse(dt.ToString("MM"));
            string newDate = dt.ToString("yyyy-MM");

            int days = DateTime.DaysInMonth(tempYear, tempMonth);
            string startTime = newDate + "-01";
            // The day count is appended without padding. Every month has at least 28 days, so it
            // is always two digits, for example "-30" for a 30-day month.
            string endTime = newDate + "-" + days;
            dicKeyValue["starttime"] = startTime;
            dicKeyValue["endtime"] = endTime;
            return dicKeyValue;
        }
        /// <summary>
        /// 获取年月日期添加  月
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="format"></param>
        /// <param name="yearadd"></param>
        /// <param name="monthadd"></param>
        /// <param name="daysadd"></param>
        public static Dictionary<string, string> GetDateTimeDeals(string datetime, string format, int yearadd, int monthadd, int daysadd)
        {
            Dictionary<string, string> dicKeyValue = new Dictionary<string, string>();
            // Does the same calculation as the other overload, but starts from datetime parsed
            // under the current culture. An unparsable or null string throws to the caller.
            DateTime dt = System.DateTime.Parse(datetime);
            if (yearadd != 0)
            {
                dt = dt.AddYears(yearadd);
            }
            if (monthadd != 0)
            {
                dt = dt.AddMonths(monthadd);
            }
            if (daysadd != 0)
            {
                dt = dt.AddDays(daysadd);
            }
            int tempYear = int.Parse(dt.ToString("yyyy"));
            int tempMonth = int.Parse(dt.ToString("MM"));
            string newDate = dt.ToString("yyyy-MM");

            int days = DateTime.DaysInMonth(tempYear, tempMonth);
            string startTime = newDate + "-01";
            string endTime = newDate + "-" + days;
            dicKeyValue["starttime"] = startTime;
            dicKeyValue["endtime"] = endTime;
            return dicKeyValue;
        }
        /// <summary>
        /// 获取年月日期添加  月
        /// </summary>
        /// <param name="datetime"></param>
        /// <param name="format"></param>
        /// <param name="yearadd"></param>
        /// <param name="monthadd"></param>
        /// <param name="daysadd"></param>
        public static string GetDateTimeStrs(string datetime, string format, int yearadd, int monthadd, int daysadd)
        {
            // Parses datetime under the current culture, applies the year, month and day offsets
            // in that order, and formats the result with format. Parse and format errors are not
            // caught.
            DateTime dt = System.DateTime.Parse(datetime);
            if (yearadd != 0)
            {
                dt = dt.AddYears(yearadd);
            }
            if (monthadd != 0)
            {
                dt = dt.AddMonths(monthadd);
            }
            if (daysadd != 0)
            {
                dt = dt.AddDays(daysadd);
            }
            return dt.ToString(format);
        }

        /// <summary>
        /// 字符串转float，不是数字时为0
        /// </summary>
        public static float getStrToFloats(string str)
        {
            float result;
            // Parsing uses the current culture. Null, empty and non-numeric text all give 0, so a
            // real 0 cannot be told apart from a failed parse.
            return float.TryParse(str, out result) ? result : 0f;
        }

        /// <summary>
        /// 去掉内容中的HTML标签
        /// </summary>
        public static string replaceHTML(string str)
        {
            // Deletes every run from a '<' up to the next '>' and keeps the text between tags, so
            // "<b>hi</b>" becomes "hi". A '<' with no later '>' is left in place, entities such as
            // "&lt;" are not decoded, and null input throws.
            return Regex.Replace(str, "<[^>]*>", "");
        }

        /// <summary>
        /// 个性化短信(点对点)导入的号码内容暂存到文件 clientsite\sendfile\p2ptemps\文件名.txt，提交时再读出
        /// </summary>
        public static void writePhoneP2PTemps(string contents, int userid, string filename)
        {
            // Path.GetFileName keeps only the part after the last directory separator, so a\b\x is
            // stored as x.txt in the p2ptemps folder. That folder must already exist, because
            // writeFileContents does not create directories.
            writeFileContents(PubConstant.Path + @"clientsite\sendfile\p2ptemps\" + System.IO.Path.GetFileName(filename) + ".txt", contents);
        }

        /// <summary>
        /// 读出 writePhoneP2PTemps 暂存的内容，文件不存在时为空串
        /// </summary>
        public static string readFileContentsPhoneP2PTemps(string filename)
        {
            // Applies the same GetFileName and ".txt" mapping as writePhoneP2PTemps, so the same
            // filename finds the stored file. A missing file gives an empty string.
            return readFileContents(PubConstant.Path + @"clientsite\sendfile\p2ptemps\" + System.IO.Path.GetFileName(filename) + ".txt");
        }
    }
}
