[Collection("program")]
public class SiteTests(ProgramFixture program)
{
    [Fact]
    public async Task TheHostServesThePictureCode()
    {
        using var client = program.NewClient();
        var response = await client.GetAsync("code.aspx");
        var body = await response.Content.ReadAsByteArrayAsync();
        Assert.True(response.IsSuccessStatusCode, program.Output);
        Assert.StartsWith("image/", response.Content.Headers.ContentType?.MediaType);
        Assert.True(body.Length > 100);
    }

    // The pages load jQuery from the paths they name (nginx hands out Debian's libjs-jquery there), the site's own
    // scripts from theirs, and are labelled UTF-8.
    [Fact]
    public async Task ThePagesGetTheScriptsTheyLoad()
    {
        using var client = await program.SignedInClient();
        foreach (var path in new[] { "js/jquery.js", "js/jquery-1.7.1.js", "js/jquery1.42.min.js", "jscript/jquery-1.4.2.js", "js/jquery-1.11.0.js",
            "editer/jquery.js", "Res/js/common/jquery-1.7.2.min.js" })
            Assert.Contains("jQuery JavaScript Library", await client.GetStringAsync(path));
        var sort = await client.GetAsync("sort.aspx");
        Assert.Equal("utf-8", sort.Content.Headers.ContentType?.CharSet);
        Assert.Contains("src=\"js/table.js\"", await sort.Content.ReadAsStringAsync());
        Assert.Contains("function addtask()", await client.GetStringAsync("js/table.js"));
        Assert.Contains("src=\"js/jqmodalDialog.js\"", await client.GetStringAsync("interfacegroup.aspx?IsMms=0"));
        Assert.Contains("var JqueryDialog", await client.GetStringAsync("js/jqmodalDialog.js"));
        Assert.Contains("function isdelmms(", await client.GetStringAsync("jscript/common.js"));
    }
}
