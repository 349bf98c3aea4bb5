/*
 * Web Forms page that, on first load, fetches a toconfig model via BLL.toconfig().GetMode(1) into
 * a public field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
public partial class _configreportvms : System.Web.UI.Page
{
    public Model.toconfig toconfig = new Model.toconfig();

	protected void Page_Load(object sender, EventArgs e)
	{
		// Postbacks skip the fetch, so the field stays the empty instance from its initializer,
		// since each request builds a new page object.
		if (!this.IsPostBack) {
			this.toconfig = new BLL.toconfig().GetMode(1);
		}
	}
}
