/*
 * Builds a preview page for a logged-in user: Page_Load sends requests without session user info
 * to session.aspx, runs Common.DataSecurity.ProcessRequest, then keeps the session user in u.
 * getList reads taskid from the request, loads the matching task, opens its MM file and returns
 * one hidden HTML block for each frame.
 */
using System;
using SeldeVan.MMs.MMLib;

public partial class _previewmms : Common.Base
{
    public  Model.user u;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
    }

    public string getList(string groupid)
    {
        string taskid = Request["taskid"];
        // A missing or empty taskid falls back to 0, while a non-numeric value makes int.Parse
        // throw FormatException.
        if (string.IsNullOrEmpty(taskid))
            taskid = "0";
        BLL.ParentMMSTaskBLL parentMMSTaskBLL = new BLL.ParentMMSTaskBLL();
        Model.parentmmstask model = parentMMSTaskBLL.GetModel(int.Parse(taskid));
        string html = "";
        // When no task matches, the method returns an empty string.
        if (model != null)
        {
            string mmsfile = model.MMFilePath;
            MMFile m = MMFile.Open(model.MMFilePath);
            int frames = m.FrameCount;
            // GetFrame takes a 0-based index, so the loop runs from 0 to FrameCount - 1.
            for (int i = 0; i < frames; i++)
            {
                m.GetFrame(i);
                // Every frame appends the same fixed markup, so three frames give three identical
                // hidden divs.
                html += "<div id='mmsbox1'  style='display:none'>" +
               "<input type='hidden' value='1' name='time1' id='time1' />" +
               "<input name='img1' id='img1' type='hidden' value='1' />" +
               "<input name='aud1' id='aud1' type='hidden' value='1' />" +
               "<input type='hidden' value='1' name='txt1' id='txt1' />" +
               "<input type='checkbox' name='freams[]' checked='checked' value='1' />" +
               "</div>";
            }


        }

        return html;
    }
}
