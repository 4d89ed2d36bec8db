/*
 * Builds a Blazor popup form, by hand with a RenderTreeBuilder, for editing one special price
 * line: an article picked from a combo box, a supplier article code, a price, a unit discount, two
 * percentage discounts, and a start and end date. Every value it shows and every event it handles
 * goes through the inherited Controller. Each editor's changed-callback writes straight back into
 * Controller.EditModel. BuildRenderTree renders the edit popup plus two confirmation popups, and
 * the popup body unfolds through a chain of private render methods: loading panel, EditForm,
 * validated form layout, one tab page of editors, a toolbar and a validation flyout. Sequence
 * numbers are fixed per call site and unique across all these methods, so the renderer can match
 * frames between renders.
 */
using System;
using System.Linq.Expressions;
using Blazored.FluentValidation;
using DevExpress.Blazor;
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Navigation;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyApp.Proveidors.StdFormPlugin.Components;

/// <summary>
/// Adds no state of its own and only defines markup; all data, flags and handlers it binds to are
/// reached through Controller.
/// </summary>
public class ProveidorPreuEspecialForm : ProveidorPreuEspecialFormBase
{
    /// <summary>
    /// Renders the style block on every call, but everything else only once a controller and its
    /// edit model exist. The nested render methods are reached only through the fragments created
    /// here, so they never run without that check having passed.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
    {
        // Global style rule emitted even when the popups below are not rendered: while this
        // component is on the page, any DevExpress popup inside a modal is capped at 800px wide,
        // not only this form's popup.
        builder.AddMarkupContent(0, "<style>\r\n    .dxbl-modal > .dxbl-modal-root > .dxbl-popup {\r\n        max-width: 800px !important;\r\n    }\r\n</style>");
        // The render methods below dereference Controller.EditModel without their own null checks
        // and rely on this guard.
        if (Controller != null && Controller.EditModel != null)
        {
            builder.OpenComponent<AdsFormPopup>(1);
            builder.AddComponentParameter(2, "Visible", Controller.GetPopupVisible());
            builder.AddComponentParameter(3, "HeaderText", Controller.BuscarTrad("Línia de preu especial"));
            // Closing the popup is routed to the controller, which can react to the closing event
            // before the popup actually closes.
            builder.AddComponentParameter(4, "OnClosing", EventCallback.Factory.Create<PopupClosingEventArgs>(this, Controller.PopupClosingAsync));
            // The popup's own save hook and the EditForm's OnValidSubmit further down both call
            // HandleValidSubmitAsync, through different overloads (bool here, EditContext there).
            builder.AddComponentParameter(5, "OnSaving", EventCallback.Factory.Create<bool>(this, Controller.HandleValidSubmitAsync));
            // A method group cast to RenderFragment, so the popup body is built lazily by
            // RenderPopupBody each time the popup renders its content.
            builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderPopupBody);
            builder.CloseComponent();

            // Sequence numbers jump to 195 because 7 to 194 are taken by call sites inside the
            // nested fragments; reusing one of those numbers here would confuse the diff.
            builder.OpenComponent<AdsMessagePopup>(195);
            // Unsaved-changes confirmation; its visibility comes from GetTancarPopupVisible, and
            // answering Si or No goes to OnAcceptTancarAsync or OnRejectTancarAsync respectively.
            builder.AddComponentParameter(196, "Visible", Controller.GetTancarPopupVisible());
            builder.AddComponentParameter(197, "HeaderText", Controller.BuscarTrad("Tancar"));
            builder.AddComponentParameter(198, "BodyText", Controller.BuscarTrad("Hi han canvis sense guardar, està segur que vol sortir?"));
            builder.AddComponentParameter(199, "PrimaryText", Controller.BuscarTrad("Si"));
            builder.AddComponentParameter(200, "SecondaryText", Controller.BuscarTrad("No"));
            builder.AddComponentParameter(201, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
            builder.AddComponentParameter(202, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
            builder.CloseComponent();

            builder.OpenComponent<AdsDeleteMessagePopup>(203);
            // Delete confirmation, shown while MostrarEliminarModelPopupVisible is true; the
            // primary button accepts the deletion and the secondary one rejects it.
            builder.AddComponentParameter(204, "Visible", Controller.MostrarEliminarModelPopupVisible);
            builder.AddComponentParameter(205, "HeaderText", Controller.BuscarTrad("Eliminar"));
            builder.AddComponentParameter(206, "BodyText", Controller.BuscarTrad("Vol eliminar aquest registre?"));
            builder.AddComponentParameter(207, "PrimaryText", Controller.BuscarTrad("Si"));
            builder.AddComponentParameter(208, "SecondaryText", Controller.BuscarTrad("No"));
            builder.AddComponentParameter(209, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
            builder.AddComponentParameter(210, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps the whole form in a loading panel inside a div with a small margin, so the panel
    /// overlays exactly the form area.
    /// </summary>
    private void RenderPopupBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "m-1");
        builder.OpenComponent<DxLoadingPanel>(9);
        // Driven by IsLoadingForm, so the controller decides when the overlay appears, for example
        // while the edit model is being loaded.
        builder.AddComponentParameter(10, "Visible", Controller.IsLoadingForm);
        builder.AddComponentParameter(11, "Text", Controller.BuscarTrad("Carregant"));
        builder.AddComponentParameter(12, "CssClass", "w-100 h-75");
        // With content visibility off, the form under the panel is hidden while IsLoadingForm is
        // true rather than shown greyed out.
        builder.AddComponentParameter(13, "IsContentVisible", false);
        builder.AddAttribute(14, "ChildContent", (RenderFragment)RenderLoadingPanelBody);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Hosts the EditForm bound to the edit model; submitting it validates the model and then calls
    /// exactly one of the two submit handlers, depending on the result.
    /// </summary>
    private void RenderLoadingPanelBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(15);
        // EditForm has no name parameter, so this value is captured as an unmatched attribute and
        // ends up on the rendered form element.
        builder.AddComponentParameter(16, "name", "clientpreuespecial_form");
        builder.AddComponentParameter(17, "Model", Controller.EditModel);
        builder.AddComponentParameter(18, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
        builder.AddComponentParameter(19, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
        // The EditContext argument is ignored; the editors and the validator inside still reach
        // that context through the cascading value EditForm provides.
        builder.AddAttribute(20, "ChildContent", (RenderFragment<EditContext>)(editFormContext => RenderEditFormBody));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out three siblings inside the EditForm: the field layout, the toolbar whose Guardar
    /// button submits this form, and the validation flyout.
    /// </summary>
    private void RenderEditFormBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(21);
        builder.AddComponentParameter(22, "CaptionPosition", CaptionPosition.Horizontal);
        builder.AddComponentParameter(23, "CssClass", "w-100");
        builder.AddAttribute(24, "ChildContent", (RenderFragment)RenderFormLayoutBody);
        builder.CloseComponent();
        // Whitespace text between siblings; it has no effect on layout but keeps its own sequence
        // number.
        builder.AddMarkupContent(136, "\r\n\r\n                    ");
        builder.OpenComponent<AdsPopupToolbar>(137);
        builder.AddAttribute(138, "ChildContent", (RenderFragment)RenderToolbarItems);
        builder.CloseComponent();
        builder.AddMarkupContent(189, "\r\n\r\n                    ");
        // The flyout is opened and closed through controller state, and closing it from the UI
        // calls TancarValidationFlyout so that IsValidationFlyoutOpen can be reset.
        builder.OpenComponent<ValidationFlyout>(190);
        builder.AddComponentParameter(191, "IsOpen", Controller.IsValidationFlyoutOpen);
        builder.AddComponentParameter(192, "FlyoutIsClosed", EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
        builder.AddAttribute(193, "ChildContent", (RenderFragment)(summaryBuilder =>
        {
            // ValidationSummary lists the messages of the cascaded EditContext, so it only works
            // because it sits inside the EditForm.
            summaryBuilder.OpenComponent<ValidationSummary>(194);
            summaryBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Puts the FluentValidation validator first inside the layout, so it attaches to the
    /// EditContext before the editors' messages are needed.
    /// </summary>
    private void RenderFormLayoutBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<FluentValidationValidator>(25);
        // Turns off the library's search of assemblies for a validator of the model type, so the
        // validator has to be found another way, such as a dependency-injection registration.
        builder.AddComponentParameter(26, "DisableAssemblyScanning", true);
        builder.CloseComponent();
        builder.AddMarkupContent(27, "\r\n\r\n                        ");
        builder.OpenComponent<DxFormLayoutTabPages>(28);
        builder.AddComponentParameter(29, "ActiveTabIndex", Controller.ActiveTabIndex);
        // Together with the value above, this forms a manual two-way binding: a tab switch by the
        // user is stored in Controller.ActiveTabIndex and read back on the next render.
        builder.AddComponentParameter(30, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => Controller.ActiveTabIndex = value));
        builder.AddAttribute(31, "ChildContent", (RenderFragment)RenderTabPages);
        builder.CloseComponent();
    }

    /// <summary>
    /// The tab container holds a single tab page with all the editors.
    /// </summary>
    private void RenderTabPages(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayoutTabPage>(32);
        builder.AddComponentParameter(33, "Caption", Controller.BuscarTrad("Preu especial"));
        builder.AddAttribute(34, "ChildContent", (RenderFragment)RenderTabPageBody);
        builder.CloseComponent();
    }

    /// <summary>
    /// On a 12-column grid, the ColSpanMd values form two full rows: article 6 + supplier article 3
    /// + price 3 = 12, then unit discount 2 + discount 1 2 + discount 2 2 + start date 3 + end date
    /// 3 = 12.
    /// </summary>
    private void RenderTabPageBody(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsFormLayoutItem>(35);
        builder.AddComponentParameter(36, "Caption", Controller.BuscarTrad("Artícle"));
        builder.AddComponentParameter(37, "ColSpanMd", 6);
        // Only a CSS class on the caption that marks the field as required visually; enforcement,
        // if any, comes from the validator.
        builder.AddComponentParameter(38, "CaptionCssClass", "required-caption");
        // The layout item's context is discarded; the fragment always renders the article combo
        // box.
        builder.AddAttribute(39, "ChildContent", (RenderFragment<object>)(context => RenderArticleComboBox));
        builder.CloseComponent();
        builder.AddMarkupContent(60, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(61);
        builder.AddComponentParameter(62, "Caption", Controller.BuscarTrad("Article proveïdor"));
        builder.AddComponentParameter(63, "ColSpanMd", 3);
        builder.AddAttribute(64, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsTextBox>(65);
            itemBuilder.AddComponentParameter(66, "name", "articleproveidor_textedit");
            // Text, TextChanged and TextExpression together act as a hand-written two-way binding;
            // the expression identifies the ArticleProveidor field so that validation messages
            // attach to this editor.
            itemBuilder.AddComponentParameter(67, "Text", Controller.EditModel.ArticleProveidor);
            itemBuilder.AddComponentParameter(68, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.ArticleProveidor = value));
            itemBuilder.AddComponentParameter(69, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.ArticleProveidor));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(70, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(71);
        builder.AddComponentParameter(72, "Caption", Controller.BuscarTrad("Preu"));
        builder.AddComponentParameter(73, "ColSpanMd", 3);
        builder.AddAttribute(74, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsSpinEdit<decimal>>(75);
            itemBuilder.AddComponentParameter(76, "name", "preu_spinedit");
            // The price uses the controller's price mask, the same one as the unit discount below,
            // so both show the same number of decimals.
            itemBuilder.AddComponentParameter(77, "DisplayFormat", Controller.DecimalsPreuMask);
            itemBuilder.AddComponentParameter(78, "Value", Controller.EditModel.Preu);
            // Each change assigns straight into the edit model; nothing here rounds or clamps the
            // value.
            itemBuilder.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.Preu = value));
            itemBuilder.AddComponentParameter(80, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.Preu));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(81, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(82);
        builder.AddComponentParameter(83, "Caption", Controller.BuscarTrad("Dte. unit."));
        builder.AddComponentParameter(84, "ColSpanMd", 2);
        builder.AddAttribute(85, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsSpinEdit<decimal>>(86);
            itemBuilder.AddComponentParameter(87, "name", "dteunit_spinedit");
            // The unit discount shares the price mask, so it is displayed as an amount, not as a
            // percentage.
            itemBuilder.AddComponentParameter(88, "DisplayFormat", Controller.DecimalsPreuMask);
            itemBuilder.AddComponentParameter(89, "Value", Controller.EditModel.DteUnit);
            itemBuilder.AddComponentParameter(90, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.DteUnit = value));
            itemBuilder.AddComponentParameter(91, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.DteUnit));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(92, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(93);
        builder.AddComponentParameter(94, "Caption", Controller.BuscarTrad("Dte. 1"));
        builder.AddComponentParameter(95, "ColSpanMd", 2);
        builder.AddAttribute(96, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsSpinEdit<decimal>>(97);
            itemBuilder.AddComponentParameter(98, "name", "pordte1_spinedit");
            // The .NET P2 format multiplies by 100 and appends a percent sign, so a stored 0.05 is
            // shown as 5.00 %; the model therefore holds fractions, not whole percentages.
            itemBuilder.AddComponentParameter(99, "DisplayFormat", "P2");
            itemBuilder.AddComponentParameter(100, "Value", Controller.EditModel.PorDte1);
            itemBuilder.AddComponentParameter(101, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.PorDte1 = value));
            itemBuilder.AddComponentParameter(102, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.PorDte1));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(103, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(104);
        builder.AddComponentParameter(105, "Caption", Controller.BuscarTrad("Dte. 2"));
        builder.AddComponentParameter(106, "ColSpanMd", 2);
        builder.AddAttribute(107, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsSpinEdit<decimal>>(108);
            itemBuilder.AddComponentParameter(109, "name", "pordte2_spinedit");
            // Same percentage convention as discount 1: a stored 0.1 shows as 10.00 %.
            itemBuilder.AddComponentParameter(110, "DisplayFormat", "P2");
            itemBuilder.AddComponentParameter(111, "Value", Controller.EditModel.PorDte2);
            itemBuilder.AddComponentParameter(112, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => Controller.EditModel.PorDte2 = value));
            itemBuilder.AddComponentParameter(113, "ValueExpression", (Expression<Func<decimal>>)(() => Controller.EditModel.PorDte2));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(114, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(115);
        builder.AddComponentParameter(116, "Caption", Controller.BuscarTrad("Data ini."));
        builder.AddComponentParameter(117, "ColSpanMd", 3);
        builder.AddAttribute(118, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsDateEdit<DateTime>>(119);
            itemBuilder.AddComponentParameter(120, "name", "dataini_dateedit");
            // Both date editors use the non-nullable DateTime type, so the model always carries a
            // date; the form itself does not check that the end date falls after the start date.
            itemBuilder.AddComponentParameter(121, "DisplayFormat", "dd/MM/yyyy");
            itemBuilder.AddComponentParameter(122, "Date", Controller.EditModel.DataIni);
            itemBuilder.AddComponentParameter(123, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => Controller.EditModel.DataIni = value));
            itemBuilder.AddComponentParameter(124, "DateExpression", (Expression<Func<DateTime>>)(() => Controller.EditModel.DataIni));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(125, "\r\n                                ");

        builder.OpenComponent<AdsFormLayoutItem>(126);
        builder.AddComponentParameter(127, "Caption", Controller.BuscarTrad("Data fin."));
        builder.AddComponentParameter(128, "ColSpanMd", 3);
        builder.AddAttribute(129, "ChildContent", (RenderFragment<object>)(context => itemBuilder =>
        {
            itemBuilder.OpenComponent<AdsDateEdit<DateTime>>(130);
            // Bound to DataFin with the same day/month/year display as the start date.
            itemBuilder.AddComponentParameter(131, "name", "datafi_dateedit");
            itemBuilder.AddComponentParameter(132, "DisplayFormat", "dd/MM/yyyy");
            itemBuilder.AddComponentParameter(133, "Date", Controller.EditModel.DataFin);
            itemBuilder.AddComponentParameter(134, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => Controller.EditModel.DataFin = value));
            itemBuilder.AddComponentParameter(135, "DateExpression", (Expression<Func<DateTime>>)(() => Controller.EditModel.DataFin));
            itemBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the article picker: it lists Controller.ArticlesDataSource, reports drop-down opening
    /// and closing and selection changes to the controller, and binds the chosen item to
    /// EditModel.Article.
    /// </summary>
    private void RenderArticleComboBox(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsComboBox<ArticleMinimalRes, ArticleMinimalRes>>(40);
        builder.AddComponentParameter(41, "name", "codiarticle_combobox");
        builder.AddComponentParameter(42, "Data", Controller.ArticlesDataSource);
        // The handler gets true or false as the drop-down opens or closes, which lets the
        // controller act at the moment the list is shown.
        builder.AddComponentParameter(43, "DropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, async value => await Controller.OnDropDownArticleVisibleChangedAsync(value)));
        // Selection changes are reported to the controller in addition to the ValueChanged binding
        // below, which on its own only stores the item in the model.
        builder.AddComponentParameter(44, "SelectedItemChanged", EventCallback.Factory.Create<ArticleMinimalRes>(this, async value => await Controller.OnSelectedArticleEventHandlerAsync(value)));
        // With two columns, {0} and {1} take the column values in order, so the edit box shows the
        // article code, a space, and then the article name.
        builder.AddComponentParameter(45, "EditFormat", "{0} {1}");
        // When GetIsCodiReadOnly is true, the article cannot be changed, although it is still
        // displayed.
        builder.AddComponentParameter(46, "ReadOnly", Controller.GetIsCodiReadOnly());
        builder.AddComponentParameter(47, "Value", Controller.EditModel.Article);
        builder.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<ArticleMinimalRes>(this, value => Controller.EditModel.Article = value));
        builder.AddComponentParameter(49, "ValueExpression", (Expression<Func<ArticleMinimalRes>>)(() => Controller.EditModel.Article));
        builder.AddComponentParameter(50, "ChildContent", (RenderFragment)RenderArticleColumns);
        builder.CloseComponent();
    }

    /// <summary>
    /// The column FieldName strings are resolved by property name on ArticleMinimalRes at runtime,
    /// so renaming CodiArticle or NomArticle in that type leaves these columns empty without a
    /// compile error.
    /// </summary>
    private void RenderArticleColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxListEditorColumn>(51);
        builder.AddComponentParameter(52, "FieldName", "CodiArticle");
        builder.AddComponentParameter(53, "Caption", Controller.BuscarTrad("Codi"));
        builder.AddComponentParameter(54, "Width", "15px");
        builder.CloseComponent();
        builder.AddMarkupContent(55, "\r\n                                            ");
        builder.OpenComponent<DxListEditorColumn>(56);
        builder.AddComponentParameter(57, "FieldName", "NomArticle");
        builder.AddComponentParameter(58, "Caption", Controller.BuscarTrad("Descripció"));
        builder.AddComponentParameter(59, "Width", "50px");
        builder.CloseComponent();
    }

    /// <summary>
    /// Five toolbar items: a groups toggle on the left, and Errors, Guardar, Eliminar and Tancar on
    /// the right, each starting its own group.
    /// </summary>
    private void RenderToolbarItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxToolbarItem>(139);
        builder.AddComponentParameter(140, "BeginGroup", true);
        builder.AddComponentParameter(141, "Name", "Activar/Desactivar Groups");
        builder.AddComponentParameter(142, "IconCssClass", "tb-icon fa-solid fa-eye");
        builder.AddComponentParameter(143, "Tooltip", Controller.BuscarTrad("Activar/Desactivar grups"));
        builder.AddComponentParameter(144, "AdaptiveText", Controller.BuscarTrad("A/D grups"));
        builder.AddComponentParameter(145, "Alignment", ToolbarItemAlignment.Left);
        // Toggles grouping state in the controller.
        builder.AddComponentParameter(146, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
        builder.CloseComponent();
        builder.AddMarkupContent(147, "\r\n\r\n                        ");

        builder.OpenComponent<DxToolbarItem>(148);
        // Gives the Errors item a fixed element id on the page.
        builder.AddComponentParameter(149, "Id", "ValidationFlyoutTarget");
        builder.AddComponentParameter(150, "BeginGroup", true);
        builder.AddComponentParameter(151, "Name", "Errors");
        builder.AddComponentParameter(152, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
        builder.AddComponentParameter(153, "Tooltip", Controller.BuscarTrad("Errors"));
        builder.AddComponentParameter(154, "AdaptiveText", Controller.BuscarTrad("Errors"));
        builder.AddComponentParameter(155, "Alignment", ToolbarItemAlignment.Right);
        builder.AddComponentParameter(156, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
        builder.AddComponentParameter(157, "RenderStyle", ButtonRenderStyle.Danger);
        builder.AddComponentParameter(158, "RenderStyleMode", ToolbarItemRenderStyleMode.Plain);
        // The Errors button appears only while the controller reports it visible.
        builder.AddComponentParameter(159, "Visible", Controller.IsValidationFlyoutButtonVisible);
        builder.CloseComponent();
        builder.AddMarkupContent(160, "\r\n\r\n                        ");

        builder.OpenComponent<DxToolbarItem>(161);
        builder.AddComponentParameter(162, "BeginGroup", true);
        builder.AddComponentParameter(163, "Name", "Guardar");
        builder.AddComponentParameter(164, "Text", Controller.BuscarTrad("Guardar"));
        builder.AddComponentParameter(165, "RenderStyle", ButtonRenderStyle.Success);
        builder.AddComponentParameter(166, "AdaptiveText", Controller.BuscarTrad("Guardar"));
        builder.AddComponentParameter(167, "Alignment", ToolbarItemAlignment.Right);
        // Guardar has no Click handler. SubmitFormOnClick submits the enclosing EditForm, which
        // validates and then calls HandleValidSubmitAsync or HandleInvalidSubmitAsync. GetCanSave
        // can disable it.
        builder.AddComponentParameter(168, "Enabled", Controller.GetCanSave());
        builder.AddComponentParameter(169, "SubmitFormOnClick", true);
        builder.CloseComponent();
        builder.AddMarkupContent(170, "\r\n                                       \r\n                        ");

        builder.OpenComponent<DxToolbarItem>(171);
        builder.AddComponentParameter(172, "BeginGroup", true);
        builder.AddComponentParameter(173, "Name", "Eliminar");
        builder.AddComponentParameter(174, "Text", Controller.BuscarTrad("Eliminar"));
        builder.AddComponentParameter(175, "RenderStyle", ButtonRenderStyle.Danger);
        builder.AddComponentParameter(176, "AdaptiveText", Controller.BuscarTrad("Eliminar"));
        builder.AddComponentParameter(177, "Alignment", ToolbarItemAlignment.Right);
        builder.AddComponentParameter(178, "Enabled", Controller.IsEliminarModelButtonEnabled);
        // Eliminar is enabled only when the controller allows it, and a click goes to
        // EliminarModelAsync.
        builder.AddComponentParameter(179, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.EliminarModelAsync));
        builder.CloseComponent();
        builder.AddMarkupContent(180, "\r\n\r\n                        ");

        builder.OpenComponent<DxToolbarItem>(181);
        builder.AddComponentParameter(182, "BeginGroup", true);
        builder.AddComponentParameter(183, "Name", "Tancar");
        builder.AddComponentParameter(184, "Text", Controller.BuscarTrad("Tancar"));
        builder.AddComponentParameter(185, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(186, "AdaptiveText", Controller.BuscarTrad("Tancar"));
        builder.AddComponentParameter(187, "Alignment", ToolbarItemAlignment.Right);
        // Tancar hands closing to the controller, which decides what happens next, for example
        // whether to show the unsaved-changes confirmation rendered in BuildRenderTree.
        builder.AddComponentParameter(188, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
        builder.CloseComponent();
    }
}
