/*
 * Registers one shared converter that callers resolving ISearchDocumentConverter<NodeEntity> get
 * for turning NodeEntity values into search documents.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.IndexedFileService.Business.SearchServices;
using GALREVAN.SearchService.Business;

namespace GALREVAN.IndexedFileService.Business;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection RegisterChatGptKeywordGeneratorComponents(this IServiceCollection services,
        IConfiguration configuration)
    {
        // When this interface is already registered, resolving a single instance yields this later
        // registration.
        services.AddSingleton<ISearchDocumentConverter<NodeEntity>, NodeChatGptIntegrationSearchDocumentConverter>();
        return services;
    }
}
