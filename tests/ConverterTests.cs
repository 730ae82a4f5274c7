/*
 * Checks the converter that RegisterChatGptKeywordGeneratorComponents registers, using one fake
 * host as both object getter and document builder for a single node. Register passes the key in
 * through an in-memory configuration, and Convert resolves the converter and runs it on the node's
 * id. The tests cover the converter's type and lifetime, the keyword built from the node's parts,
 * and the fallback to the builder's keyword.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.IndexedFileService.Business;
using GALREVAN.IndexedFileService.Business.SearchServices;
using GALREVAN.SearchService.Business;
using GALREVAN.SearchService.Entities;
using Xunit;

public class ConverterTests
{
    /// <summary>
    /// Ten characters long; the short key in the theory below has nine.
    /// </summary>
    private const string Key = "0123456789";

    private class Host(NodeEntity node) : ISearchObjectGetterService<NodeEntity>, ISearchDocumentBuilder<NodeEntity>
    {
        /// <summary>
        /// Gives null for any other id, so the converter finds the node only when asked for the
        /// node's own id.
        /// </summary>
        public Task<NodeEntity> Get(string id) => Task.FromResult(id == node.Id ? node : null);
        /// <summary>
        /// Ignores the node and sets no Id, so "base" in a result means the builder's keyword came
        /// through unchanged.
        /// </summary>
        public SearchDocumentResponseModel Build(NodeEntity item) => new() { SearchKeyword = "base" };
    }

    private static ServiceProvider Register(string key, NodeEntity node)
    {
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["OpenAiIntegration:ApiKey"] = key })
            .Build();
        var host = new Host(node);
        return new ServiceCollection()
            .AddSingleton<IConfiguration>(configuration)
            .AddSingleton<ISearchDocumentBuilder<NodeEntity>>(host)
            .AddSingleton<ISearchObjectGetterService<NodeEntity>>(host)
            .RegisterChatGptKeywordGeneratorComponents(configuration)
            .BuildServiceProvider();
    }

    private static Task<SearchDocumentResponseModel> Convert(string key, NodeEntity node) =>
        Register(key, node).GetRequiredService<ISearchDocumentConverter<NodeEntity>>().Convert(node.Id);

    private static NodeEntity Node() => new()
    {
        Id = "n1",
        Code = "C1",
        Name = "Node",
        Content = " <p>a\nb&#160;c</p> ",
        MetadataContentObj = [new() { FieldValues = "m1" }],
        MetadataObj = [new() { FieldValues = "x" }],
        LabelsObjs = [new() { ObjectCode = "L1", ObjectName = "Label" }],
    };

    [Fact]
    public void RegistrationGivesOneSharedConverter()
    {
        var provider = Register(Key, Node());
        var first = provider.GetRequiredService<ISearchDocumentConverter<NodeEntity>>();
        Assert.IsType<NodeChatGptIntegrationSearchDocumentConverter>(first);
        Assert.Same(first, provider.GetRequiredService<ISearchDocumentConverter<NodeEntity>>());
    }

    [Fact]
    public async Task KeyBuildsKeywordFromAllParts()
    {
        // The expected text has the content's tags stripped, its newline turned into ". ", its
        // &#160; turned into a space and its outer spaces trimmed.
        Assert.Equal("C1,Node,a. b c  m1 L1 Label  x", (await Convert(Key, Node())).SearchKeyword);
    }

    [Fact]
    public async Task NoLabelsNorContentMetadataStopsAfterContent()
    {
        var node = Node();
        node.Code = null;
        node.LabelsObjs = null;
        node.MetadataContentObj = [];
        // A null code is left out together with its comma. With no labels and no content metadata,
        // nothing follows the content, not even the metadata value x.
        Assert.Equal("Node,a. b c", (await Convert(Key, node)).SearchKeyword);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("012345678")]
    public async Task MissingOrShortKeyKeepsBaseKeyword(string key)
    {
        // A null key and a nine-character key both keep the builder's keyword.
        Assert.Equal("base", (await Convert(key, Node())).SearchKeyword);
    }
}
