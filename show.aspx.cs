/*
 * On the first request carrying a newid value, fetches that news record so the page can display it
 * through the news property.
 */
using System;
using System.Web.SessionState;

public class _show : Common.Base, IRequiresSessionState
{
    private Model.news _news;

    public Model.news news
    {
        get
        {
            return _news;
        }
        set
        {
            _news = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip the lookup, so news stays null there.
        if (!IsPostBack && !string.IsNullOrEmpty(Request["newid"]))
        {
            news = new BLL.NewsBLL().GetModel(int.Parse(Request["newid"]));
        }
    }
}
