   /*
    * Prepares values for a client-data upload page: the template file path, a
    * department-plus-group id, a batch title, and checkboxes for the department's groups. getGroup
    * writes its markup straight into the response, while getuploadData fills uploadtitle.
    */
   using System;
   using System.Collections;
   using System.Web;
   using System.Web.UI;
   using System.Web.Security;
   using System.Web.UI.HtmlControls;
   using System.Web.UI.WebControls;
   using System.Web.UI.WebControls.WebParts;
   using System.Web.Services.Description;
   using System.Web.Services;
   using Common;
   using BLL;

   public partial class clientupdata : BasePage
    {
        protected string filepath = "";
        protected string uploadtitle = "";
        protected string uploadgroupid = "";
        protected string getGroup()
        {
            ArrayList alst = grouppanBll.GetForPIDList(selfDepartId);
            if (alst.Count > 0)
            {
                for (int i = 0; i < alst.Count; i++)
                {
                    Model.grouppan modelgroup = (Model.grouppan)alst[i];
                    // One checkbox per group, all named testcheck with the group id as value; the
                    // empty return adds nothing further to the output.
                    Response.Write("<input id=\"testcheck" + modelgroup.GroupPanId + "\" value=\"" + modelgroup.GroupPanId + "\" name=\"testcheck\" type=\"checkbox\" />" + modelgroup.GroupPanName);
                }
            }

            return "";
        }
        protected string getuploadData()
        {
            Model.numberAssignLog model_NumberAssignLog;
            model_NumberAssignLog = new BLL.NumberAssignLogBLL().GetModel();

            // Batch number is 1 when no log model comes back, else its Id plus one, so Id 7 gives
            // batch 8.
            uploadtitle = "归属组：" + groupBll.GetModel(selfDepartId).GroupName + "，日期" + DateTime.Now.ToString("yyyy-MM-dd") + ", 第" + (model_NumberAssignLog == null ? 1 : (model_NumberAssignLog.Id + 1)) + "批新增";
            return "";
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            filepath = clientrights.excelurl;
            // Swaps the "web.config" part of excelurl for the CSV template's relative path.
            filepath = filepath.Replace("web.config", "template/客户数据上传模板.csv");

            // Joins department id and the user's group id, so 12 and 5 give "12_5".
            uploadgroupid = selfDepartId + "_" + new UserBLL().GetUserModel(HttpContext.Current.User.Identity.Name).GroupID;
        }
    }
