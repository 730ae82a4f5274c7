/*
 * Builds the keyword text stored for a node's search document by overriding the base converter's
 * keyword step. When the configured OpenAI key setting is missing or shorter than ten characters,
 * the base class result is returned as is. Otherwise the text is built from the node's code, name,
 * HTML-stripped content, metadata field values and labels. The key is read once, at construction.
 */
using Microsoft.Extensions.Configuration;
using GALREVAN.FileManagementService.Business.SearchServices;
using GALREVAN.FileManagementService.Entities;
using GALREVAN.Framework.Common;
using System.Threading.Tasks;
using GALREVAN.SearchService.Business;
using GALREVAN.SearchService.Entities;
using System.Linq;

namespace GALREVAN.IndexedFileService.Business.SearchServices
{
    public class NodeChatGptIntegrationSearchDocumentConverter : NodeSearchDocumentConverter
    {
        private readonly string _openAiKey;
        public NodeChatGptIntegrationSearchDocumentConverter(
            IConfiguration configuration,
            ISearchDocumentBuilder<NodeEntity> searchDocumentBuilder,
            ISearchObjectGetterService<NodeEntity> searchObjectGetterService)
            : base(searchDocumentBuilder, searchObjectGetterService)
        {
            // Value is null when the section is absent, which the later check treats the same as
            // an empty key.
            _openAiKey = configuration.GetSection("OpenAiIntegration:ApiKey").Value;
        }

        protected override async Task<string> BuildSearchKeyword(SearchDocumentResponseModel document, NodeEntity item)
        {
            // The null-or-empty test runs first, so Length is never read on a null key.
            if (string.IsNullOrEmpty(_openAiKey) || _openAiKey.Length < 10)
            {
                return await base.BuildSearchKeyword(document, item);
            }

            // Code and Name each get a trailing comma while content gets none, e.g. code "A1",
            // name "Doc", content "Hi" gives "A1,Doc,Hi".
            var real_content = string.Empty;

            if (!string.IsNullOrWhiteSpace(item.Code))
            {
                real_content += item.Code + ",";
            }

            if (!string.IsNullOrWhiteSpace(item.Name))
            {
                real_content += item.Name + ",";
            }

            if (!string.IsNullOrWhiteSpace(item.Content))
            {
                // Each line-break character becomes ". " on its own, so a "\r\n" pair turns into
                // ". . ".
                var content = Utils.StripHTML(item.Content.Trim()).Replace("\n", ". ").Replace("\r", ". ").Replace("\t", ". ").Replace("&#160;", " ").Replace("&#58;", " ");
                real_content += content;
            }

            var others_info = string.Empty;
            var metadataObjs = item.MetadataContentObj;
            if (metadataObjs != null && metadataObjs.Any())
            {
                foreach (var metadataObj in metadataObjs)
                {
                    others_info += " " + metadataObj.FieldValues;
                }
            }

            if (item.LabelsObjs != null && item.LabelsObjs.Any())
            {
                foreach (var labelsObj in item.LabelsObjs)
                {
                    others_info += " " + labelsObj.ObjectCode + " " + labelsObj.ObjectName;
                }
            }

            // Returning here skips MetadataObj entirely, so its values are only added when
            // metadata content or labels produced text.
            if (string.IsNullOrWhiteSpace(others_info))
            {
                return real_content;
            }

            // others_info already starts with a space, so this join leaves two spaces, e.g. "Hi
            // v1".
            real_content += " " + others_info;

            var others_info_include_meta = string.Empty;
            var metadataObjs_include_meta = item.MetadataObj;
            if (metadataObjs_include_meta != null && metadataObjs_include_meta.Any())
            {
                foreach (var metadataObj in metadataObjs_include_meta)
                {
                    others_info_include_meta += " " + metadataObj.FieldValues;
                }
            }

            if (string.IsNullOrWhiteSpace(others_info_include_meta))
            {
                return real_content;
            }

            real_content += " " + others_info_include_meta;
            return real_content;
        }
    }
}
