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
}
