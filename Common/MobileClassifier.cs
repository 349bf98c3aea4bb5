/*
 * Splits a comma-separated list of phone numbers, sorts each entry into one of the passed sets by
 * its position in the list, and returns how many were rejected. Invalid numbers and blacklisted
 * numbers both go to errorSet and count as errors. blackSet and srcWhiteSet are only read, and the
 * remaining numbers go to whiteSet or otherSet.
 */
using System;

namespace Common
{
    /// <summary>
    /// @file MobileClassifier.cs
    /// @brief 对群发中的手机号码进行分类
    /// @detail 把群发的手机号码进行分类为4种：黑名单、错误号码、白名单和其它号码
    /// @date 2009-03-23 
    /// </summary>
    public class MobileClassifier
    {
        /// <summary>
        /// 对群发中的手机号码进行分类
        /// </summary>
        /// <param name="mobiles">要分类的数据:手机号码用,分开</param>
        /// <param name="blackSet">黑名单</param>
        /// <param name="errorSet">错误号码</param>
        /// <param name="srcWhiteSet">源白名单</param>
        /// <param name="whiteSet">白名单</param>
        /// <param name="otherSet">其它号码</param>
        /// <returns>错误号码数</returns>
        public static int Classify(string mobiles, MobileSet blackSet,
            MobileSet errorSet, MobileSet srcWhiteSet, MobileSet whiteSet, MobileSet otherSet)
        {
            // Entries are not trimmed, so a number with surrounding spaces is checked as it
            // stands. Consecutive commas produce empty entries, which still pass through IsMobile.
            string[] mobileArray = mobiles.Split(",".ToCharArray());
            int errorCount = 0;
            // index is the entry's position in the split array and advances for every entry,
            // whichever set receives it. For example, in "a,b,c" with b invalid, b is recorded at
            // 1 and c at 2.
            int index = 0;
            foreach (string mobile in mobileArray)
            {
                if (!DataValidate.IsMobile(mobile))//该号码不是有效移动号码
                {
                    errorSet.Add(mobile, index);
                    errorCount++;
                    index++;
                    continue;
                }
                // Blacklisted numbers are recorded in errorSet rather than blackSet, so the return
                // value counts both invalid and blacklisted numbers.
                if (blackSet.Contains(mobile))//该号码为黑名单
                {
                    errorSet.Add(mobile, index);
                    errorCount++;
                    index++;
                    continue;
                }
                if (srcWhiteSet.Contains(mobile))//白名单
                {
                    whiteSet.Add(mobile, index);
                }
                else
                {
                    otherSet.Add(mobile, index);
                }
                index++;
            }
            return errorCount;
        }
    }
}
