/*
 * Builds two kinds of text for paged list pages: a SQL condition that selects rows by week number,
 * and the HTML for a pager form. weekIndexStr returns a clause that starts with " and ", so the
 * caller can append it to an existing WHERE condition. Both PageShow overloads follow the same
 * steps. They work out the page count, clamp the current page, choose a window of page numbers
 * around it, then emit previous, numbered and next links. They close with a form that reposts the
 * query parameters as hidden fields beside a page-number box. The overloads differ only in window
 * size and in extra text shown in the header.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
namespace Common
{
    /// <summary>
    /// Holds only static helpers; the instance constructor does nothing.
    /// </summary>
    public class MyPage
    {
        public MyPage()
        {
        }

        /// <summary>
        /// Negative inputs are first raised to 0. When week1 is greater than week2, the range wraps
        /// past 59 back to 1.
        /// </summary>
        public static string weekIndexStr(int week1, int week2)
        {
            if (week1 < 0)
                week1 = 0;
            if (week2 < 0)
                week2 = 0;

            string whereSql = "";
            // With week1 at 0, raw [WeeKIndex] values go into an IN list. A nonzero week1 instead
            // compares the column with SQL Server's $PARTITION result for FUNC_PARTITION_WEEK.
            if (week1 == 0)
            {
                if (week1 > week2)
                {
                    whereSql = " and [WeeKIndex] in (" +
                        week1;
                    for (int i = week1 + 1; i <= 59; i++)
                    {
                        whereSql += ("," + i);
                    }
                    for (int i = 1; i <= week2; i++)
                    {
                        whereSql += ("," + i);
                    }
                    whereSql += ") ";
                }
                else if (week1 == week2)
                {
                    // Both at 0 yields the fixed list (0,1), not just 0.
                    whereSql = " and [WeeKIndex] in (0,1) ";
                }
                else
                {
                    // Example: week1 = 0 and week2 = 3 give " and [WeeKIndex] in (0,1,2,3) ".
                    whereSql = " and [WeeKIndex] in (" +
                        week1;
                    for (int i = week1 + 1; i <= week2; i++)
                    {
                        whereSql += ("," + i);
                    }
                    whereSql += ") ";
                }
            }
            else
            {
                if (week1 > week2)
                {
                    // Wrapping range: week1 = 58 and week2 = 2 OR together the partitions for 58,
                    // 59, 1 and 2. All of them sit inside one pair of parentheses so the ORs stay
                    // bound to the leading and.
                    whereSql = " and ([WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + week1 + ") ";
                    for (int i = week1 + 1; i <= 59; i++)
                    {
                        whereSql += " or [WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + i + ") ";
                    }
                    for (int i = 1; i <= week2; i++)
                    {
                        whereSql += " or [WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + i + ") ";
                    }
                    whereSql += ") ";
                }
                else if (week1 == week2)
                {
                    // A single week needs no parentheses because there is no OR.
                    whereSql = " and [WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + week1 + ") ";
                }
                else
                {
                    // Example: week1 = 5 and week2 = 7 OR together partitions 5, 6 and 7.
                    whereSql = " and ([WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + week1 + ") ";
                    for (int i = week1 + 1; i <= week2; i++)
                    {
                        whereSql += " or [WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + i + ") ";
                    }
                    whereSql += ") ";
                }
            }

            return whereSql;
        }
        /// <summary>
        /// Returns an empty string when recordCount is 0 or less. parm is a query string without a
        /// leading '?', such as "a=1&amp;b=2", and it must not be null because it is split below.
        /// </summary>
        public static string PageShow(int pageSize, int recordCount, int currentPage, int PageIndex, string parm, string relativePath, string currentPath, string tip)
        {
            StringBuilder strb = new StringBuilder();
            int pageCount = 0;
            // Ceiling division: 25 records at pageSize 10 give 25 % 10 = 5 > 0, so 2 + 1 = 3
            // pages. pageSize must be nonzero here or the % throws DivideByZeroException.
            if (recordCount > 0)
            {
                if (recordCount % pageSize > 0)
                {
                    pageCount = recordCount / pageSize + 1;
                }
                else
                {
                    pageCount = recordCount / pageSize;
                }
            }
            if (recordCount > 0)
            {
                // A page past the end is pulled back to the last page, so the links, highlight and
                // page box show the last page instead.
                if (pageCount < currentPage)
                {
                    currentPage = pageCount;
                }

                // The default window is pages 1 to 6, cut to pageCount.
                int lastListedPage = 6;

                int firstListedPage = 1;
                if (lastListedPage > pageCount) lastListedPage = pageCount;

                // From page 4 on, the window is centred: page 10 of 20 lists 7 to 13. Near the end
                // it holds six pages ending at pageCount: page 11 of 12 gives last 14, cut to 12,
                // and first 12 - 5 = 7, so 7 to 12.
                if (currentPage >= 4)
                {
                    lastListedPage = currentPage + 3;
                    if (lastListedPage > pageCount)
                    {
                        lastListedPage = pageCount;
                        firstListedPage = lastListedPage - 5;
                        if (firstListedPage < 1) firstListedPage = 1;
                    }
                    else
                    {
                        firstListedPage = currentPage - 3;
                    }
                }
                // Both land in single-quoted attributes. Encoding turns "a=1&b=2" into
                // "a=1&amp;b=2", the form an href needs.
                string pathAttr = HttpUtility.HtmlAttributeEncode(currentPath);
                string parmAttr = HttpUtility.HtmlAttributeEncode(parm);
                // The form posts to currentPath, so the page box and hidden fields added below
                // travel in the posted body rather than the query string.
                strb.Append("<form action='" + pathAttr + "?'name='formpage'  method=post><a>共有 <B>" + recordCount + "条/" + pageCount + "页</B> </a>");
                if (currentPage > 1)
                {
                    // Each link rebuilds the query as page=N followed by the original parameters,
                    // using &amp; as the HTML-escaped separator.
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage - 1) + "&amp;" + parmAttr + "'class=\"number\">上一页</a>");
                }
                else
                    strb.Append("<a class=\"number\">上一页</a> ");

                if (firstListedPage <= 0)
                {
                    firstListedPage = 1;
                }
                for (int i = firstListedPage; i <= lastListedPage; i++)
                {
                    // The current page is written without an href, so it is not clickable.
                    if (i == currentPage)
                        strb.Append("<a class=\"number current\">" + i + "</a> ");
                    else
                        strb.Append("<a class=\"number\" href='" + pathAttr + "?page=" + i + "&amp;" + parmAttr + "'>" + i + "</a> ");
                }
                // On the last page, the next label is written without a link.
                if (currentPage < pageCount)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage + 1) + "&amp;" + parmAttr + "'class=\"number\">下一页</a>");
                }
                else
                    strb.Append("<a class=\"number\" class='nolink nextpage'>下一页</a>");

                // Each name=value pair of parm becomes a hidden field, so a jump by page number
                // keeps the same filters. PageIndex and pageSize are left out. A pair without '='
                // gets an empty value, and only the text between the first and second '=' is kept
                // as the value.
                string[] pairs = parm.Split('&');
                int n = pairs.Length;
                for (int i = 0; i < n; i++)
                {
                    string[] pair = pairs[i].Split('=');
                    if (pair.Length == 1)
                    {
                        if (!pair[0].Equals("PageIndex") && !pair[0].Equals("pageSize"))//加入的参数没有值的情况下
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(pair[0]) + "' value=''>");
                        }
                    }
                    else
                    {
                        if (!pair[0].Equals("PageIndex") && !pair[0].Equals("pageSize"))
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(pair[0]) + "' value='" + HttpUtility.HtmlAttributeEncode(pair[1]) + "'>");
                        }
                    }
                }
                // The box is named page, the same key the links use, and starts at the clamped
                // current page.
                strb.Append("<input name='page' type='text' value='" + currentPage + "' size='3' style='height:21px;line-height:21px;'/>");
                strb.Append(" <input type='submit' value='跳 转' class='button' /></form>");
                return strb.ToString();
            }
            return "";
        }
        /// <summary>
        /// Works like the other overload, but with a smaller window and with other appended to the
        /// count text in the header.
        /// </summary>
        public static string PageShow(int pageSize, int recordCount, int currentPage, int PageIndex, string parm, string relativePath, string currentPath, string tip, string other)
        {
            StringBuilder strb = new StringBuilder();
            int pageCount = 0;
            if (recordCount > 0)
            {
                if (recordCount % pageSize > 0)
                {
                    pageCount = recordCount / pageSize + 1;
                }
                else
                {
                    pageCount = recordCount / pageSize;
                }
            }
            if (recordCount > 0)
            {
                if (pageCount < currentPage)
                {
                    currentPage = pageCount;
                }

                // Default window is pages 1 to 4, cut to pageCount.
                int lastListedPage = 4;

                int firstListedPage = 1;
                if (lastListedPage > pageCount) lastListedPage = pageCount;

                // From page 2 on, page 6 of 10 lists 3 to 8. Near the end the window is four
                // pages: page 9 of 10 gives last 11, cut to 10, and first 10 - 3 = 7.
                if (currentPage >= 2)
                {
                    lastListedPage = currentPage + 2;
                    if (lastListedPage > pageCount)
                    {
                        lastListedPage = pageCount;
                        firstListedPage = lastListedPage - 3;
                        if (firstListedPage < 1) firstListedPage = 1;
                    }
                    else
                    {
                        firstListedPage = currentPage - 3;
                    }
                }
                string pathAttr = HttpUtility.HtmlAttributeEncode(currentPath);
                string parmAttr = HttpUtility.HtmlAttributeEncode(parm);
                // The count and other sit inside an input's value attribute, which is why other is
                // attribute-encoded.
                strb.Append("<form action='" + pathAttr + "?'name='formpage'  method=post><a><B><input name='recordCount1' type='text' value='共有" + recordCount + "条/" + pageCount + "页 " + HttpUtility.HtmlAttributeEncode(other) + "' style='background:#F3F9FE;border:none;color: #1D6E83;font-weight:bold;height: 21px;line-height:21px;text-align:left;width:640px;'/></a>");
                if (currentPage > 1)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage - 1) + "&amp;" + parmAttr + "'class=\"number\">上一页</a>");
                }
                else
                    strb.Append("<a class=\"number\">上一页</a> ");

                // This clamp matters here: page 2 of 10 gives first 2 - 3 = -1, which becomes 1,
                // so the window is 1 to 4.
                if (firstListedPage <= 0)
                {
                    firstListedPage = 1;
                }
                for (int i = firstListedPage; i <= lastListedPage; i++)
                {
                    if (i == currentPage)
                        strb.Append("<a class=\"number current\">" + i + "</a> ");
                    else
                        strb.Append("<a class=\"number\" href='" + pathAttr + "?page=" + i + "&amp;" + parmAttr + "'>" + i + "</a> ");
                }
                if (currentPage < pageCount)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage + 1) + "&amp;" + parmAttr + "'class=\"number\">下一页</a>");
                }
                else
                    strb.Append("<a class=\"number\" class='nolink nextpage'>下一页</a>");

                // Rebuilds the hidden fields the same way as the other overload, again skipping
                // PageIndex and pageSize.
                string[] pairs = parm.Split('&');
                int n = pairs.Length;
                for (int i = 0; i < n; i++)
                {
                    string[] pair = pairs[i].Split('=');
                    if (pair.Length == 1)
                    {
                        if (!pair[0].Equals("PageIndex") && !pair[0].Equals("pageSize"))//加入的参数没有值的情况下
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(pair[0]) + "' value=''>");
                        }
                    }
                    else
                    {
                        if (!pair[0].Equals("PageIndex") && !pair[0].Equals("pageSize"))
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(pair[0]) + "' value='" + HttpUtility.HtmlAttributeEncode(pair[1]) + "'>");
                        }
                    }
                }
                // The page box and submit button close the form that the header opened.
                strb.Append("<input name='page' type='text' value='" + currentPage + "' size='3' style='height:21px;line-height:21px;'/>");
                strb.Append(" <input type='submit' value='跳 转' class='button' /></form>");
                return strb.ToString();
            }
            return "";
        }
    }
}
