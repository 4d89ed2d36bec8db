/*
 * Builds the supplier edit screen in code with RenderTreeBuilder instead of markup, and reads and
 * writes all of its state through the inherited Controller and its EditModel. BuildRenderTree
 * renders nothing until both exist. It then emits a loading panel that wraps an EditForm, plus two
 * confirmation popups whose visibility and answers belong to the controller. Inside the form, a
 * toolbar, a validation flyout and a tabbed layout are built by small private helpers. The group
 * and item helpers wrap their output in regions, so each call can number its frames from zero. The
 * editor helpers return fragments that bind one EditModel property through a value, a setter and
 * an expression. Every EventCallback is created with this component as receiver, so Blazor
 * re-renders after each edit or tab change and the helpers read fresh controller state.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Navigation;
using MyApp.CBComponents.Compte;
using MyApp.Common.Enums;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public partial class ProveidorForm : ProveidorFormBase {
    /// <summary>
    /// Renders nothing while Controller or its EditModel is null. Every helper below dereferences
    /// both without checking, so this guard is what makes the rest of the tree safe to build. The
    /// sequence numbers are fixed literals because Blazor's diff matches frames by sequence, and
    /// generated numbers would make it rebuild components on each render.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        if (Controller is not null && Controller.EditModel is not null) {
            // The loading panel wraps the whole form and follows Controller.IsLoadingForm. With
            // IsContentVisible set to false, the form is not shown while the panel is up. The form
            // itself is passed as a RenderFragment method group, so it is only built when the
            // panel renders its child content.
            builder.OpenComponent<DxLoadingPanel>(0);
            builder.AddComponentParameter(1, "Visible", Controller.IsLoadingForm);
            builder.AddComponentParameter(2, "Text", Trad("Carregant"));
            builder.AddComponentParameter(3, "CssClass", "w-100 h-75");
            builder.AddComponentParameter(4, "IsContentVisible", false);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderEditForm);
            builder.CloseComponent();

            // Visible comes from the GetTancarPopupVisible method, which is called again on every
            // render. The Si and No answers go to OnAcceptTancarAsync and OnRejectTancarAsync.
            // Because the receiver is this component, the popup's new state is rendered after
            // either handler completes.
            builder.OpenComponent<AdsMessagePopup>(6);
            builder.AddComponentParameter(7, "Visible", Controller.GetTancarPopupVisible());
            builder.AddComponentParameter(8, "HeaderText", Trad("Tancar"));
            builder.AddComponentParameter(9, "BodyText", Trad("Hi han canvis sense guardar, està segur que vol sortir?"));
            builder.AddComponentParameter(10, "PrimaryText", Trad("Si"));
            builder.AddComponentParameter(11, "SecondaryText", Trad("No"));
            builder.AddComponentParameter(12, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptTancarAsync));
            builder.AddComponentParameter(13, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectTancarAsync));
            builder.CloseComponent();

            // Follows the same pattern as the closing popup, but its visibility is the
            // MostrarEliminarModelPopupVisible property. That popup is presumably raised by
            // EliminarModelAsync from the toolbar, and the accept and reject handlers then act on
            // or drop the deletion.
            builder.OpenComponent<AdsDeleteMessagePopup>(14);
            builder.AddComponentParameter(15, "Visible", Controller.MostrarEliminarModelPopupVisible);
            builder.AddComponentParameter(16, "HeaderText", Trad("Eliminar"));
            builder.AddComponentParameter(17, "BodyText", Trad("Vol eliminar aquest registre?"));
            builder.AddComponentParameter(18, "PrimaryText", Trad("Si"));
            builder.AddComponentParameter(19, "SecondaryText", Trad("No"));
            builder.AddComponentParameter(20, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, Controller.OnAcceptEliminarModelAsync));
            builder.AddComponentParameter(21, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, Controller.OnRejectEliminarModelAsync));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Every caption, tooltip and message in the form goes through the controller's BuscarTrad
    /// lookup. It is only reached after BuildRenderTree's null guard, so Controller is never null
    /// here.
    /// </summary>
    private string Trad(string text) => Controller.BuscarTrad(text);

    /// <summary>
    /// EditForm builds its EditContext from Controller.EditModel. The Guardar toolbar item submits
    /// this form. EditForm then validates and calls HandleValidSubmitAsync or
    /// HandleInvalidSubmitAsync depending on the result, so saving never goes through a Click
    /// handler of its own.
    /// </summary>
    private void RenderEditForm(RenderTreeBuilder builder) {
        builder.OpenComponent<EditForm>(0);
        builder.AddComponentParameter(1, "name", "proveidor_form");
        builder.AddComponentParameter(2, "Model", Controller.EditModel);
        builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleValidSubmitAsync));
        builder.AddComponentParameter(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, Controller.HandleInvalidSubmitAsync));
        // EditForm's ChildContent is a RenderFragment<EditContext>. The context argument is
        // discarded because the controller holds all form state. The content still has to sit
        // inside EditForm, so that the validator and ValidationSummary below receive the cascading
        // EditContext.
        builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(_ => RenderFormContent));
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits three siblings in order: the toolbar with a title from SetejaToolbarTitle, the
    /// validation flyout, and the form layout. All three live inside the EditForm's content.
    /// </summary>
    private void RenderFormContent(RenderTreeBuilder builder) {
        builder.OpenComponent<AdsPageToolbar>(0);
        builder.AddComponentParameter(1, "Title", Controller.SetejaToolbarTitle());
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderToolbarItems);
        builder.CloseComponent();

        // The flyout's open state lives in Controller.IsValidationFlyoutOpen. Its content is a
        // plain ValidationSummary, which lists every message currently held by the cascaded
        // EditContext, including those raised by the validator.
        builder.OpenComponent<ValidationFlyout>(3);
        builder.AddComponentParameter(4, "IsOpen", Controller.IsValidationFlyoutOpen);
        // This uses the non-generic EventCallback, so TancarValidationFlyout takes no argument.
        // The component re-renders after it runs, so the new IsOpen value reaches the flyout.
        builder.AddComponentParameter(5, "FlyoutIsClosed", EventCallback.Factory.Create(this, Controller.TancarValidationFlyout));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(b => {
            b.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(0);
            b.CloseComponent();
        }));
        builder.CloseComponent();

        // Captions are placed above the editors (CaptionPosition.Vertical). Every item inside
        // sizes itself through ColSpanMd against this layout.
        builder.OpenComponent<DxFormLayout>(7);
        builder.AddComponentParameter(8, "CaptionPosition", CaptionPosition.Vertical);
        builder.AddComponentParameter(9, "CssClass", "w-100");
        builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderFormLayout);
        builder.CloseComponent();
    }

    /// <summary>
    /// Controller.ActiveTabIndex is 0 on the first tab and is written back by the tab pages. On
    /// that tab the toolbar offers groups, errors, save, delete and close. On any other tab, only
    /// the close item is emitted.
    /// </summary>
    private void RenderToolbarItems(RenderTreeBuilder builder) {
        if (Controller.ActiveTabIndex == 0) {
            builder.OpenComponent<DxToolbarItem>(0);
            builder.AddComponentParameter(1, "BeginGroup", true);
            builder.AddComponentParameter(2, "Name", "Activar/Desactivar Groups");
            builder.AddComponentParameter(3, "IconCssClass", "tb-icon fa-solid fa-eye");
            builder.AddComponentParameter(4, "Tooltip", Trad("Activar/Desactivar grups"));
            builder.AddComponentParameter(5, "AdaptiveText", Trad("A/D grups"));
            builder.AddComponentParameter(6, "Alignment", ToolbarItemAlignment.Default);
            // The click goes to CanviarEstatGroups. The section groups read
            // Controller.ExpandGroups for their Expanded state, and the re-render that follows the
            // click picks up any change.
            builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatGroups));
            builder.CloseComponent();

            // This error button carries the fixed Id "ValidationFlyoutTarget". Its click is
            // handled by CanviarEstatValidationFlyout, and it only appears when
            // IsValidationFlyoutButtonVisible is true.
            builder.OpenComponent<DxToolbarItem>(8);
            builder.AddComponentParameter(9, "Id", "ValidationFlyoutTarget");
            builder.AddComponentParameter(10, "BeginGroup", true);
            builder.AddComponentParameter(11, "Name", "Errors");
            builder.AddComponentParameter(12, "IconCssClass", "tb-icon fa-solid fa-circle-exclamation");
            builder.AddComponentParameter(13, "Tooltip", Trad("Errors"));
            builder.AddComponentParameter(14, "AdaptiveText", Trad("Errors"));
            builder.AddComponentParameter(15, "Alignment", ToolbarItemAlignment.Right);
            builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.CanviarEstatValidationFlyout));
            builder.AddComponentParameter(17, "RenderStyle", ButtonRenderStyle.Danger);
            builder.AddComponentParameter(18, "RenderStyleMode", ToolbarItemRenderStyleMode.Contained);
            builder.AddComponentParameter(19, "Visible", Controller.IsValidationFlyoutButtonVisible);
            builder.CloseComponent();

            builder.OpenComponent<DxToolbarItem>(20);
            builder.AddComponentParameter(21, "BeginGroup", true);
            builder.AddComponentParameter(22, "Name", "Guardar");
            builder.AddComponentParameter(23, "Text", Trad("Guardar"));
            builder.AddComponentParameter(24, "RenderStyle", ButtonRenderStyle.Success);
            builder.AddComponentParameter(25, "AdaptiveText", Trad("Guardar"));
            builder.AddComponentParameter(26, "Alignment", ToolbarItemAlignment.Right);
            // GetCanSave is evaluated on every render, so the save button enables or disables as
            // soon as controller state changes after an edit.
            builder.AddComponentParameter(27, "Enabled", Controller.GetCanSave());
            // With SubmitFormOnClick, the click submits the surrounding EditForm instead of
            // calling a handler. That is why the save item has no Click parameter.
            builder.AddComponentParameter(28, "SubmitFormOnClick", true);
            builder.CloseComponent();

            builder.OpenComponent<DxToolbarItem>(29);
            builder.AddComponentParameter(30, "BeginGroup", true);
            builder.AddComponentParameter(31, "Name", "Eliminar");
            builder.AddComponentParameter(32, "Text", Trad("Eliminar"));
            builder.AddComponentParameter(33, "RenderStyle", ButtonRenderStyle.Danger);
            builder.AddComponentParameter(34, "AdaptiveText", Trad("Eliminar"));
            builder.AddComponentParameter(35, "Alignment", ToolbarItemAlignment.Right);
            // The delete button is enabled by IsEliminarModelButtonEnabled. Its click only starts
            // EliminarModelAsync, and the actual removal is tied to the delete popup's answers.
            builder.AddComponentParameter(36, "Enabled", Controller.IsEliminarModelButtonEnabled);
            builder.AddComponentParameter(37, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.EliminarModelAsync));
            builder.CloseComponent();

            // The close item gets outer sequence 38 here and 39 in the else branch. Each source
            // position then keeps its own number, so switching tabs makes the diff replace the
            // item instead of matching it across branches.
            RenderTancarItem(builder, 38);
        } else {
            RenderTancarItem(builder, 39);
        }
    }

    /// <summary>
    /// The caller supplies the outer sequence, and the region lets the inner frames restart at 0.
    /// The same builder can therefore serve both toolbar branches without clashing with the
    /// sequence numbers around it.
    /// </summary>
    private void RenderTancarItem(RenderTreeBuilder builder, int sequence) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxToolbarItem>(0);
        builder.AddComponentParameter(1, "BeginGroup", true);
        builder.AddComponentParameter(2, "Name", "Tancar");
        builder.AddComponentParameter(3, "Text", Trad("Tancar"));
        builder.AddComponentParameter(4, "RenderStyle", ButtonRenderStyle.Secondary);
        builder.AddComponentParameter(5, "AdaptiveText", Trad("Tancar"));
        builder.AddComponentParameter(6, "Alignment", ToolbarItemAlignment.Right);
        // Both toolbar variants route closing through TancarFormAsync. Whether the unsaved-changes
        // popup appears is then decided by the controller through GetTancarPopupVisible.
        builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<ToolbarItemClickEventArgs>(this, Controller.TancarFormAsync));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void RenderFormLayout(RenderTreeBuilder builder) {
        // The FluentValidation validator attaches to the cascaded EditContext.
        // DisableAssemblyScanning turns off the library's search of assemblies for validator
        // types.
        builder.OpenComponent<Blazored.FluentValidation.FluentValidationValidator>(0);
        builder.AddComponentParameter(1, "DisableAssemblyScanning", true);
        builder.CloseComponent();

        builder.OpenComponent<DxFormLayoutTabPages>(2);
        // The active tab is two-way bound: the tab pages read Controller.ActiveTabIndex, and the
        // changed callback writes the new index back. The component then re-renders, so the
        // toolbar switches between its full and reduced item sets.
        builder.AddComponentParameter(3, "RenderMode", TabsRenderMode.OnDemand);
        builder.AddComponentParameter(4, "ActiveTabIndex", Controller.ActiveTabIndex);
        builder.AddComponentParameter(5, "ActiveTabIndexChanged", EventCallback.Factory.Create<int>(this, value => Controller.ActiveTabIndex = value));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderTabPages);
        builder.CloseComponent();
    }

    /// <summary>
    /// The first tab holds the supplier fields. The second tab shows the special-prices grid, and
    /// it is only visible when GetDependentTabsVisible returns true.
    /// </summary>
    private void RenderTabPages(RenderTreeBuilder builder) {
        builder.OpenComponent<DxFormLayoutTabPage>(0);
        builder.AddComponentParameter(1, "Caption", Trad("Proveïdor"));
        builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderProveidorTab);
        builder.CloseComponent();

        builder.OpenComponent<DxFormLayoutTabPage>(3);
        builder.AddComponentParameter(4, "Id", "preus-especials-tab");
        builder.AddComponentParameter(5, "Visible", Controller.GetDependentTabsVisible());
        builder.AddComponentParameter(6, "Caption", Trad("Preus especials"));
        builder.AddComponentParameter(7, "ColSpanMd", 12);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(b => {
            b.OpenComponent<ProveidorPreuEspecialGrid>(0);
            // The grid receives Controller.RootModel, not EditModel, so it works from the
            // controller's root object rather than the form's edit copy.
            b.AddComponentParameter(1, "RootModel", Controller.RootModel);
            b.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lays out the first tab as a "General" header group spanning all 12 columns, followed by four
    /// full-width section groups. Inside "Condicions", the two header groups each span 9 of those
    /// columns.
    /// </summary>
    private void RenderProveidorTab(RenderTreeBuilder builder) {
        RenderHeaderGroup(builder, 0, 12, Trad("General"), RenderGeneralItems);
        // The address section hands its fragment to the group's Items parameter, while the other
        // sections use ChildContent. RenderSectionGroup takes the parameter name as a string for
        // this reason.
        RenderSectionGroup(builder, 1, Trad("Adreça"), "Items", RenderAdrecaItems);
        RenderSectionGroup(builder, 2, Trad("Condicions"), "ChildContent", b => {
            RenderHeaderGroup(b, 0, 9, Trad("Pagament"), RenderPagamentItems);
            RenderHeaderGroup(b, 1, 9, Trad("Facturació"), RenderFacturacioItems);
        });
        RenderSectionGroup(builder, 3, Trad("Bancs-Sepa"), "ChildContent", b => RenderHeaderGroup(b, 0, 7, Trad("Banc"), RenderBancItems));
        // RenderObservacioMemo is converted to a RenderFragment and wrapped in a lambda that
        // ignores its argument. This matches the RenderFragment<object> shape that RenderFormItem
        // expects.
        RenderSectionGroup(builder, 4, Trad("Observacions"), "ChildContent", b => RenderFormItem(b, 0, Trad("Observ."), 12, content: _ => RenderObservacioMemo));
    }

    /// <summary>
    /// Items are sized so each row fills the 12-column grid. In the first row, Codi, Nom, Raó
    /// social and Actiu take 2 each plus a filler of 4. In the second row, País, Classe and NIF
    /// take 2 each, then SII (or an empty item) takes 5 and a filler takes 1. Compta then starts a
    /// new row.
    /// </summary>
    private void RenderGeneralItems(RenderTreeBuilder builder) {
        // For an integer value, the "d7" format zero-pads to seven digits, so 42 displays as
        // 0000042. AllowNull lets the code be left empty. The same GetIsCodiReadOnly result also
        // locks the account selector below.
        RenderFormItem(builder, 0, Trad("Codi"), 2,
            content: SpinEdit("codi_spinedit", "d7", Controller.EditModel.CodiProveidor, value => Controller.EditModel.CodiProveidor = value, () => Controller.EditModel.CodiProveidor,
                allowNull: true, readOnly: Controller.GetIsCodiReadOnly()));

        RenderFormItem(builder, 1, Trad("Nom"), 2, true,
            TextBox("nomfiscal_textbox", Controller.EditModel.NomFiscal, value => Controller.EditModel.NomFiscal = value, () => Controller.EditModel.NomFiscal));

        RenderFormItem(builder, 2, Trad("Raó social"), 2, true,
            TextBox("raosocial_textbox", Controller.EditModel.RaoSocial, value => Controller.EditModel.RaoSocial = value, () => Controller.EditModel.RaoSocial));

        // The checkbox is written out directly because no helper exists for it. Checked,
        // CheckedChanged and CheckedExpression together bind it to EditModel.Actiu.
        RenderFormItem(builder, 3, Trad("Actiu"), 2, content: _ => b => {
            b.OpenComponent<AdsCheckBox<bool>>(0);
            b.AddComponentParameter(1, "Id", "actiu_checkbox");
            b.AddComponentParameter(2, "Checked", Controller.EditModel.Actiu);
            b.AddComponentParameter(3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => Controller.EditModel.Actiu = value));
            b.AddComponentParameter(4, "CheckedExpression", (Expression<Func<bool>>)(() => Controller.EditModel.Actiu));
            b.CloseComponent();
        });

        // A null caption means no Caption parameter is sent at all. Without content, the item only
        // takes up its 4 columns.
        RenderFormItem(builder, 4, null, 4); // For filling in the layout grid

        // Only this País combo and the bank combo pass a selectedItemChanged handler. Here
        // OnSelectedPaisEventHandlerAsync runs after a country is picked, in addition to the plain
        // value assignment.
        RenderFormItem(builder, 5, Trad("País"), 2, true,
            ComboBox<PaisMinimalRes>("pais_combobox", Controller.PaisosDataSource, Controller.OnDropDownPaisVisibleChangedAsync,
                Controller.EditModel.Pais, value => Controller.EditModel.Pais = value, () => Controller.EditModel.Pais,
                textFieldFormatString: "{0} {1}",
                selectedItemChanged: Controller.OnSelectedPaisEventHandlerAsync,
                columns: Columns(("CodiPais", Trad("Codi"), "15px"), ("NomPais", Trad("Descripció"), "50px"))));

        RenderFormItem(builder, 6, Trad("Classe id."), 2,
            content: ComboBox<ClasseTercerTypeWrapper>("classeid_combobox", Controller.ClasseTercerEnumDataSource, Controller.OnDropDownClasseVisibleChangedAsync,
                Controller.EditModel.ProveidorClasse, value => Controller.EditModel.ProveidorClasse = value, () => Controller.EditModel.ProveidorClasse,
                textField: "DisplayText"));

        // The expression accepts up to twenty digits or uppercase letters. The trailing ? makes
        // the quantifier lazy, not the field optional. "cif" is forwarded unchanged as the
        // component's Mask parameter.
        RenderFormItem(builder, 7, Trad("NIF/CIF"), 2,
            content: MaskedInput("nif_maskedinput", "[0-9A-Z]{0,20}?", Controller.EditModel.Cif, value => Controller.EditModel.Cif = value, () => Controller.EditModel.Cif,
                mask: "cif"));

        // When GetMostrarModulSII is false, an empty captioned item of the same width 5 replaces
        // the SII combo, so the row still adds up to 12. The two branches use sequences 8 and 9 so
        // the diff never reuses one as the other.
        if (Controller.GetMostrarModulSII()) {
            RenderFormItem(builder, 8, Trad("SII id."), 5, true,
                ComboBox<SiiIdTypeMinimalRes>("siiid_combobox", Controller.SiiIdTypeDataSource, Controller.OnDropDownSiiIdTypeVisibleChangedAsync,
                    Controller.EditModel.SiiIdType, value => Controller.EditModel.SiiIdType = value, () => Controller.EditModel.SiiIdType,
                    textFieldFormatString: "{0} {1}",
                    columns: Columns(("CodiSiiIdType", Trad("Codi"), null), ("NomSiiIdType", Trad("Descripció"), null))));
        } else {
            RenderFormItem(builder, 9, "", 5);
        }

        RenderFormItem(builder, 10, "", 1); // For filling in the layout grid

        // The selector is written out directly. It receives its drop-down loader as an
        // AdsCompteSelector.MyDropDownDelegate rather than an EventCallback, and it writes the
        // chosen CompteMinimalRes back into EditModel.CompteComptable.
        RenderFormItem(builder, 11, Trad("Compta"), 4, content: _ => b => {
            b.OpenComponent<AdsCompteSelector>(0);
            b.AddComponentParameter(1, "name", "compte_selector");
            b.AddComponentParameter(2, "PopupTitle", Trad("Escull Compta Comptable"));
            b.AddComponentParameter(3, "ReadOnly", Controller.GetIsCodiReadOnly());
            b.AddComponentParameter(4, "MyDropDownAsync", new AdsCompteSelector.MyDropDownDelegate(Controller.OnDropDownCompteVisibleChangedAsync));
            b.AddComponentParameter(5, "Value", Controller.EditModel.CompteComptable);
            b.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<CompteMinimalRes>(this, value => Controller.EditModel.CompteComptable = value));
            b.CloseComponent();
        });
    }

    /// <summary>
    /// Plain text boxes and one language combo, each bound to one EditModel property. Only Idioma
    /// is marked required.
    /// </summary>
    private void RenderAdrecaItems(RenderTreeBuilder builder) {
        RenderFormItem(builder, 0, Trad("Adreça d'enviament"), 3,
            content: TextBox("adrecaenviament_textbox", Controller.EditModel.Adreca, value => Controller.EditModel.Adreca = value, () => Controller.EditModel.Adreca));

        RenderFormItem(builder, 1, Trad("C. Post"), 1,
            content: TextBox("cpost_textbox", Controller.EditModel.Cpost, value => Controller.EditModel.Cpost = value, () => Controller.EditModel.Cpost));

        RenderFormItem(builder, 2, Trad("Població"), 3,
            content: TextBox("poblacio_textbox", Controller.EditModel.Poblacio, value => Controller.EditModel.Poblacio = value, () => Controller.EditModel.Poblacio));

        RenderFormItem(builder, 3, Trad("Provincia"), 2,
            content: TextBox("provincia_textbox", Controller.EditModel.Provincia, value => Controller.EditModel.Provincia = value, () => Controller.EditModel.Provincia));

        RenderFormItem(builder, 4, Trad("Idioma"), 2, true,
            ComboBox<IdiomaMinimalRes>("idioma_combobox", Controller.IdiomesDataSource, Controller.OnDropDownIdiomaVisibleChangedAsync,
                Controller.EditModel.Idioma, value => Controller.EditModel.Idioma = value, () => Controller.EditModel.Idioma,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiIdioma", Trad("Codi"), "15px"), ("NomIdioma", Trad("Descripció"), "50px"))));

        RenderFormItem(builder, 5, Trad("Email"), 3,
            content: TextBox("email_textbox", Controller.EditModel.Email, value => Controller.EditModel.Email = value, () => Controller.EditModel.Email));

        RenderFormItem(builder, 6, Trad("Fax"), 2,
            content: TextBox("fax_textbox", Controller.EditModel.Fax, value => Controller.EditModel.Fax = value, () => Controller.EditModel.Fax));

        RenderFormItem(builder, 7, Trad("Telèfon"), 2,
            content: TextBox("telefon_textbox", Controller.EditModel.Telefon, value => Controller.EditModel.Telefon = value, () => Controller.EditModel.Telefon));

        RenderFormItem(builder, 8, Trad("Contacte"), 2,
            content: TextBox("prescont_textbox", Controller.EditModel.PersCont, value => Controller.EditModel.PersCont = value, () => Controller.EditModel.PersCont));
    }

    /// <summary>
    /// Laid out inside a 9-column header group. The first row is forma de pagament, modalitat IVA
    /// and banc previst at 3 each, plus an empty 3. The second row is the two payment days, agència
    /// and port at 3 each.
    /// </summary>
    private void RenderPagamentItems(RenderTreeBuilder builder) {
        RenderFormItem(builder, 0, Trad("Forma de pagament"), 3, true,
            ComboBox<FormaPagoMinimalRes>("formapago_combobox", Controller.FormesPagoDataSource, Controller.OnDropDownFormaPagoVisibleChangedAsync,
                Controller.EditModel.FormaPago, value => Controller.EditModel.FormaPago = value, () => Controller.EditModel.FormaPago,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiFormaPago", Trad("Codi"), null), ("NomFormaPago", Trad("Descripció"), null))));

        RenderFormItem(builder, 1, Trad("Modalitat IVA"), 3, true,
            ComboBox<ModalitatIvaMinimalRes>("modiva_combobox", Controller.ModIvesDataSource, Controller.OnDropDownModalitatIvaVisibleChangedAsync,
                Controller.EditModel.ModalitatIva, value => Controller.EditModel.ModalitatIva = value, () => Controller.EditModel.ModalitatIva,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiModalitatIva", Trad("Codi"), null), ("Descripcio", Trad("Descripció"), null))));

        RenderFormItem(builder, 2, Trad("Banc previst"), 3,
            content: ComboBox<BancEmpreMinimalRes>("bancempresa_combobox", Controller.BancsEmpreDataSource, Controller.OnDropDownBancEmpreVisibleChangedAsync,
                Controller.EditModel.BancEmpresa, value => Controller.EditModel.BancEmpresa = value, () => Controller.EditModel.BancEmpresa,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiBancEmpresa", Trad("Codi"), null), ("NomBanc", Trad("Descripció"), null))));

        RenderFormItem(builder, 3, "", 3);

        // For an integer value, "d2" pads to two digits, so 5 displays as 05. Both payment-day
        // editors also pass MaxLength 30.
        RenderFormItem(builder, 4, Trad("1r dia pagament"), 3,
            content: SpinEdit("diafixe1_spinedit", "d2", Controller.EditModel.DiaFixe1, value => Controller.EditModel.DiaFixe1 = value, () => Controller.EditModel.DiaFixe1,
                maxLength: 30));

        RenderFormItem(builder, 5, Trad("2n dia pagament"), 3,
            content: SpinEdit("diafixe2_spinedt", "d2", Controller.EditModel.DiaFixe2, value => Controller.EditModel.DiaFixe2 = value, () => Controller.EditModel.DiaFixe2,
                maxLength: 30));

        RenderFormItem(builder, 6, Trad("Agència"), 3, true,
            ComboBox<CreditorMinimalRes>("creditor_combobox", Controller.CreditorsDataSource, Controller.OnDropDownCreditorVisibleChangedAsync,
                Controller.EditModel.Creditor, value => Controller.EditModel.Creditor = value, () => Controller.EditModel.Creditor,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiCreditor", Trad("Codi"), "15px"), ("NomFiscal", Trad("Descripció"), "50px"))));

        // Like Classe id., the Port combo lists enum wrappers and shows their DisplayText
        // property. It defines no columns and no format string.
        RenderFormItem(builder, 7, Trad("Port"), 3,
            content: ComboBox<PortTypeWrapper>("port_combobox", Controller.PortsEnumDataSource, Controller.OnDropDownPortVisibleChangedAsync,
                Controller.EditModel.Port, value => Controller.EditModel.Port = value, () => Controller.EditModel.Port,
                textField: "DisplayText"));
    }

    /// <summary>
    /// Five 2-column editors plus an empty 2-column item fill one 12-column row.
    /// </summary>
    private void RenderFacturacioItems(RenderTreeBuilder builder) {
        RenderFormItem(builder, 0, Trad("Moneda factura"), 2, true,
            ComboBox<MonedaMinimalRes>("moneda_combobox", Controller.MonedesDataSource, Controller.OnDropDownMonedaVisibleChangedAsync,
                Controller.EditModel.Moneda, value => Controller.EditModel.Moneda = value, () => Controller.EditModel.Moneda,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiMoneda", Trad("Codi"), "15px"), ("NomMoneda", Trad("Descripció"), "50px"))));

        // The standard "P2" format multiplies by 100 and shows two decimals, so a stored 0.05
        // displays as 5.00 %. The symbol placement depends on culture. The same format applies to
        // all four percentage fields.
        RenderFormItem(builder, 1, Trad("% dte. esp."), 2,
            content: SpinEdit("dteespec_spinedit", "P2", Controller.EditModel.DteEspec, value => Controller.EditModel.DteEspec = value, () => Controller.EditModel.DteEspec));

        RenderFormItem(builder, 2, Trad("% dte. prepago"), 2,
            content: SpinEdit("dteppago_spinedit", "P2", Controller.EditModel.DtePpago, value => Controller.EditModel.DtePpago = value, () => Controller.EditModel.DtePpago));

        RenderFormItem(builder, 3, Trad("% IRPF"), 2,
            content: SpinEdit("retirpf_spinedit", "P2", Controller.EditModel.RetIrpf, value => Controller.EditModel.RetIrpf = value, () => Controller.EditModel.RetIrpf));

        RenderFormItem(builder, 4, Trad("% financiació"), 2,
            content: SpinEdit("financiacio_spinedit", "P2", Controller.EditModel.Financiacio, value => Controller.EditModel.Financiacio = value, () => Controller.EditModel.Financiacio));

        RenderFormItem(builder, 5, "", 2);
    }

    /// <summary>
    /// The layout depends on whether EditModel.CodiPaisBanc is exactly "ES". The comparison is
    /// ordinal and case-sensitive, so null, empty or lowercase values take the non-ES branch.
    /// </summary>
    private void RenderBancItems(RenderTreeBuilder builder) {
        RenderFormItem(builder, 0, Trad("País"), 4, true,
            ComboBox<PaisMinimalRes>("paisbanc_combobox", Controller.PaisosBancDataSource, Controller.OnDropDownPaisBancVisibleChangedAsync,
                Controller.EditModel.PaisBanc, value => Controller.EditModel.PaisBanc = value, () => Controller.EditModel.PaisBanc,
                textFieldFormatString: "{0} {1}",
                columns: Columns(("CodiPais", Trad("Codi"), "15px"), ("NomPais", Trad("Descripció"), "50px"))));

        // Three columns are defined, matching the three placeholders in the "{0} {1} {2}" format
        // string. Picking a bank also calls OnSelectedBancEventHandlerAsync.
        RenderFormItem(builder, 1, Trad("Banc"), 4,
            content: ComboBox<BancMinimalRes>("banc_combobox", Controller.BancsDataSource, Controller.OnDropDownBancVisibleChangedAsync,
                Controller.EditModel.Banc, value => Controller.EditModel.Banc = value, () => Controller.EditModel.Banc,
                textFieldFormatString: "{0} {1} {2}",
                selectedItemChanged: Controller.OnSelectedBancEventHandlerAsync,
                columns: Columns(("CodiBanc", Trad("Codi"), null), ("NomBanc", Trad("Descripció"), null), ("BicSepa", Trad("BIC"), null))));

        // In the ES case, the BIC text box takes 2 columns plus a 2-column filler. Otherwise a
        // 4-column filler stands in. Either way the row totals 12 after the 4-column País and Banc
        // items. Each branch has its own sequences (2–3 and 4).
        if (Controller.EditModel.CodiPaisBanc == "ES") {
            RenderFormItem(builder, 2, Trad("BIC"), 2, content: _ => b => {
                b.OpenComponent<AdsTextBox>(0);
                b.AddComponentParameter(1, "name", "bicsepa_textbox");
                b.AddComponentParameter(2, "minlenght", "8");
                // The maxlength of 11 is passed as the string "11" and goes to the text box with
                // its other parameters.
                b.AddComponentParameter(3, "maxlength", "11");
                b.AddComponentParameter(4, "Text", Controller.EditModel.BicSepa);
                b.AddComponentParameter(5, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.BicSepa = value));
                b.AddComponentParameter(6, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.BicSepa));
                b.CloseComponent();
            });

            RenderFormItem(builder, 3, null, 2);
        } else {
            RenderFormItem(builder, 4, null, 4);
        }

        if (Controller.EditModel.CodiPaisBanc == "ES") {
            // "(ES\\d{2})?" is a C# escaped string, so the regex is (ES\d{2})?. It accepts ES
            // followed by two digits, or nothing. The placeholder text comes from
            // Controller.IbanPlaceHolder, and placeholders are shown, through the culture-specific
            // mask properties.
            RenderFormItem(builder, 5, Trad("Iban"), 2,
                content: MaskedInput("iban_maskedinput", "(ES\\d{2})?", Controller.EditModel.Iban, value => Controller.EditModel.Iban = value, () => Controller.EditModel.Iban,
                    cultureSpecificProperties: b => {
                        b.OpenComponent<DxRegExMaskProperties>(0);
                        b.AddComponentParameter(1, "Placeholder", Controller.IbanPlaceHolder);
                        b.AddComponentParameter(2, "PlaceholdersVisible", true);
                        b.AddComponentParameter(3, "MaskAutoCompleteMode", MaskAutoCompleteMode.Strong);
                        b.CloseComponent();
                    }));

            // Each of these masks wraps a fixed digit count in (...)?, so the field accepts
            // exactly that many digits or stays empty. Entitat and Sucursal take 4 digits, Dígit
            // control 2 and Núm. compta 10.
            RenderFormItem(builder, 6, Trad("Entitat"), 2,
                content: MaskedInput("codibanc_maskedinput", "([0-9][0-9][0-9][0-9])?", Controller.EditModel.CodiBanc, value => Controller.EditModel.CodiBanc = value, () => Controller.EditModel.CodiBanc,
                    allowIncrementalFiltering: true));

            RenderFormItem(builder, 7, Trad("Sucursal"), 2,
                content: MaskedInput("sucursal_maskedinput", "([0-9][0-9][0-9][0-9])?", Controller.EditModel.Sucursal, value => Controller.EditModel.Sucursal = value, () => Controller.EditModel.Sucursal));

            RenderFormItem(builder, 8, Trad("Dígit control"), 2,
                content: MaskedInput("digctrl_maskedinput", "([0-9][0-9])?", Controller.EditModel.DigCtrl, value => Controller.EditModel.DigCtrl = value, () => Controller.EditModel.DigCtrl));

            RenderFormItem(builder, 9, Trad("Núm. compta"), 4,
                content: MaskedInput("numcompta_maskedinput", "([0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9][0-9])?", Controller.EditModel.NumCompta, value => Controller.EditModel.NumCompta = value, () => Controller.EditModel.NumCompta));

            // The regex is ES, two digits, then groups of 4, 4, 2 and 10 digits separated by
            // single spaces. These 20 digits match the widths of the Entitat, Sucursal, Dígit
            // control and Núm. compta masks above.
            RenderFormItem(builder, 10, Trad("IBAN SEPA"), 4,
                content: MaskedInput("codiibannormalitzat_maskedinput", "ES\\d{2} \\d{4} \\d{4} \\d{2} \\d{10}", Controller.EditModel.CodiIbanNormalitzat, value => Controller.EditModel.CodiIbanNormalitzat = value, () => Controller.EditModel.CodiIbanNormalitzat,
                    allowIncrementalFiltering: true));
        } else {
            // Outside the ES case, the account number and bank name are free text bound to BancE
            // and NomBancE, and each spans the full 12 columns.
            RenderFormItem(builder, 11, Trad("Núm. compta"), 12,
                content: TextBox("bance_textbox", Controller.EditModel.BancE, value => Controller.EditModel.BancE = value, () => Controller.EditModel.BancE));

            RenderFormItem(builder, 12, Trad("Banc"), 12,
                content: TextBox("nombance_textbox", Controller.EditModel.NomBancE, value => Controller.EditModel.NomBancE = value, () => Controller.EditModel.NomBancE));
        }
    }

    private void RenderObservacioMemo(RenderTreeBuilder builder) {
        // The memo is fixed at 4 rows and cannot be resized. It binds EditModel.Observacio the
        // same way the text boxes do.
        builder.OpenComponent<AdsMemo>(0);
        builder.AddComponentParameter(1, "name", "observacio_memo");
        builder.AddComponentParameter(2, "ResizeMode", MemoResizeMode.Disabled);
        builder.AddComponentParameter(3, "Rows", 4);
        builder.AddComponentParameter(4, "Text", Controller.EditModel.Observacio);
        builder.AddComponentParameter(5, "TextChanged", EventCallback.Factory.Create<string>(this, value => Controller.EditModel.Observacio = value));
        builder.AddComponentParameter(6, "TextExpression", (Expression<Func<string>>)(() => Controller.EditModel.Observacio));
        builder.CloseComponent();
    }

    /// <summary>
    /// The region lets every caller pass its own outer sequence while the inner frames restart at
    /// 0. Callers only need to keep their own sequence arguments distinct.
    /// </summary>
    private void RenderHeaderGroup(RenderTreeBuilder builder, int sequence, int colSpanMd, string header, RenderFragment items) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxFormLayoutGroup>(0);
        builder.AddComponentParameter(1, "ColSpanMd", colSpanMd);
        // The header ignores the group info it receives. It always renders the header string in
        // italics (em) inside a padded div with a bottom border.
        builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<IFormLayoutGroupInfo>)(_ => b => {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "p-2 border-bottom");
            b.OpenElement(2, "em");
            b.AddContent(3, header);
            b.CloseElement();
            b.CloseElement();
        }));
        // The items fragment is passed as the group's Items parameter, never as ChildContent.
        builder.AddAttribute(3, "Items", items);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Section groups always span 12 columns. Their expanded state comes only from
    /// Controller.ExpandGroups, and ExpandButtonDisplayMode.Never keeps the group from showing its
    /// own expand button.
    /// </summary>
    private void RenderSectionGroup(RenderTreeBuilder builder, int sequence, string caption, string contentName, RenderFragment content) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxFormLayoutGroup>(0);
        builder.AddComponentParameter(1, "ColSpanMd", 12);
        builder.AddComponentParameter(2, "Caption", caption);
        builder.AddComponentParameter(3, "ExpandButtonDisplayMode", GroupExpandButtonDisplayMode.Never);
        builder.AddComponentParameter(4, "AnimationType", LayoutAnimationType.Auto);
        builder.AddComponentParameter(5, "Expanded", Controller.ExpandGroups);
        // contentName is used as the parameter name, so the caller decides whether the content
        // becomes Items or ChildContent.
        builder.AddAttribute(6, contentName, content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Caption, the required styling and content are only emitted when supplied, so the component
    /// keeps its own defaults otherwise. Skipping sequences 1, 3 or 4 is allowed, because Blazor
    /// only needs them to increase within the region.
    /// </summary>
    private void RenderFormItem(RenderTreeBuilder builder, int sequence, string caption, int colSpanMd, bool required = false, RenderFragment<object> content = null) {
        builder.OpenRegion(sequence);
        builder.OpenComponent<AdsFormLayoutItem>(0);
        // A null caption omits the parameter entirely, while "" sends an empty caption. Both forms
        // are used by the empty filler items.
        if (caption is not null) {
            builder.AddComponentParameter(1, "Caption", caption);
        }
        builder.AddComponentParameter(2, "ColSpanMd", colSpanMd);
        if (required) {
            // Required is expressed only through the "required-caption" CSS class on the caption.
            // Any actual required check belongs to the validator, not to this method.
            builder.AddComponentParameter(3, "CaptionCssClass", "required-caption");
        }
        if (content is not null) {
            builder.AddAttribute(4, "ChildContent", content);
        }
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// The current text is read when the helper is called, during the parent render. Each re-render
    /// calls it again, so the value stays current. The returned fragment ignores its object
    /// argument so it fits RenderFormItem's content parameter.
    /// </summary>
    private RenderFragment<object> TextBox(string name, string text, Action<string> textChanged, Expression<Func<string>> textExpression) => _ => builder => {
        builder.OpenComponent<AdsTextBox>(0);
        builder.AddComponentParameter(1, "name", name);
        builder.AddComponentParameter(2, "Text", text);
        builder.AddComponentParameter(3, "TextChanged", EventCallback.Factory.Create<string>(this, textChanged));
        builder.AddComponentParameter(4, "TextExpression", textExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// AllowNull, ReadOnly and MaxLength are nullable. Each one is only passed to the component
    /// when the caller gives it a value, so the component's defaults apply otherwise.
    /// </summary>
    private RenderFragment<object> SpinEdit<TValue>(string id, string displayFormat, TValue value, Action<TValue> valueChanged, Expression<Func<TValue>> valueExpression,
        bool? allowNull = null, bool? readOnly = null, int? maxLength = null) => _ => builder => {
        builder.OpenComponent<AdsSpinEdit<TValue>>(0);
        builder.AddComponentParameter(1, "Id", id);
        builder.AddComponentParameter(2, "DisplayFormat", displayFormat);
        if (allowNull.HasValue) {
            builder.AddComponentParameter(3, "AllowNull", allowNull.Value);
        }
        if (readOnly.HasValue) {
            builder.AddComponentParameter(4, "ReadOnly", readOnly.Value);
        }
        if (maxLength.HasValue) {
            builder.AddComponentParameter(5, "MaxLength", maxLength.Value);
        }
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<TValue>(this, valueChanged));
        builder.AddComponentParameter(8, "Expression", valueExpression);
        builder.CloseComponent();
    };

    /// <summary>
    /// The mask mode is always RegEx, with maskExpression as the pattern. Mask, incremental
    /// filtering and the culture-specific properties fragment are only added when supplied.
    /// </summary>
    private RenderFragment<object> MaskedInput(string id, string maskExpression, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression,
        string mask = null, bool? allowIncrementalFiltering = null, RenderFragment cultureSpecificProperties = null) => _ => builder => {
        builder.OpenComponent<AdsMaskedInput<string>>(0);
        builder.AddComponentParameter(1, "Id", id);
        if (mask is not null) {
            builder.AddComponentParameter(2, "Mask", mask);
        }
        builder.AddComponentParameter(3, "MaskMode", MaskMode.RegEx);
        builder.AddComponentParameter(4, "MaskExpression", maskExpression);
        if (allowIncrementalFiltering.HasValue) {
            builder.AddComponentParameter(5, "AllowIncrementalFiltering", allowIncrementalFiltering.Value);
        }
        builder.AddComponentParameter(6, "Value", value);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddComponentParameter(8, "Expression", valueExpression);
        if (cultureSpecificProperties is not null) {
            builder.AddAttribute(9, "CultureSpecificProperties", cultureSpecificProperties);
        }
        builder.CloseComponent();
    };

    /// <summary>
    /// The data source is passed as object and sent unchanged. AdsComboBox is instantiated with
    /// TItem as both data and value type, so the bound value is the selected item itself.
    /// </summary>
    private RenderFragment<object> ComboBox<TItem>(string id, object data, Func<bool, Task> dropDownVisibleChanged,
        TItem value, Action<TItem> valueChanged, Expression<Func<TItem>> valueExpression,
        string textField = null, string textFieldFormatString = null, Func<TItem, Task> selectedItemChanged = null, RenderFragment columns = null) => _ => builder => {
        builder.OpenComponent<AdsComboBox<TItem, TItem>>(0);
        builder.AddComponentParameter(1, "Id", id);
        builder.AddComponentParameter(2, "Data", data);
        if (textField is not null) {
            builder.AddComponentParameter(3, "TextField", textField);
        }
        // Every combo gets a drop-down visibility handler from the controller, invoked with the
        // new visible state. Only a selectedItemChanged argument is optional.
        builder.AddComponentParameter(4, "DropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, dropDownVisibleChanged));
        if (selectedItemChanged is not null) {
            builder.AddComponentParameter(5, "SelectedItemChanged", EventCallback.Factory.Create<TItem>(this, selectedItemChanged));
        }
        if (textFieldFormatString is not null) {
            builder.AddComponentParameter(6, "TextFieldFormatString", textFieldFormatString);
        }
        builder.AddComponentParameter(7, "Value", value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<TItem>(this, valueChanged));
        builder.AddComponentParameter(9, "Expression", valueExpression);
        if (columns is not null) {
            builder.AddAttribute(10, "Columns", columns);
        }
        builder.CloseComponent();
    };

    /// <summary>
    /// Each tuple becomes one list column, created in argument order. For example, the two País
    /// tuples yield a CodiPais column 15px wide and a NomPais column 50px wide.
    /// </summary>
    private RenderFragment Columns(params (string FieldName, string Caption, string Width)[] columns) => builder => {
        // Reusing sequences 0 to 3 on every loop pass is correct for Blazor, because the sequence
        // identifies the source position, not the iteration.
        foreach (var column in columns) {
            builder.OpenComponent<DxListEditorColumn>(0);
            builder.AddComponentParameter(1, "FieldName", column.FieldName);
            builder.AddComponentParameter(2, "Caption", column.Caption);
            // A null width leaves the parameter out so the column keeps its default sizing. The
            // Banc, SII, forma de pagament, modalitat IVA and banc previst columns all pass null.
            if (column.Width is not null) {
                builder.AddComponentParameter(3, "Width", column.Width);
            }
            builder.CloseComponent();
        }
    };
}
