/*
 * Validates a newline-separated list of mobile numbers posted from a form and replies with
 * JavaScript statements that update the page. Page_Load requires a "userinfo" session value and
 * otherwise hands the request to session.aspx before check runs. check splits the posted list,
 * keeps each valid number once, collects the invalid ones, and merges them with any invalid
 * numbers the client sent back. The reply sets a tip with the valid, invalid and duplicate counts,
 * refills the number and error fields, and shows or hides the error box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class checkMobile : Common.Base
{

    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        object uinfo = Session["userinfo"];
        if (uinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        check();
    }

    private void check()
    {
        string mobile = Request["mobiles"];

        if (string.IsNullOrEmpty(mobile))
        {
            mobile = "";
        }

        // Newlines become commas so the CRLF-separated form input can be split on one character; a
        // bare "\n" separator is not converted and stays inside an entry.
        string mobileStr = mobile.Replace("\r\n", ",");

        string errmobile = Request["errmobile"];

        if (string.IsNullOrEmpty(errmobile))
        {
            errmobile = "";
        }

        // The returned error list gets the same conversion so it can be searched and appended to
        // with commas.
        errmobile = errmobile.Replace("\r\n", ",");

        if (mobile != "")
        {

            // mobile is reused to collect the accepted numbers, while mobileStr keeps the original
            // input for splitting.
            mobile = "";

            string[] arr = mobileStr.Split(",".ToCharArray());

            int pt = 0;
            int count = 0;
            int chongfuNum = 0;
            int sum = 0;

            string strtmp = "";

            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != "")
                {
                    if (Common.DataValidate.IsMobile(arr[i]))
                    {
                        // The duplicate test is a substring search over the comma-joined accepted
                        // list, so a value already found inside it counts toward chongfuNum and is
                        // not added again.
                        if (mobile.IndexOf(arr[i]) == -1)
                        {
                            if (pt == 0)
                            {
                                mobile = arr[i];
                                pt = pt + 1;
                            }
                            else
                            {
                                mobile = mobile + "," + arr[i];
                                pt = pt + 1;
                            }

                        }
                        else
                        {
                            chongfuNum = chongfuNum + 1;
                        }

                    }
                    else
                    {
                        // An invalid entry is recorded only if it is not already in strtmp or in
                        // the error list sent back by the client, so resubmitting the same input
                        // does not grow the error list.
                        if ((strtmp.IndexOf(arr[i]) == -1) && (errmobile.IndexOf(arr[i]) == -1))
                        {
                            if (count == 0)
                            {
                                strtmp = arr[i];
                                count = count + 1;
                            }
                            else
                            {
                                strtmp = strtmp + "," + arr[i];
                                count = count + 1;
                            }
                        }

                    }

                    sum = sum + 1;

                }
            }

            if (strtmp != "")
            {
                if (errmobile == "")
                {
                    errmobile = strtmp;
                }
                else
                {
                    errmobile = errmobile + "," + strtmp;
                }
            }

            if (errmobile == "")
            {
                count = 0;
            }
            else
            {
                // count is recomputed over the merged list rather than kept from the loop, e.g.
                // returned "abc" plus new "12,x" gives 3.
                count = errmobile.Split(",".ToCharArray()).Length;
            }

            strtmp = errmobile.Replace(",", "\r\n");

            Response.Write("document.getElementById('mobiletip').innerHTML = '正确号码：" + pt + ",错误号码：" + count + ",重复号码：" + chongfuNum + "';");

            if (count > 0)
            {
                // JavaScriptStringEncode escapes the CRLF separators so the value fits in a
                // single-quoted script literal and the field shows one entry per line.
                Response.Write("document.getElementById('errmobile').value = '" + HttpUtility.JavaScriptStringEncode(strtmp) + "';");
                Response.Write("document.getElementById('showerrmobile').style.display = '';");
            }
            else
            {
                Response.Write("document.getElementById('errmobile').value = '';");
                Response.Write("document.getElementById('showerrmobile').style.display = 'none';");
            }
            Response.Write("document.getElementById('mobiletip').style.display = '';");

            // The input field is rewritten with the deduplicated valid numbers, one per line.
            mobile = mobile.Replace(",", "\r\n");

            Response.Write("document.getElementById('mobile').value = '" + HttpUtility.JavaScriptStringEncode(mobile) + "';");

        }

    }
}
