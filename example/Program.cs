// Example host: plays a search service's part for the nodes of a JSON file.
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.IndexedFileService.Business;
using GALREVAN.SearchService.Business;
using GALREVAN.SearchService.Entities;

var configuration = new ConfigurationBuilder().AddEnvironmentVariables().Build();
var nodes = JsonSerializer.Deserialize<List<NodeEntity>>(File.ReadAllText(args[0]));
var host = new FileHost(nodes);
var converter = new ServiceCollection()
    .AddSingleton<IConfiguration>(configuration)
    .AddSingleton<ISearchDocumentBuilder<NodeEntity>>(host)
    .AddSingleton<ISearchObjectGetterService<NodeEntity>>(host)
    .RegisterChatGptKeywordGeneratorComponents(configuration)
    .BuildServiceProvider()
    .GetRequiredService<ISearchDocumentConverter<NodeEntity>>();

foreach (var node in nodes)
{
    var document = await converter.Convert(node.Id);
    Console.WriteLine($"{document.Id}: {document.SearchKeyword}");
}

// Finds a node of the file by id; the base keyword is its name.
class FileHost(List<NodeEntity> nodes) : ISearchObjectGetterService<NodeEntity>, ISearchDocumentBuilder<NodeEntity>
{
    public Task<NodeEntity> Get(string id) => Task.FromResult(nodes.First(node => node.Id == id));
    public SearchDocumentResponseModel Build(NodeEntity item) => new() { Id = item.Id, SearchKeyword = item.Name };
}
