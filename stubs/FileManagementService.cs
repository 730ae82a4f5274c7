// Stand-in for the GALREVAN.FileManagementService package: only the members this library uses.
using GALREVAN.FileManagementService.Entities;
using GALREVAN.SearchService.Business;
using GALREVAN.SearchService.Entities;

namespace GALREVAN.FileManagementService.Entities
{
    public class NodeEntity
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public List<NodeMetadataEntity> MetadataContentObj { get; set; }
        public List<NodeMetadataEntity> MetadataObj { get; set; }
        public List<NodeLabelEntity> LabelsObjs { get; set; }
    }

    public class NodeMetadataEntity
    {
        public string FieldValues { get; set; }
    }

    public class NodeLabelEntity
    {
        public string ObjectCode { get; set; }
        public string ObjectName { get; set; }
    }
}

namespace GALREVAN.FileManagementService.Business.SearchServices
{
    public class NodeSearchDocumentConverter(
        ISearchDocumentBuilder<NodeEntity> searchDocumentBuilder,
        ISearchObjectGetterService<NodeEntity> searchObjectGetterService) : ISearchDocumentConverter<NodeEntity>
    {
        public async Task<SearchDocumentResponseModel> Convert(string id)
        {
            var node = await searchObjectGetterService.Get(id);
            var document = searchDocumentBuilder.Build(node);
            document.SearchKeyword = await BuildSearchKeyword(document, node);
            return document;
        }

        // The builder's keyword, unchanged.
        protected virtual Task<string> BuildSearchKeyword(SearchDocumentResponseModel document, NodeEntity item) =>
            Task.FromResult(document.SearchKeyword);
    }
}
