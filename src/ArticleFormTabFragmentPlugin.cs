/*
 * Exposes article form tabs as Blazor render fragments. The general tab list is always empty. The
 * special-price call returns one fragment that renders the supplier special-price grid for the
 * given article id.
 */
using MyApp.FormTabPlugin.Abstractions;
using MyApp.Proveidors.StdFormPlugin.Components;
using Microsoft.AspNetCore.Components;

namespace MyApp.Proveidors.StdFormPlugin
{

    /// <summary>
    /// Form tab plugin that supplies the supplier special price tab for articles.
    /// </summary>
    public class ArticleFormTabFragmentPlugin : IArticleProveidorPreuEspecialFormTabPlugin
    {

        /// <summary>
        /// Runs synchronously; awaiting the completed task only satisfies the async signature.
        /// </summary>
        public async Task<IReadOnlyList<RenderFragment>> GetFormTabItemsAsync()
        {
            await Task.CompletedTask;
            var res = new List<RenderFragment>().AsReadOnly();

            return res;
        }
        public async Task<IReadOnlyList<RenderFragment>> GetProveidorPreuEspecialTabItemsAsync(Guid idArticle)
        {
            // The lambda captures idArticle, so the fragment stays tied to the article passed in.
            // Sequence numbers 0 and 1 are fixed frame positions that the renderer uses when
            // diffing.
            RenderFragment result = (_) =>
            {
                _.OpenComponent<ProveidorPreuEspecialGridTabFragmentForArticle>(0);
                _.AddAttribute(1, "IdArticle", idArticle);
                _.CloseComponent();
            };

            await Task.CompletedTask;
            var res = new List<RenderFragment>() { result }.AsReadOnly();

            return res;
        }
    }

}
