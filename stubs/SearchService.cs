// Stand-in for the GALREVAN.SearchService package: only the members this library uses.
namespace GALREVAN.SearchService.Entities
{
    public class SearchDocumentResponseModel
    {
        public string Id { get; set; }
        public string SearchKeyword { get; set; }
    }
}

namespace GALREVAN.SearchService.Business
{
    using GALREVAN.SearchService.Entities;

    public interface ISearchDocumentConverter<T>
    {
        Task<SearchDocumentResponseModel> Convert(string id);
    }

    public interface ISearchDocumentBuilder<T>
    {
        SearchDocumentResponseModel Build(T item);
    }

    public interface ISearchObjectGetterService<T>
    {
        Task<T> Get(string id);
    }
}
