// Host shim for Mono, not the project's code. Mono's HtmlInputFile fills PostedFile only while it loads postback
// data; under .NET, PostedFile reads Request.Files whenever it is asked. zmobiledataadd.aspx reads its file on a
// first (not postback) request, so its view declares file1 with this control, which loads the posted file first.
using System;
using System.Web.UI.HtmlControls;

namespace Host
{
    public class RequestFileInput : HtmlInputFile
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            LoadPostData(UniqueID, Page.Request.Form);
        }
    }
}
