/*
 * Renders a grid of records showing article code, description, supplier article, a four-decimal
 * price and start and end dates, with a loading overlay, a delete confirmation popup and a popup
 * form for editing. The base class copies the RootModel parameter into the injected controller,
 * then awaits InitGridAsync, and disposes the controller along with the component. The derived
 * class builds the render tree by hand and reads all state from the controller on each render: the
 * loading flag, popup visibility, data source, keys and permission checks. Button clicks go to
 * controller methods, and the form's closing callback returns control to the controller.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdFormPlugin.Controllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Components;
/// <summary>
/// Keeps the lifecycle work (initialising and disposing the controller) apart from the hand-written
/// render tree in the derived class.
/// </summary>
public class ProveidorPreuEspecialGridBase : ComponentBase, IDisposable
{
    /// <summary>
    /// Holds every value the render tree reads, so the markup only reflects controller state.
    /// </summary>
    [Inject]
    public IProveidorPreuEspecialGridController Controller { get; set; } = default!;

    /// <summary>
    /// Passed to the controller only once, in OnInitializedAsync; OnParametersSet is not
    /// overridden, so a later parameter change does not reach the controller.
    /// </summary>
    [Parameter]
    public ProveidorRootModel RootModel { get; set; } = default!;

    protected override async Task OnInitializedAsync()
    {
        await base.OnInitializedAsync();
        // Assigned before InitGridAsync so the model is already set on the controller when the
        // grid is initialised.
        Controller.RootModel = RootModel;
        await Controller.InitGridAsync();
    }

    /// <summary>
    /// Disposing the component also disposes the controller, so this component acts as the
    /// controller's owner; the null-conditional skips disposal when no controller was set.
    /// </summary>
    public void Dispose() => Controller?.Dispose();
}

public class ProveidorPreuEspecialGrid : ProveidorPreuEspecialGridBase
{
    //Spinner/Loader
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With no controller nothing is rendered, since every parameter below is read from it.
        if (Controller != null)
        {
            // The loading panel wraps the whole grid as its ChildContent, so the overlay covers
            // the grid while IsLoadingGrid is true.
            builder.OpenComponent<DxLoadingPanel>(0);
            builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
            builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
            builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderGridModel);
            builder.CloseComponent();

            // The delete popup stays in the tree at all times and is shown or hidden only through
            // its Visible flag.
            builder.OpenComponent<AdsDeleteMessagePopup>(5);
            builder.AddComponentParameter(6, "Visible", Controller.MostrarEliminarModelPopupVisible);
            builder.AddComponentParameter(7, "HeaderText", Controller.BuscarTrad("Eliminar"));
            builder.AddComponentParameter(8, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
            builder.AddComponentParameter(9, "PrimaryText", Controller.BuscarTrad("Si"));
            builder.AddComponentParameter(10, "SecondaryText", Controller.BuscarTrad("No"));
            // Creating the callbacks with this as receiver makes Blazor re-render this component
            // after the controller's handler completes, so a changed visibility flag is picked up.
            builder.AddComponentParameter(11, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
            builder.AddComponentParameter(12, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
            builder.CloseComponent();
        }
    }

    private void RenderGridModel(RenderTreeBuilder builder)
    {
        // A vertical stack holds the grid and, when open, the popup form below it.
        builder.OpenComponent<DxStackLayout>(0);
        builder.AddComponentParameter(1, "CssClass", "w-100");
        builder.AddComponentParameter(2, "Orientation", Orientation.Vertical);
        builder.AddAttribute(3, "Items", (RenderFragment)RenderItems);
        builder.CloseComponent();
    }

    private void RenderItems(RenderTreeBuilder builder)
    {
        //Grid
        builder.OpenComponent<AdsGrid>(0);
        builder.AddComponentParameter(1, "Data", Controller.DataSource);
        builder.AddComponentParameter(2, "KeyFieldNames", Controller.KeyFieldNames);
        builder.AddComponentParameter(3, "CssClass", "mt-1");
        builder.AddAttribute(4, "Columns", (RenderFragment)RenderColumns);
        // GridRef is filled in only after the grid has rendered, so it is null during the first
        // render pass.
        builder.AddComponentReferenceCapture(5, value => Controller.GridRef = (AdsGrid)value);
        builder.CloseComponent();

        //PopupForm
        if (Controller.ShowPopupForm)
        {
            // The form exists in the tree only while ShowPopupForm is true; when the flag turns
            // false Blazor removes and disposes the form instance, so each opening builds a new
            // one.
            builder.OpenComponent<ProveidorPreuEspecialForm>(6);
            builder.AddComponentParameter(7, "RootModel", Controller.RootModel);
            builder.AddComponentParameter(8, "ProveidorPreuEspecialPkeys", Controller.ProveidorPreuEspecialPkeys);
            builder.AddComponentParameter(9, "PopupFormAction", Controller.PopupFormAction);
            // The controller's closing handler is expected to clear ShowPopupForm; the receiver
            // this triggers the re-render that removes the form.
            builder.AddComponentParameter(10, "OnFormIsClosing", EventCallback.Factory.Create(this, Controller.PopupFormIsClosedAsync));
            builder.CloseComponent();
        }
    }

    private void RenderColumns(RenderTreeBuilder builder)
    {
        //Botons dins la columna de la capcelera
        builder.OpenComponent<DxGridCommandColumn>(0);
        // A fixed width sized for up to three icon buttons per row.
        builder.AddComponentParameter(1, "Width", "120px");
        builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)RenderHeaderTemplate);
        builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)RenderCellDisplayTemplate);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(4);
        builder.AddComponentParameter(5, "Caption", Controller.BuscarTrad("Article"));
        builder.AddComponentParameter(6, "FieldName", "CodiArticle");
        builder.AddComponentParameter(7, "Width", "100px");
        // The grid starts sorted by article code, ascending.
        builder.AddComponentParameter(8, "SortIndex", 0);
        builder.AddComponentParameter(9, "SortOrder", GridColumnSortOrder.Ascending);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(10);
        builder.AddComponentParameter(11, "Caption", Controller.BuscarTrad("Descripcio"));
        builder.AddComponentParameter(12, "FieldName", "Descripcio");
        // A width of 100% lets the description column take the space left by the fixed-width
        // columns.
        builder.AddComponentParameter(13, "Width", "100%");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(14);
        builder.AddComponentParameter(15, "Caption", Controller.BuscarTrad("Article prov."));
        builder.AddComponentParameter(16, "FieldName", "ArticleProveidor");
        builder.AddComponentParameter(17, "Width", "200px");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(18);
        builder.AddComponentParameter(19, "Caption", Controller.BuscarTrad("Preu"));
        builder.AddComponentParameter(20, "FieldName", "Preu");
        builder.AddComponentParameter(21, "Width", "100px");
        // The n4 format shows four decimals, so a price of 12.5 displays as 12.5000, with
        // culture-specific separators.
        builder.AddComponentParameter(22, "DisplayFormat", "n4");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(23);
        builder.AddComponentParameter(24, "Caption", Controller.BuscarTrad("Data. Ini."));
        builder.AddComponentParameter(25, "FieldName", "Dataini");
        builder.AddComponentParameter(26, "Width", "100px");
        // Only the date part is shown, day first.
        builder.AddComponentParameter(27, "DisplayFormat", "dd/MM/yyyy");
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(28);
        builder.AddComponentParameter(29, "Caption", Controller.BuscarTrad("Data. Fin."));
        builder.AddComponentParameter(30, "FieldName", "Datafin");
        builder.AddComponentParameter(31, "Width", "100px");
        builder.AddComponentParameter(32, "DisplayFormat", "dd/MM/yyyy");
        builder.CloseComponent();
    }

    /// <summary>
    /// Each fragment has its own sequence numbering, so numbers restart at 0 here; the New button
    /// appears only when CanAltaRecord returns true.
    /// </summary>
    private RenderFragment RenderHeaderTemplate(GridCommandColumnHeaderTemplateContext context) => builder =>
    {
        if (Controller.CanAltaRecord())
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "name", "tt-new-model");
            // The click awaits AltaModelAsync; because the receiver is this, the component
            // re-renders after it completes, for example to show the form.
            builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.AltaModelAsync()));
            builder.AddComponentParameter(3, "title", Controller.BuscarTrad("Nou"));
            builder.AddComponentParameter(4, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(5, "IconCssClass", "fa-solid fa-plus ads-icon");
            builder.CloseComponent();
        }
    };

    //Icons dins de cada row
    private RenderFragment RenderCellDisplayTemplate(GridCommandColumnCellDisplayTemplateContext context) => builder =>
    {
        // Permissions are checked per cell render, and context.DataItem passes the row's record to
        // the chosen controller action.
        if (Controller.CanModificarRecord())
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "name", "tt-edit-model");
            builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ModificarModelAsync(context.DataItem)));
            builder.AddComponentParameter(3, "title", Controller.BuscarTrad("Editar"));
            builder.AddComponentParameter(4, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(5, "IconCssClass", "fa-solid fa-pen ads-icon");
            builder.CloseComponent();
        }
        // The sequence numbers stay fixed even when an earlier button is skipped, so Blazor's diff
        // still matches each button to its own frame.
        if (Controller.CanClonarRecord())
        {
            builder.OpenComponent<DxButton>(6);
            builder.AddComponentParameter(7, "name", "tt-clone-model");
            builder.AddComponentParameter(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.ClonarModelAsync(context.DataItem)));
            builder.AddComponentParameter(9, "title", Controller.BuscarTrad("Clonar"));
            builder.AddComponentParameter(10, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(11, "IconCssClass", "fa-solid fa-clone ads-icon");
            builder.CloseComponent();
        }
        // Delete only starts the flow here; the confirmation popup's Accept and Reject callbacks
        // finish it.
        if (Controller.CanEliminarRecord())
        {
            builder.OpenComponent<DxButton>(12);
            builder.AddComponentParameter(13, "name", "tt-delete-model");
            builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Controller.EliminarModelAsync(context.DataItem)));
            builder.AddComponentParameter(15, "title", Controller.BuscarTrad("Eliminar"));
            builder.AddComponentParameter(16, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(17, "IconCssClass", "fa-solid fa-trash ads-icon");
            builder.CloseComponent();
        }
    };
}
