[Collection("program")]
public class SiteTests(ProgramFixture program)
{
    // The pages load jQuery from the paths they name (nginx hands out Debian's libjs-jquery there).
    [Fact]
    public async Task ThePagesGetTheScriptsTheyLoad()
    {
        using var client = await program.SignedInClient();
        foreach (var path in new[] { "js/jquery.js", "js/jquery-1.7.1.js", "js/jquery1.42.min.js", "jscript/jquery-1.4.2.js", "js/jquery-1.11.0.js",
            "editer/jquery.js", "Res/js/common/jquery-1.7.2.min.js" })
            Assert.Contains("jQuery JavaScript Library", await client.GetStringAsync(path));
    }
}
