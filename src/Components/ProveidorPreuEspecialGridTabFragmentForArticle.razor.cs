/*
 * Builds, by hand, the render tree for a grid of supplier price rows: supplier code and name,
 * supplier article, price, unit discount, two percentage discounts, and start and end dates. Every
 * value, flag, callback and translated caption comes from the inherited Controller, so this class
 * holds no state of its own. The grid sits inside a horizontal stack layout, and that layout sits
 * inside a loading panel. The grid's reference is handed back to the Controller after it renders.
 * The Controller's ShowPopupForm flag decides whether an edit form is rendered next to the grid,
 * and that form reports back through PopupFormIsClosedAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using MyApp.Common.Enums;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.BlazorComponents;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public class ProveidorPreuEspecialGridTabFragmentForArticle : ProveidorPreuEspecialGridTabFragmentForArticleBase
{
    /// <summary>
    /// The integer passed with each Open, Add and Close call is a sequence number that Blazor's
    /// diffing uses to match frames between renders. Keep each one a constant literal that rises in
    /// source order, and give new frames new numbers rather than renumbering existing ones.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        // Until a Controller is assigned the component renders nothing at all, so every Controller
        // access below can assume it is non-null.
        if (Controller != null)
        {
            builder.OpenComponent<DevExpress.Blazor.DxLoadingPanel>(0);
            // While IsLoadingGrid is true the panel overlays its child content. The grid stays in
            // the tree, so its reference and state survive a reload.
            builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
            builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
            builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((panelBuilder) => {
                panelBuilder.OpenComponent<DevExpress.Blazor.DxStackLayout>(5);
                panelBuilder.AddComponentParameter(6, "CssClass", "w-100");
                panelBuilder.AddComponentParameter(7, "Orientation", DevExpress.Blazor.Orientation.Horizontal);
                panelBuilder.AddAttribute(8, "Items", (Microsoft.AspNetCore.Components.RenderFragment)((itemsBuilder) => {
                    itemsBuilder.OpenComponent<MyApp.BlazorComponents.AdsGrid>(9);
                    // KeyFieldNames tells the grid how to identify rows. The edit button further
                    // down passes the row's DataItem back to the Controller, so the key fields and
                    // the data items must describe the same record type.
                    itemsBuilder.AddComponentParameter(10, "Data", Controller.DataSource);
                    itemsBuilder.AddComponentParameter(11, "KeyFieldNames", Controller.KeyFieldNames);
                    itemsBuilder.AddComponentParameter(12, "CssClass", "mt-1");
                    itemsBuilder.AddAttribute(13, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((columnsBuilder) => {
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridCommandColumn>(14);
                        columnsBuilder.AddComponentParameter(15, "Width", "120px");
                        // The command column's built-in New button is turned off, and the cell
                        // template below replaces the default per-row buttons, so this column
                        // shows at most an edit button.
                        columnsBuilder.AddComponentParameter(16, "NewButtonVisible", false);
                        // The template runs once for each row. The lambda captures that row's
                        // context, so each button's click acts on its own row's DataItem.
                        columnsBuilder.AddAttribute(17, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>)(context => (cellBuilder) =>
                        {
                            // This permission check runs again on every render. If the
                            // Controller's answer changes, the edit buttons appear or vanish on
                            // the next render.
                            if (Controller.CanModificarRecord())
                            {
                                cellBuilder.OpenComponent<DevExpress.Blazor.DxButton>(18);
                                cellBuilder.AddComponentParameter(19, "name", "tt-edit-model");
                                // Because the callback is created with this as its receiver,
                                // Blazor re-renders this component when ModificarModelAsync
                                // finishes. That re-render lets a ShowPopupForm the Controller has
                                // just set take effect.
                                cellBuilder.AddComponentParameter(20, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => { await Controller.ModificarModelAsync(context.DataItem);} ));
                                cellBuilder.AddComponentParameter(21, "title", Controller.BuscarTrad("Editar"));
                                cellBuilder.AddComponentParameter(22, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Primary);
                                cellBuilder.AddComponentParameter(23, "IconCssClass", "fa-solid fa-pen ads-icon");
                                cellBuilder.CloseComponent();
                            }
                        }
                        ));
                        columnsBuilder.CloseComponent();
                        // Whitespace-only markup between columns. It has no effect on layout, but
                        // it uses up sequence numbers.
                        columnsBuilder.AddMarkupContent(24, "\r\n\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(25);
                        columnsBuilder.AddComponentParameter(26, "Caption", Controller.BuscarTrad("Proveïdor"));
                        columnsBuilder.AddComponentParameter(27, "FieldName", "CodiProveidor");
                        columnsBuilder.AddComponentParameter(28, "Width", "20%");
                        // This column gives the grid its initial sort: rows come ordered by
                        // supplier code ascending, and no other column sets a SortIndex.
                        columnsBuilder.AddComponentParameter(29, "SortIndex", 0);
                        columnsBuilder.AddComponentParameter(30, "SortOrder", DevExpress.Blazor.GridColumnSortOrder.Ascending);
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(31, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(32);
                        columnsBuilder.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Nom"));
                        columnsBuilder.AddComponentParameter(34, "FieldName", "NomProveidor");
                        columnsBuilder.AddComponentParameter(35, "Width", "50%");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(36, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(37);
                        columnsBuilder.AddComponentParameter(38, "Caption", Controller.BuscarTrad("Article prov."));
                        columnsBuilder.AddComponentParameter(39, "FieldName", "ArticleProveidor");
                        columnsBuilder.AddComponentParameter(40, "Width", "50%");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(41, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(42);
                        columnsBuilder.AddComponentParameter(43, "Caption", Controller.BuscarTrad("Preu"));
                        columnsBuilder.AddComponentParameter(44, "FieldName", "Preu");
                        columnsBuilder.AddComponentParameter(45, "Width", "20%");
                        // The n4 format shows four decimal places; for example, 12.5 is shown as
                        // 12.5000. The decimal separator follows the current culture.
                        columnsBuilder.AddComponentParameter(46, "DisplayFormat", "n4");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(47, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(48);
                        columnsBuilder.AddComponentParameter(49, "Caption", Controller.BuscarTrad("Dte. unit."));
                        columnsBuilder.AddComponentParameter(50, "FieldName", "DescompteUnitari");
                        columnsBuilder.AddComponentParameter(51, "Width", "20%");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(52, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(53);
                        columnsBuilder.AddComponentParameter(54, "Caption", Controller.BuscarTrad("% Dte. 1"));
                        columnsBuilder.AddComponentParameter(55, "FieldName", "PercentDescompte1");
                        columnsBuilder.AddComponentParameter(56, "Width", "20%");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(57, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(58);
                        columnsBuilder.AddComponentParameter(59, "Caption", Controller.BuscarTrad("% Dte. 2"));
                        columnsBuilder.AddComponentParameter(60, "FieldName", "PercentDescompte2");
                        columnsBuilder.AddComponentParameter(61, "Width", "20%");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(62, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(63);
                        columnsBuilder.AddComponentParameter(64, "Caption", Controller.BuscarTrad("Data. ini."));
                        columnsBuilder.AddComponentParameter(65, "FieldName", "Dataini");
                        columnsBuilder.AddComponentParameter(66, "Width", "20%");
                        // The date is shown day first with a four-digit year. For example, 5 March
                        // 2024 appears as 05/03/2024, with the separator depending on the culture.
                        columnsBuilder.AddComponentParameter(67, "DisplayFormat", "dd/MM/yyyy");
                        columnsBuilder.CloseComponent();
                        columnsBuilder.AddMarkupContent(68, "\r\n                        ");
                        columnsBuilder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(69);
                        columnsBuilder.AddComponentParameter(70, "Caption", Controller.BuscarTrad("Data. fin."));
                        columnsBuilder.AddComponentParameter(71, "FieldName", "Datafin");
                        columnsBuilder.AddComponentParameter(72, "Width", "20%");
                        columnsBuilder.AddComponentParameter(73, "DisplayFormat", "dd/MM/yyyy");
                        columnsBuilder.CloseComponent();
                    }
                    ));
                    // The capture runs when the grid instance is created, so GridRef stays unset
                    // during the first render pass. Controller code that calls grid methods has to
                    // wait until after rendering.
                    itemsBuilder.AddComponentReferenceCapture(74, (value) => {
                        Controller.GridRef = (AdsGrid)value;
                    }
                    );
                    itemsBuilder.CloseComponent();
                    // The form exists in the tree only while this flag is true. Clearing the flag
                    // disposes the form, and setting it again creates a fresh instance with the
                    // current parameters.
                    if (Controller.ShowPopupForm)
                    {
                        itemsBuilder.OpenComponent<global::MyApp.Proveidors.StdFormPlugin.Components.ProveidorPreuEspecialForm>(75);
                        itemsBuilder.AddComponentParameter(76, "RootModel", Controller.RootModel);
                        // RootModel, the primary keys and PopupFormAction together tell the form
                        // which record to work on and in which mode. The Controller is expected to
                        // set all three before it raises ShowPopupForm.
                        itemsBuilder.AddComponentParameter(77, "ProveidorPreuEspecialPkeys", Controller.ProveidorPreuEspecialPkeys);
                        itemsBuilder.AddComponentParameter(78, "PopupFormAction", Controller.PopupFormAction);
                        // The closing callback is also created with this as its receiver, so once
                        // PopupFormIsClosedAsync completes, this component re-renders and picks up
                        // any changes to ShowPopupForm or the data source.
                        itemsBuilder.AddComponentParameter(79, "OnFormIsClosing", EventCallback.Factory.Create(this, Controller.PopupFormIsClosedAsync));
                        itemsBuilder.CloseComponent();
                    }
                }
                ));
                panelBuilder.CloseComponent();
            }
            ));
            builder.CloseComponent();
        }
    }
}
