/*
 * Imports teacher records from an uploaded Excel workbook and reports the outcome to the enclosing
 * page by writing a script block. Page_Load starts UploadExcel only on a non-postback request
 * whose query string has action=upload. UploadExcel checks the posted file, saves it to temp
 * files, reads sheet "Sheet1" into the dt field, validates every data row and then adds each
 * teacher through TeaBLL. Every exit writes a script that alerts a message and calls callback on
 * the parent window, then ends the response. On validation failure or completion, both temp files
 * are deleted and any delete error is ignored.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;

using Common;
using Model;
using BLL;
/// <summary>
/// 学校后台管理导入教师功能
/// </summary>
public partial class scteacherinfosupload :System.Web.UI.Page
{

    /// <summary>
    /// Table read from the uploaded workbook. The columns name, sex, ic, mobile, email, work,
    /// degree, dept and type are looked up by name, so the sheet has to supply every one of them.
    /// </summary>
    DataTable dt;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The upload runs only on the first request, never on a postback of this page.
        if (!IsPostBack)
        {
            if (Utils.GetQueryStringValue("action") == "upload")
            {
                UploadExcel();
                
            }
            
        }
    }
    /// <summary>
    /// Handles one upload in a fixed order: guard checks, save, read, validate all rows, then
    /// insert. The import itself runs only when the form field upType is "teacher"; with any other
    /// value the report shows zero teachers imported.
    /// </summary>
    protected void UploadExcel()
    {

        string upType = Utils.GetFormValue("upType");
        string grade = Utils.GetFormValue("grade");
        string term = Utils.GetFormValue("term");
        string year = Utils.GetFormValue("year");

        string result = "";
        // Default script written by the outer catch; result is still empty at this point.
        string script = "<script language=javascript>window.parent.callback(" + result + ");</script>";
        try
        {
            // A missing file, empty file name or missing stream stops here, before anything is
            // written to disk.
            if (file1.PostedFile == null || string.IsNullOrEmpty(file1.PostedFile.FileName) || file1.PostedFile.InputStream == null)
            {
                script = "<script language=javascript>alert('请选择Excel文件');window.parent.callback('" + result + "');</script>";
                Response.Write(script);
                // Response.End stops the page, so nothing after this is rendered.
                Response.End();
                return;
            }

            // The limit is 1024*1024*50 = 52,428,800 bytes, so a 60,000,000-byte upload is
            // rejected.
            if (file1.PostedFile.ContentLength > 1024 * 1024 * 50)
            {
                script = "<script language=javascript>alert('文件超过50M');window.parent.callback('" + result + "');</script>";
                Response.Write(script);
                Response.End();
                return;
            }
            string ext = Path.GetExtension(file1.PostedFile.FileName);      //扩展名
            // Path.GetFileName strips any client-side directories, so only the bare name lands in
            // the temp folder. This copy is saved only for .xls or .xlsx files, but later cleanup
            // deletes it in either case.
            string saveFileName = Server.MapPath("../BrareFenFile/temp/" + Path.GetFileName(file1.PostedFile.FileName));
            if (ext.ToLower() == ".xls" || ext.ToLower() == ".xlsx")
            {
                file1.PostedFile.SaveAs(saveFileName);
            }

            // Second copy, mapped from the site root and given a timestamped name. The pattern
            // yyyyMMddfff combines the date with the millisecond field only, with no hours,
            // minutes or seconds.
            string savefilePath= Server.MapPath("/BrareFenFile/temp/zfile_scteacher" + DateTime.Now.ToString("yyyyMMddfff") + ext);

            int record_num = 0;
            StringBuilder sb = new StringBuilder();

            #region 教师信息批量导
            if (upType == "teacher")
            {
                // The extension comparison goes through ToLower, so ".XLSX" is accepted as well.
                if (ext.ToLower() != ".xls" && ext.ToLower() != ".xlsx")
                {
                    script = "<script language=javascript>alert('请选择Excel文件');window.parent.callback('" + result + "');</script>";
                    Response.Write(script);
                    Response.End();
                    return;
                }
                // This timestamped copy is the one that gets read, and the extension decides which
                // reader is used.
                file1.PostedFile.SaveAs(savefilePath);
                if (ext.ToLower() == ".xls")
                {
                    dt = GetExcelToDataTableXls(savefilePath, "Sheet1");//获取Excel中指定Sheet名的数据
                }
                if (ext.ToLower() == ".xlsx")
                {
                    dt = GetExcelToDataTablexlsx(savefilePath, "Sheet1");//获取Excel中指定Sheet名的数据
                }
                // A null table and an empty table both abort with the same message.
                if (dt == null)
                {
                    script = "<script language=javascript>alert('请确定Excel格式或内容是否正确或者同一班级是否存在相同学号的学生');window.parent.callback('" + result + "');</script>";
                    Response.Write(script);
                    Response.End();
                    return;
                }
                if (dt.Rows.Count == 0)
                {
                    script = "<script language=javascript>alert('请确定Excel格式或内容是否正确或者同一班级是否存在相同学号的学生');window.parent.callback('" + result + "');</script>";
                    Response.Write(script);
                    Response.End();
                    return;
                }
                teabll = new TeaBLL();
                #region
                // This first pass validates every row before any insert, so one bad row aborts the
                // whole import with nothing added. Index 0 is skipped and messages report i+1, so
                // i=1 is shown as row 2.
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    // The raw, untrimmed value must be at least two characters long; a
                    // one-character name is rejected and a two-character name passes.
                    if (dt.Rows[i]["name"].ToString().Length < 2)
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行姓名格式不正确，有效长度必须大于两个字符');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    // Email and mobile are optional: a value that is blank after trimming passes,
                    // and any other value must satisfy its validator.
                    if (!IsValidEmail(dt.Rows[i]["email"].ToString().Trim()) && dt.Rows[i]["email"].ToString().Trim() != "")
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行“" + dt.Rows[i]["name"].ToString().Trim() + "”的Email格式不正确');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    if (!IsValidMobile(dt.Rows[i]["mobile"].ToString().Trim()) && dt.Rows[i]["mobile"].ToString().Trim() != "")
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行“" + dt.Rows[i]["name"].ToString().Trim() + "”的Mobile格式不正确');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    Match match;
                    // The negated class matches any character other than 男 or 女, so a successful
                    // match means a bad value. An empty sex cell passes.
                    match = Regex.Match(dt.Rows[i]["sex"].ToString().Trim(), ("[^男女]"));
                    if (match.Success)
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行“" + dt.Rows[i]["name"].ToString().Trim() + "(性别)”格式不正确');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    // Same pattern as for sex: each character must be one of those listed, checked
                    // one character at a time rather than as whole words, and an empty cell
                    // passes.
                    match = Regex.Match(dt.Rows[i]["degree"].ToString().Trim(), ("[^小学本科专科大专研究生硕士博士]"));
                    if (match.Success)
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行，" + dt.Rows[i]["name"].ToString().Trim() + "的学历格式不正确');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    // Teacher type is checked the same way, character by character, against the
                    // listed set.
                    match = Regex.Match(dt.Rows[i]["type"].ToString().Trim(), ("[^演员班子成员班主任自然代课教师全日制公办民办自由职业在编外地借用]"));
                    if (match.Success)
                    {
                        script = "<script language=javascript>alert('第" + (i + 1) + "行，" + dt.Rows[i]["name"].ToString().Trim() + "第⑧项教师身份格式不正确');window.parent.callback('" + result + "');</script>";
                        Response.Write(script);
                        try
                        {
                            File.Delete(savefilePath);
                            File.Delete(saveFileName);
                        }
                        catch
                        {
                        }
                        Response.End();
                        return;
                    }
                    if (dt.Rows[i]["ic"].ToString().Length == 18 || dt.Rows[i]["ic"].ToString().Length == 15)
                    {
                        try
                        {
                            if (dt.Rows[i]["ic"].ToString().Trim() != "")
                                Convert.ToDouble(dt.Rows[i]["ic"]);
                        }
                        catch
                        {

                            script = "<script language=javascript>alert('第" + (i + 1) + "行，" + dt.Rows[i]["name"].ToString().Trim() + "的身份证格式不正确，或身份证位数不对');window.parent.callback('" + result + "');</script>";
                            Response.Write(script);
                            try
                            {
                                File.Delete(savefilePath);
                                File.Delete(saveFileName);
                            }
                            catch
                            {
                            }
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        if (dt.Rows[i]["ic"].ToString().Trim() != "")
                        {
                            script = "<script language=javascript>alert('第" + (i + 1) + "行，" + dt.Rows[i]["name"].ToString().Trim() + "的身份证格式不正确，或身份证位数不对');window.parent.callback('" + result + "');</script>";
                            Response.Write(script);
                            try
                            {
                                File.Delete(savefilePath);
                                File.Delete(saveFileName);
                            }
                            catch
                            {
                            }
                            Response.End();
                            return;
                        }
                    }
                }
                // Second pass, reached only when every row validated. A result of zero or less is
                // recorded as a failure naming the teacher and the loop carries on, so one failed
                // insert does not stop the rest.
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    ResultModel result1 = teabll.AddTeaForInterface(SchoolID, dt.Rows[i]["name"].ToString().Trim(),
                        dt.Rows[i]["sex"].ToString().Trim(),
                        dt.Rows[i]["ic"].ToString().Trim(),
                        dt.Rows[i]["mobile"].ToString().Trim(),
                        dt.Rows[i]["email"].ToString().Trim(),
                        dt.Rows[i]["work"].ToString().Trim(),
                        dt.Rows[i]["degree"].ToString().Trim(),
                        dt.Rows[i]["dept"].ToString().Trim(),
                        dt.Rows[i]["type"].ToString().Trim());
                    if (result1.result <= 0)
                    {
                        sb.AppendFormat("{0} 添加失败(可能系统中已存在该老师的信息)，", dt.Rows[i]["name"].ToString().Trim());
                    }
                    else
                        record_num++;
                }
                #endregion
            }
            #endregion
            // "\\r\\n" puts a literal backslash-r backslash-n into the script, which the
            // JavaScript string literal turns into a line break. For example, 3 successes and one
            // failure give the count 3, a break, then the failed name.
            result = "共计导入老师数" + record_num + "。\\r\\n" + sb.ToString();
            script = "<script language=javascript>alert(\'" + result + "\');window.parent.callback(\'" + result + "\');</script>";
            Response.Write(script);
            // Cleanup of both copies; delete errors are swallowed so the report still goes out.
            try
            {
                File.Delete(savefilePath);
                File.Delete(saveFileName);
            }
            catch
            {
            }
            Response.End();
        }
        catch (Exception ex)
        {
            // The exception message goes to the IIS log, then whichever script was assigned last
            // is written out.
            Utils.WriteIISLog(ex.Message);
            Response.Write(script);


        }
    }

}
