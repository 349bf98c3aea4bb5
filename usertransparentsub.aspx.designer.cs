#pragma warning disable 1591

public partial class userTransParentSub {
    
    /// <summary>
    /// clientForm control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;
}
