/*
 * Serves ~/getAllMobiles.aspx by building a fixed control tree: a leading literal taken from a
 * shared string resource, a form that posts to getMobiles.aspx, and a closing literal for the body
 * and html tags. The form's content comes from a render delegate that writes a table holding one
 * textarea, filled with the HTML-encoded result of getMobiles from the getAllMobiles base class.
 * The constructor of the first instance loads the string resource and file dependencies into
 * static fields. FrameworkInitialize then reads them on every instance, so construction must come
 * before it.
 */
namespace ASP {
using System;
using System.Web;
using System.Web.Mobile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Caching;

using System.Web.Hosting;
using System.Security.Permissions;

[global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
public class getallmobiles_aspx : global::getAllMobiles, System.Web.IHttpHandler {
    
    /// <summary>
    /// Guards the one-time setup in the constructor; being static, it is shared by all instances of
    /// the page.
    /// </summary>
    static bool @__initialized;

    /// <summary>
    /// Holds the string resource that the leading literal control slices its markup from.
    /// </summary>
    static object @__stringResource;

    /// <summary>
    /// Wrapped form of the two dependency paths, attached to each instance in FrameworkInitialize.
    /// </summary>
    static object @__fileDependencies;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public getallmobiles_aspx() {
        string[] dependencies;
        ((global::System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/getAllMobiles.aspx";
        if ((global::ASP.getallmobiles_aspx.@__initialized == false)) {
            global::ASP.getallmobiles_aspx.@__stringResource = this.ReadStringResource();
            dependencies = new string[2];
            dependencies[0] = "~/getAllMobiles.aspx";
            dependencies[1] = "~/getAllMobiles.aspx.cs";
            global::ASP.getallmobiles_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            global::ASP.getallmobiles_aspx.@__initialized = true;
        }
        ((global::System.Web.UI.Page)(this)).Server.ScriptTimeout = 30000000;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlclientForm() {
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        global::System.Web.UI.HtmlControls.HtmlForm @__parser1;

        @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        // Also stores the form in the protected clientForm field of getAllMobiles, so base-class
        // code sees this same instance.
        clientForm = @__ctrl;
        @__parser1 = @__ctrl;
        @__parser1.Method = @"post";
        @__parser1.Action = @"getMobiles.aspx";
        @__parser1.Name = @"clientForm";
        @__parser1.ID = @"clientForm";
        // Replaces normal child rendering of the form with __RenderclientForm, so the table and
        // textarea markup is written out directly.
        @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderclientForm));
        return @__ctrl;
    }

    private void @__RenderclientForm(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
        @__w.Write(@"
<table cellSpacing=""0"" cellPadding=""0"" width=""100%"" border=""0"">
    <tr>
        <td colspan=""2"" valign=""middle"">
            <textarea name=""mobile"" style=""border:1px solid #6E9FDE;width:250px;height:220px;"" id=""mobile""cols=""30"" >");
        // getMobiles runs at render time. Encoding keeps any markup characters in the numbers from
        // ending the textarea early, while the line breaks it returns stay plain newlines inside
        // it.
        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(this.getMobiles()));
        @__w.Write(@"</textarea>
        </td>
    </tr>
</table>
");
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private void @__BuildControlTree(global::ASP.getallmobiles_aspx @__ctrl) {
        global::System.Web.UI.IParserAccessor @__parser;

        @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
        // Culture is set up before any controls are added.
        this.InitializeCulture();
        // The first 353 characters of the string resource, starting at offset 0, become the markup
        // placed before the form.
        @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 353, false));
        global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
        @__ctrl1 = this.@__BuildControlclientForm();
        @__parser.AddParsedSubObject(@__ctrl1);
        @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
</body>
</html>"));
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        // Must come before __BuildControlTree, because the literal added there reads from this
        // resource.
        this.SetStringResourcePointer(global::ASP.getallmobiles_aspx.@__stringResource, 0);
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(global::ASP.getallmobiles_aspx.@__fileDependencies);
        ((global::System.Web.UI.Page)(this)).Request.ValidateInput();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetTypeHashCode() {
        // Fixed value returned as this page type's hash; it is not derived here.
        return 1490216222;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override void ProcessRequest(global::System.Web.HttpContext context) {
        // Hands the request to the Page pipeline, which runs Page_Load and then renders the tree.
        base.ProcessRequest(context);
    }
}

}
