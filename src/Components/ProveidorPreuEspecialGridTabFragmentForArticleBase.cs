/*
 * Code-behind of the special-prices grid tab on the article page. It copies its IdArticle
 * parameter into the controller before calling InitGridAsync, which reads that property to load
 * the rows.
 */
using Microsoft.AspNetCore.Components;
using MyApp.Proveidors.StdFormPlugin.Controllers;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public class ProveidorPreuEspecialGridTabFragmentForArticleBase : ComponentBase, IDisposable
{
    [Inject]
    public IProveidorPreuEspecialGridTabController Controller { get; set; } = default!;

    [Parameter]
    public Guid IdArticle { get; set; }

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        Controller.IdArticle = IdArticle;
        await Controller.InitGridAsync();
    }

    public void Dispose() => Controller?.Dispose();
}
