/*
 * Decides on first load whether the supplier form adds, updates or clones a record. It chooses
 * from the route Id and an optional clone query value.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.WebUtilities;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdSharedPlugin.State;

namespace MyApp.Proveidors.StdFormPlugin.Pages;

public class ProveidorFormViewBase : ComponentBase
{
    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;
    [Inject]
    public IProveidorGridPageState PageStatus { get; set; } = default!;
    [Parameter]
    public Guid Id { get; set; }
    public FormAction FormAction { get; set; }

    public bool Skeleton = false;

    /// <summary>
    /// An empty Id means a new record, as on the /proveidor_form/ route with no guid. Otherwise the
    /// query string of the current address is read.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();

        if (Guid.Empty == Id)
        {
            // Alta
            FormAction = FormAction.Add;

        }
        else
        {
            var url = NavigationManager.ToAbsoluteUri(NavigationManager.Uri);

            // For example, /proveidor_form/{guid}?clone=true gives Clone and clone=false gives
            // Update. Text that Convert.ToBoolean cannot read, such as clone=yes, throws
            // FormatException.
            if (QueryHelpers.ParseQuery(url.Query).TryGetValue("clone", out var _clone))
            {
                // Clonar
                FormAction = Convert.ToBoolean((string?)_clone) ? FormAction.Clone : FormAction.Update;
            } else
            {
                // Modificacio
                FormAction = FormAction.Update;
            }

        }
    }
}




[Route("/proveidor_form/")]
[Route("/proveidor_form/{Id:guid}")]
[Authorize(Roles = "Admin,User,Administracio")]
public partial class ProveidorFormView : ProveidorFormViewBase
{
}
