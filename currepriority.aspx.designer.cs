public partial class currepriority
{
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;
}
