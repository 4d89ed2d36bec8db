#pragma warning disable IDE0005 // Using directive is unnecessary
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
#pragma warning restore IDE0005 // Using directive is unnecessary
using MyApp.BlazorComponents;
using DevExpress.Blazor;
using Blazored.Toast;
namespace MyApp.Proveidors.StdFormPlugin
{
    /// <summary>
    /// Derives from ComponentBase but renders nothing, because BuildRenderTree is empty.
    /// </summary>
    public class _Imports : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
        }
    }
}
