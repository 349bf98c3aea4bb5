public partial class _programgroupRelation
{
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;
}
