public partial class upload
{
    /// <summary>
    /// 上传表单（post 到 upload.aspx?action=upload，multipart/form-data）
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;

    /// <summary>
    /// 号码文件上传控件（name="upload"，宽 200px）
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
}
