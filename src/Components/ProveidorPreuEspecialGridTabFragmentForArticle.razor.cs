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
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (Controller != null)
        {
            __builder.OpenComponent<DevExpress.Blazor.DxLoadingPanel>(0);
            __builder.AddComponentParameter(1, "Visible", (bool)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).IsLoadingGrid));
            __builder.AddComponentParameter(2, "Text", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Carregant...")));
            __builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<DevExpress.Blazor.DxStackLayout>(5);
                __builder2.AddComponentParameter(6, "CssClass", "w-100");
                __builder2.AddComponentParameter(7, "Orientation", (DevExpress.Blazor.Orientation)(DevExpress.Blazor.Orientation.Horizontal));
                __builder2.AddAttribute(8, "Items", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MyApp.BlazorComponents.AdsGrid>(9);
                    __builder3.AddComponentParameter(10, "Data", (object)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).DataSource!));
                    __builder3.AddComponentParameter(11, "KeyFieldNames", (System.Collections.Generic.IReadOnlyList<string>)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).KeyFieldNames!));
                    __builder3.AddComponentParameter(12, "CssClass", "mt-1");
                    __builder3.AddAttribute(13, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridCommandColumn>(14);
                        __builder4.AddComponentParameter(15, "Width", "120px");
                        __builder4.AddComponentParameter(16, "NewButtonVisible", (bool)(false));
                        __builder4.AddAttribute(17, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>)(context => (__builder5) =>
                        {
                            if ((((global::MyApp.BlazorServer.Abstractions.ViewControllers.IModificarGridController)(Controller)).CanModificarRecord()))
                            {
                                __builder5.OpenComponent<DevExpress.Blazor.DxButton>(18);
                                __builder5.AddComponentParameter(19, "name", "tt-edit-model");
                                __builder5.AddComponentParameter(20, "Click", (EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>)EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => { await ((global::MyApp.BlazorServer.Abstractions.ViewControllers.IModificarGridController)(Controller)).ModificarModelAsync(context.DataItem);} ));
                                __builder5.AddComponentParameter(21, "title", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Editar")));
                                __builder5.AddComponentParameter(22, "RenderStyle", (DevExpress.Blazor.ButtonRenderStyle)(DevExpress.Blazor.ButtonRenderStyle.Primary));
                                __builder5.AddComponentParameter(23, "IconCssClass", "fa-solid fa-pen ads-icon");
                                __builder5.CloseComponent();
                            }
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(24, "\r\n\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(25);
                        __builder4.AddComponentParameter(26, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Proveïdor")));
                        __builder4.AddComponentParameter(27, "FieldName", "CodiProveidor");
                        __builder4.AddComponentParameter(28, "Width", "20%");
                        __builder4.AddComponentParameter(29, "SortIndex", (int)(0));
                        __builder4.AddComponentParameter(30, "SortOrder", (DevExpress.Blazor.GridColumnSortOrder)(DevExpress.Blazor.GridColumnSortOrder.Ascending));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(31, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(32);
                        __builder4.AddComponentParameter(33, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Nom")));
                        __builder4.AddComponentParameter(34, "FieldName", "NomProveidor");
                        __builder4.AddComponentParameter(35, "Width", "50%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(36, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(37);
                        __builder4.AddComponentParameter(38, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Article prov.")));
                        __builder4.AddComponentParameter(39, "FieldName", "ArticleProveidor");
                        __builder4.AddComponentParameter(40, "Width", "50%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(41, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(42);
                        __builder4.AddComponentParameter(43, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Preu")));
                        __builder4.AddComponentParameter(44, "FieldName", "Preu");
                        __builder4.AddComponentParameter(45, "Width", "20%");
                        __builder4.AddComponentParameter(46, "DisplayFormat", "n4");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(47, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(48);
                        __builder4.AddComponentParameter(49, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Dte. unit.")));
                        __builder4.AddComponentParameter(50, "FieldName", "DescompteUnitari");
                        __builder4.AddComponentParameter(51, "Width", "20%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(52, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(53);
                        __builder4.AddComponentParameter(54, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("% Dte. 1")));
                        __builder4.AddComponentParameter(55, "FieldName", "PercentDescompte1");
                        __builder4.AddComponentParameter(56, "Width", "20%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(57, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(58);
                        __builder4.AddComponentParameter(59, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("% Dte. 2")));
                        __builder4.AddComponentParameter(60, "FieldName", "PercentDescompte2");
                        __builder4.AddComponentParameter(61, "Width", "20%");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(62, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(63);
                        __builder4.AddComponentParameter(64, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Data. ini.")));
                        __builder4.AddComponentParameter(65, "FieldName", "Dataini");
                        __builder4.AddComponentParameter(66, "Width", "20%");
                        __builder4.AddComponentParameter(67, "DisplayFormat", "dd/MM/yyyy");
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(68, "\r\n                        ");
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(69);
                        __builder4.AddComponentParameter(70, "Caption", (string)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).BuscarTrad("Data. fin.")));
                        __builder4.AddComponentParameter(71, "FieldName", "Datafin");
                        __builder4.AddComponentParameter(72, "Width", "20%");
                        __builder4.AddComponentParameter(73, "DisplayFormat", "dd/MM/yyyy");
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.AddComponentReferenceCapture(74, (__value) => {
                        ((global::MyApp.BlazorServer.Abstractions.ViewControllers.IBaseGridController)(Controller)).GridRef = (DevExpress.Blazor.IGrid)(MyApp.BlazorComponents.AdsGrid)__value;
                    }
                    );
                    __builder3.CloseComponent();
                    if ((((global::MyApp.BlazorServer.Abstractions.ViewControllers.IShowPopupFormController)(Controller)).ShowPopupForm == true))
                    {
                        __builder3.OpenComponent<global::MyApp.Proveidors.StdFormPlugin.Components.ProveidorPreuEspecialForm>(75);
                        __builder3.AddComponentParameter(76, "RootModel", (global::MyApp.Proveidors.StdFormPlugin.Data.Models.ProveidorRootModel)(Controller.RootModel));
                        __builder3.AddComponentParameter(77, "ProveidorPreuEspecialPkeys", (global::MyApp.Proveidors.StdSharedPlugin.Data.Requests.ProveidorPreuEspecialPkeysReq)(Controller.ProveidorPreuEspecialPkeys));
                        __builder3.AddComponentParameter(78, "PopupFormAction", (global::MyApp.Common.Enums.FormAction)(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IShowPopupFormController)(Controller)).PopupFormAction));
                        __builder3.AddComponentParameter(79, "OnFormIsClosing", (Microsoft.AspNetCore.Components.EventCallback)(EventCallback.Factory.Create(this, new Func<Task>(((global::MyApp.BlazorServer.Abstractions.ViewControllers.IShowPopupFormController)(Controller)).PopupFormIsClosedAsync))));
                        __builder3.CloseComponent();
                    }
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
