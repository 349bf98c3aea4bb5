/*
 * Works out how many message parts a text of a given length needs, then multiplies that count by
 * phonelength. A text that fits within firstLength counts as one part.
 */
using System;
using Model;
using System.Web;
using System.Security.Cryptography;
using LTP.Common;
using System.Data.Common;
using System.Data.OleDb;

namespace Common
{
    public class CommonsPagesCtrlDealHelper
    {
        public static void Parenttaskdeals(string taskarray)
        {
        }


        /// <summary>
        /// 计算短信条数
        /// </summary>
        /// <param name="contentLength">短信长度 </param>
        /// <param name="firstLength">第一条长度 70  </param>
        /// <param name="phonelength">每条短信长度 67   计算包含签名</param>
        /// <returns></returns>
        public static int mobilecount(int contentLength, int firstLength, int phonelength)
        {
            // A firstLength of 3 or less falls back to 70, so restlength below is never zero or
            // negative.
            if (firstLength <= 3)
            {
                firstLength = 70;
            }
            if (contentLength <= 0)
            {
                contentLength = 1;
            }
            int mobilenum = phonelength;
            int restlength = firstLength - 3;
            if (contentLength <= firstLength)
            {
                mobilenum = phonelength;
            }
            else
            {
                // Longer text is split into parts of firstLength minus 3. With the default of 70,
                // 150 characters gives ceil(150/67) = 3, times phonelength.
                mobilenum = Convert.ToInt32(Math.Ceiling((double)contentLength / restlength)) * phonelength;//计算条数
            }
            return mobilenum;
        }
    }
}
