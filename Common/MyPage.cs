using System;
using System.Linq;
using System.Web;
using System.Text;
namespace Common
{
    public class MyPage
    {
        public MyPage()
        {
        }

        /// <summary>
        /// Builds a fragment to append to an existing WHERE clause; every branch assigns it, so it
        /// always starts with " and ". When week1 is above week2 the range wraps past 59 back to 1.
        /// </summary>
        public static string weekIndexStr(int week1, int week2)
        {
            // Negative weeks become 0, so they take the week1 == 0 path below.
            if (week1 < 0)
                week1 = 0;
            if (week2 < 0)
                week2 = 0;

            // Only integers are concatenated, so the fragment holds no caller text.
            string whereSql = "";
            // With week1 at 0 the raw numbers go into an IN list against [WeeKIndex]. Otherwise
            // each week is mapped through the partition function.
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
                    // Both bounds at 0 yield the fixed list 0,1.
                    whereSql = " and [WeeKIndex] in (0,1) ";
                }
                else
                {
                    // week1 0 and week2 4 gives in (0,1,2,3,4).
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
                // Wrap-around range: week1 58 and week2 2 gives partitions 58, 59, 1 and 2, OR-ed
                // inside one set of parentheses.
                if (week1 > week2)
                {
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
                    whereSql = " and [WeeKIndex]=$PARTITION.FUNC_PARTITION_WEEK(" + week1 + ") ";
                }
                else
                {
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
        /// Returns an empty string when recordCount is 0 or less. pageSize must be positive,
        /// because zero throws DivideByZeroException once recordCount is positive. parm is split
        /// below, so it must not be null.
        /// </summary>
        public static string PageShow(int pageSize, int recordCount, int currentPage, int PageIndex, string parm, string relativePath, string currentPath, string tip)
        {
            StringBuilder strb = new StringBuilder();
            int PageCount = 0;
            if (recordCount > 0)
            {
                // Ceiling division: 45 records at 10 per page gives 5 pages, and 40 gives 4.
                if (recordCount % pageSize > 0)
                {
                    PageCount = recordCount / pageSize + 1;
                }
                else
                {
                    PageCount = recordCount / pageSize;
                }
            }
            if (recordCount > 0)
            {
                // A page past the end shows the last page.
                if (PageCount < currentPage)
                {
                    currentPage = PageCount;
                }

                // Despite the names, startpageindex is the last page number listed and
                // endpageindex the first. The default window is pages 1 to 6, cut to PageCount.
                int startpageindex = 6;

                int endpageindex = 1;
                if (startpageindex > PageCount) startpageindex = PageCount;

                // Centred window from page 4 on: page 10 of 20 lists 7 to 13. Near the end it
                // keeps six pages, so page 19 of 20 lists 15 to 20.
                if (currentPage >= 4)
                {
                    startpageindex = currentPage + 3;
                    if (startpageindex > PageCount)
                    {
                        startpageindex = PageCount;
                        endpageindex = startpageindex - 5;
                        if (endpageindex < 1) endpageindex = 1;
                    }
                    else
                    {
                        endpageindex = currentPage - 3;
                    }
                }
                // Both land in single-quoted attributes. Encoding turns "a=1&b=2" into
                // "a=1&amp;b=2", the form an href needs.
                string pathAttr = HttpUtility.HtmlAttributeEncode(currentPath);
                string parmAttr = HttpUtility.HtmlAttributeEncode(parm);
                strb.Append("<form action='" + pathAttr + "?'name='formpage'  method=post><a>共有 <B>" + recordCount + "条/" + PageCount + "页</B> </a>");
                // On page 1 the label is an anchor with no href, so it shows but does not
                // navigate.
                if (currentPage > 1)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage - 1) + "&amp;" + parmAttr + "'class=\"number\">上一页</a>");
                }
                else
                    strb.Append("<a class=\"number\">上一页</a> ");

                if (endpageindex <= 0)
                {
                    endpageindex = 1;
                }
                for (int i = endpageindex; i <= startpageindex; i++)
                {
                    if (i == currentPage)
                        strb.Append("<a class=\"number current\">" + i + "</a> ");
                    else
                        strb.Append("<a class=\"number\" href='" + pathAttr + "?page=" + i + "&amp;" + parmAttr + "'>" + i + "</a> ");
                }
                if (currentPage < PageCount)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage + 1) + "&amp;" + parmAttr + "'class=\"number\">下一页</a>");
                }
                else
                    strb.Append("<a class=\"number\" class='nolink nextpage'>下一页</a>");

                // Each parm pair is re-posted as a hidden field so a jump keeps the filters.
                // PageIndex and pageSize are left out, and the typed number posts as "page".
                string[] strs = parm.Split('&');
                int n = strs.Length;
                for (int i = 0; i < n; i++)
                {
                    string[] strs1 = strs[i].Split('=');
                    if (strs1.Length == 1)
                    {
                        if (!strs1[0].Equals("PageIndex") && !strs1[0].Equals("pageSize"))//加入的参数没有值的情况下
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(strs1[0]) + "' value=''>");
                        }
                    }
                    else
                    {
                        if (!strs1[0].Equals("PageIndex") && !strs1[0].Equals("pageSize"))
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(strs1[0]) + "' value='" + HttpUtility.HtmlAttributeEncode(strs1[1]) + "'>");
                        }
                    }
                }
                // Uses the same name, page, that the links put in the query string.
                strb.Append("<input name='page' type='text' value='" + currentPage + "' size='3' style='height:21px;line-height:21px;'/>");
                strb.Append(" <input type='submit' value='跳 转' class='button' /></form>");
                return strb.ToString();
            }
            return "";
        }
        public static string PageShow(int pageSize, int recordCount, int currentPage, int PageIndex, string parm, string relativePath, string currentPath, string tip, string other)
        {
            StringBuilder strb = new StringBuilder();
            int PageCount = 0;
            if (recordCount > 0)
            {
                if (recordCount % pageSize > 0)
                {
                    PageCount = recordCount / pageSize + 1;
                }
                else
                {
                    PageCount = recordCount / pageSize;
                }
            }
            if (recordCount > 0)
            {
                if (PageCount < currentPage)
                {
                    currentPage = PageCount;
                }

                // Default window is pages 1 to 4, cut to PageCount.
                int startpageindex = 4;

                int endpageindex = 1;
                if (startpageindex > PageCount) startpageindex = PageCount;

                // From page 2 on it lists three pages below and two above: page 5 of 20 lists 2 to
                // 7. Near the end it keeps four, so page 20 of 20 lists 17 to 20.
                if (currentPage >= 2)
                {
                    startpageindex = currentPage + 2;
                    if (startpageindex > PageCount)
                    {
                        startpageindex = PageCount;
                        endpageindex = startpageindex - 3;
                        if (endpageindex < 1) endpageindex = 1;
                    }
                    else
                    {
                        endpageindex = currentPage - 3;
                    }
                }
                string pathAttr = HttpUtility.HtmlAttributeEncode(currentPath);
                string parmAttr = HttpUtility.HtmlAttributeEncode(parm);
                // The summary sits in a text input named recordCount1 inside the form, so it is
                // posted with a jump. other is encoded because it lands in the value attribute.
                strb.Append("<form action='" + pathAttr + "?'name='formpage'  method=post><a><B><input name='recordCount1' type='text' value='共有" + recordCount + "条/" + PageCount + "页 " + HttpUtility.HtmlAttributeEncode(other) + "' style='background:#F3F9FE;border:none;color: #1D6E83;font-weight:bold;height: 21px;line-height:21px;text-align:left;width:640px;'/></a>");
                if (currentPage > 1)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage - 1) + "&amp;" + parmAttr + "'class=\"number\">上一页</a>");
                }
                else
                    strb.Append("<a class=\"number\">上一页</a> ");

                // This guard matters here: page 2 gives a lower bound of -1 and page 3 gives 0,
                // both raised to 1.
                if (endpageindex <= 0)
                {
                    endpageindex = 1;
                }
                for (int i = endpageindex; i <= startpageindex; i++)
                {
                    if (i == currentPage)
                        strb.Append("<a class=\"number current\">" + i + "</a> ");
                    else
                        strb.Append("<a class=\"number\" href='" + pathAttr + "?page=" + i + "&amp;" + parmAttr + "'>" + i + "</a> ");
                }
                if (currentPage < PageCount)
                {
                    strb.Append("<a href='" + pathAttr + "?page=" + (currentPage + 1) + "&amp;" + parmAttr + "'class=\"number\">下一页</a>");
                }
                else
                    strb.Append("<a class=\"number\" class='nolink nextpage'>下一页</a>");

                string[] strs = parm.Split('&');
                int n = strs.Length;
                for (int i = 0; i < n; i++)
                {
                    string[] strs1 = strs[i].Split('=');
                    if (strs1.Length == 1)
                    {
                        if (!strs1[0].Equals("PageIndex") && !strs1[0].Equals("pageSize"))//加入的参数没有值的情况下
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(strs1[0]) + "' value=''>");
                        }
                    }
                    else
                    {
                        if (!strs1[0].Equals("PageIndex") && !strs1[0].Equals("pageSize"))
                        {
                            strb.Append("<input type='hidden' name='" + HttpUtility.HtmlAttributeEncode(strs1[0]) + "' value='" + HttpUtility.HtmlAttributeEncode(strs1[1]) + "'>");
                        }
                    }
                }
                strb.Append("<input name='page' type='text' value='" + currentPage + "' size='3' style='height:21px;line-height:21px;'/>");
                strb.Append(" <input type='submit' value='跳 转' class='button' /></form>");
                return strb.ToString();
            }
            return "";
        }
    }
}
