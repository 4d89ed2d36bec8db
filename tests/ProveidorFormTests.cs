/*
 * Renders the supplier form page through bUnit, with the URL set by NavigationManager. The tests
 * fill, save, clone, delete and close it, checking the field values, the toasts, the navigation
 * target and the stored supplier rows. Obre waits until the form's controller has loaded its
 * model, so every test starts from a settled form. Seeded lookup data, such as countries, banks,
 * creditors and parameter 400, fills the combo boxes.
 */
using System.Reflection;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.BlazorComponents;
using MyApp.CommonPlugin;
using MyApp.NavigationPlugin.Abstractions;
using MyApp.Proveidors.StdFormPlugin.Components;
using MyApp.Proveidors.StdFormPlugin.Pages;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// The supplier form as the host serves it.
public class ProveidorFormTests : ErpTest
{
    private NavigationManager Navegacio => Services.GetRequiredService<NavigationManager>();

    /// <summary>
    /// With no id it opens the empty new-supplier route, and the query string is then ignored. With
    /// an id it opens that supplier, for example with "?clone=true". The wait ends once the
    /// controller has a model and has stopped loading, and it times out after five seconds.
    /// </summary>
    private IRenderedComponent<ProveidorFormView> Obre(Guid id = default, string query = "")
    {
        Navegacio.NavigateTo(id == default ? "/proveidor_form/" : $"/proveidor_form/{id}{query}");
        var cut = Render<ProveidorFormView>(p => p.Add(v => v.Id, id));
        var controller = cut.FindComponent<ProveidorForm>().Instance.Controller;
        cut.WaitForState(() => controller.RootModel is not null && !controller.IsLoadingForm, TimeSpan.FromSeconds(5));
        return cut;
    }

    /// <summary>
    /// Finds the field by its name attribute, which must match exactly one element.
    /// </summary>
    private static IElement Camp(IRenderedComponent<ProveidorFormView> cut, string nom) => cut.Find($"[name={nom}]");

    /// <summary>
    /// Selects the option whose visible text matches exactly, after giving the select focus.
    /// Passing "" selects the empty option.
    /// </summary>
    private static void Tria(IRenderedComponent<ProveidorFormView> cut, string selector, string text)
    {
        cut.Find(selector).Focus();
        cut.Find(selector).Change(cut.FindAll($"{selector} option").Single(o => o.TextContent == text).GetAttribute("value"));
    }

    /// <summary>
    /// Returns the text of the option marked selected. Single throws if no option is marked, or if
    /// more than one is.
    /// </summary>
    private static string Triat(IRenderedComponent<ProveidorFormView> cut, string selector)
        => cut.FindAll($"{selector} option").Single(o => o.HasAttribute("selected")).TextContent;

    private static void Guarda(IRenderedComponent<ProveidorFormView> cut) => cut.Find("form[name=proveidor_form]").Submit();

    private static void EsperaToast(IRenderedComponent<ProveidorFormView> cut, string text)
        => cut.WaitForAssertion(() => Assert.Contains(text, cut.FindAll(".blazored-toast").Select(t => t.TextContent.Trim())), TimeSpan.FromSeconds(5));

    /// <summary>
    /// Counts rows in a fresh context, so it sees what the form actually stored.
    /// </summary>
    private int Proveidors() { using var db = Db(); return db.Proveidors.Count(); }

    [Fact]
    public async Task TheMenuEntryOpensAnEmptyForm()
    {
        var items = new List<NavigationItem>();
        foreach (var plugin in Services.GetRequiredService<GenericPluginProvider<INavigationPlugin>>().GetPlugins())
            items.AddRange(await plugin.GetNavigationItemsAsync());
        var item = items.Single(i => i.Title == "Proveïdors Form");
        // The menu item's Name and RouteOptions have to form one of the routes declared on
        // ProveidorFormView, or the menu entry would lead nowhere.
        var rutes = typeof(ProveidorFormView).GetCustomAttributes<RouteAttribute>().Select(r => r.Template);
        Assert.Contains($"/{item.Name}/{item.RouteOptions}", rutes);

        var cut = Obre();

        Assert.Equal("0", cut.Find("#codi_spinedit").GetAttribute("value"));
        Assert.Equal("", Camp(cut, "nomfiscal_textbox").GetAttribute("value"));
        // A supplier that has not been saved yet has no special-prices tab.
        Assert.Empty(cut.FindAll("#preus-especials-tab"));
    }

    [Fact]
    public void ANewSupplierIsSavedAndTheFormTurnsToModify()
    {
        var cut = Obre();
        // The defaults of a new form: Spain, euro and Catalan, an IBAN prefix of "ES00", and the
        // active box checked.
        Assert.Equal(("ES Espanya", "EUR Euro", "CAT Català"), (Triat(cut, "#pais_combobox"), Triat(cut, "#moneda_combobox"), Triat(cut, "#idioma_combobox")));
        Assert.Equal("ES00", cut.Find("#iban_maskedinput").GetAttribute("value"));
        Assert.True(cut.Find("#actiu_checkbox").HasAttribute("checked"));

        cut.Find("#codi_spinedit").Change("101");
        Camp(cut, "nomfiscal_textbox").Change("Ferreteria Pi SL");
        Camp(cut, "raosocial_textbox").Change("Ferreteria Pi");
        Tria(cut, "#siiid_combobox", "1 NIF");
        Tria(cut, "#formapago_combobox", "COMP Comptat");
        Tria(cut, "#modiva_combobox", "1 Règim general");
        Tria(cut, "#creditor_combobox", "1 Agència Barcelona");
        cut.Find("#iban_maskedinput").Change("ES91");
        cut.Find("#codibanc_maskedinput").Change("2100");
        cut.Find("#sucursal_maskedinput").Change("0418");
        cut.Find("#digctrl_maskedinput").Change("45");
        cut.Find("#numcompta_maskedinput").Change("0200051332");
        // By this point every required field is filled, so Guardar is expected to be enabled
        // before submitting.
        Assert.False(cut.Find("button[name=Guardar]").HasAttribute("disabled"));
        Guarda(cut);

        EsperaToast(cut, "Operació realitzada correctament.");
        using var db = Db();
        var id = db.Proveidors.Single().Id;
        // After the first save, the URL switches to the new supplier's Id, and the code field
        // turns read-only because the form is now in modify mode.
        Assert.EndsWith($"/proveidor_form/{id}", Navegacio.Uri);
        cut.WaitForAssertion(() => Assert.True(cut.Find("#codi_spinedit").HasAttribute("readonly")));
        Assert.NotNull(cut.Find("#preus-especials-tab"));
    }

    [Fact]
    public void AnInvalidSupplierIsRefusedWithItsMessages()
    {
        var cut = Obre();
        Camp(cut, "raosocial_textbox").Change("Ferreteria Pi");
        // The digits here differ from the CIF ProveidorValid uses, and the form is expected to
        // refuse them.
        cut.Find("#nif_maskedinput").Change("B12345678");
        Guarda(cut);

        EsperaToast(cut, "Registre invàlid, revisa els camps!");
        cut.Find("button[name=Errors]").Click();
        var errors = cut.Find(".ads-validation-flyout").TextContent;
        Assert.Contains("Nom fiscal és un camp obligatori!", errors);
        Assert.Contains("CIF/NIF invàlid", errors);
        // The IBAN is left at its default of "ES00", which should fail the IBAN check-digit
        // validation.
        Assert.Contains("Digit control IBAN SEPA invalid.", errors);
        // All three messages are expected together, and nothing is saved.
        Assert.Equal(0, Proveidors());
    }

    [Fact]
    public async Task AStoredSupplierShowsItsValuesAndKeepsAChange()
    {
        var id = await AltaProveidorAsync();
        var cut = Obre(id);
        Assert.Equal("Ferreteria Pi SL", Camp(cut, "nomfiscal_textbox").GetAttribute("value"));
        Assert.Equal(("TRF Transferència", "Pagats", "Intracomunitari"), (Triat(cut, "#formapago_combobox"), Triat(cut, "#port_combobox"), Triat(cut, "#classeid_combobox")));
        Assert.Equal(("1 CaixaBank c/c principal", "1 NIF", "CAT Català"), (Triat(cut, "#bancempresa_combobox"), Triat(cut, "#siiid_combobox"), Triat(cut, "#idioma_combobox")));
        Assert.Equal("40000001 Proveïdors nacionals", cut.Find(".ads-compte-selector input").GetAttribute("value"));
        // The SEPA IBAN field is looked up as a component so its MaskExpression can be read. With
        // spaces removed, that expression must match the whole stored value.
        var ibanSepa = cut.FindComponents<AdsMaskedInput<string>>().Single(c => c.Instance.Id == "codiibannormalitzat_maskedinput").Instance;
        Assert.Matches($"^{ibanSepa.MaskExpression.Replace(" ", "")}$", ibanSepa.Value);

        Camp(cut, "poblacio_textbox").Change("Girona");
        Tria(cut, "#port_combobox", "Deguts");
        Guarda(cut);
        EsperaToast(cut, "Operació realitzada correctament.");

        // Reopening reloads the supplier from the database, so the change is shown to have been
        // persisted and not just kept in the form.
        var reobert = Obre(id);
        Assert.Equal(("Girona", "Deguts"), (Camp(reobert, "poblacio_textbox").GetAttribute("value"), Triat(reobert, "#port_combobox")));
    }

    [Fact]
    public async Task ARefusedChangeStaysInTheForm()
    {
        var cut = Obre(await AltaProveidorAsync());
        Camp(cut, "poblacio_textbox").Change("Girona");
        // Choosing the empty option clears the company bank, which makes the stored supplier
        // invalid when it is saved.
        Tria(cut, "#bancempresa_combobox", "");
        Guarda(cut);

        EsperaToast(cut, "Registre invàlid, revisa els camps!");
        Assert.Equal("Girona", Camp(cut, "poblacio_textbox").GetAttribute("value"));
        // After the refusal the edited value stays in place and Guardar stays enabled, so the user
        // can correct the record and save again.
        Assert.False(cut.Find("button[name=Guardar]").HasAttribute("disabled"));
    }

    [Fact]
    public async Task ASupplierOfAnotherCompanyIsNotOpened()
    {
        // Created through Mediator for company 2, while the form runs for company 1.
        var altra = await Mediator.Send(ProveidorValid() with { CodiEmpresa = 2 });
        Navegacio.NavigateTo($"/proveidor_form/{altra.Data.Id}");

        var cut = Render<ProveidorFormView>(p => p.Add(v => v.Id, altra.Data.Id));

        // The form sends the user back to the list instead of loading the other company's
        // supplier, and its model stays null.
        cut.WaitForAssertion(() => Assert.EndsWith("/proveidors?reloadSettings=true", Navegacio.Uri));
        Assert.Null(cut.FindComponent<ProveidorForm>().Instance.Controller.RootModel);
    }

    [Fact]
    public async Task ACloneStartsWithoutCodeAndNamesAndSavesASecondSupplier()
    {
        var id = await AltaProveidorAsync();
        var cut = Obre(id, "?clone=true");
        // A clone clears the code and the fiscal name but keeps the other values, such as the
        // payment method.
        Assert.Equal(("0", ""), (cut.Find("#codi_spinedit").GetAttribute("value"), Camp(cut, "nomfiscal_textbox").GetAttribute("value")));
        Assert.Equal("TRF Transferència", Triat(cut, "#formapago_combobox"));

        cut.Find("#codi_spinedit").Change("102");
        Camp(cut, "nomfiscal_textbox").Change("Clon SA");
        Camp(cut, "raosocial_textbox").Change("Clon");
        Guarda(cut);

        EsperaToast(cut, "Operació realitzada correctament.");
        Assert.Equal(2, Proveidors());
    }

    [Fact]
    public async Task EliminarAsksThenRemovesTheSupplierAndGoesBackToTheList()
    {
        var id = await AltaProveidorAsync();
        var cut = Obre(id);

        // Eliminar first asks for confirmation. The primary button confirms, deletes the supplier,
        // and returns to the list.
        cut.Find("button[name=Eliminar]").Click();
        cut.Find(".ads-message-popup button[name=primary]").Click();

        cut.WaitForAssertion(() => Assert.EndsWith("/proveidors?reloadSettings=true", Navegacio.Uri));
        Assert.Equal(0, Proveidors());
    }

    [Fact]
    public async Task TancarAsksOnlyWhenThereAreUnsavedChanges()
    {
        var id = await AltaProveidorAsync();
        var cut = Obre(id);
        Camp(cut, "poblacio_textbox").Change("Girona");

        // With unsaved changes, Tancar asks first. Secondary keeps the form open at the same URL,
        // while primary leaves for the list without saving.
        cut.Find("button[name=Tancar]").Click();
        cut.Find(".ads-message-popup button[name=secondary]").Click();
        Assert.Empty(cut.FindAll(".ads-message-popup"));
        Assert.EndsWith($"/proveidor_form/{id}", Navegacio.Uri);

        cut.Find("button[name=Tancar]").Click();
        cut.Find(".ads-message-popup button[name=primary]").Click();
        Assert.EndsWith("/proveidors?reloadSettings=true", Navegacio.Uri);

        // A form that was reopened without changes closes straight away, with no message popup.
        var net = Obre(id);
        net.Find("button[name=Tancar]").Click();
        Assert.Empty(net.FindAll(".ads-message-popup"));
        Assert.EndsWith("/proveidors?reloadSettings=true", Navegacio.Uri);
    }

    [Fact]
    public async Task TheSiiFieldShowsOnlyWhileParameter400IsS()
    {
        Assert.NotEmpty(Obre().FindAll("#siiid_combobox"));

        // The parameter is changed directly in the database. The second Obre renders a new form,
        // which reads the new value.
        using (var db = Db())
            await db.Parametres.Where(p => p.CodiEmpresa == CodiEmpresa && p.CodiParametre == 400).ExecuteUpdateAsync(s => s.SetProperty(p => p.Valor, "N"));

        Assert.Empty(Obre().FindAll("#siiid_combobox"));
    }

    [Fact]
    public void CombosListTheirRowsAndFillTheFieldsThatDependOnThem()
    {
        var cut = Obre();
        Assert.Equal(new[] { "", "COMP Comptat", "DOMI Rebut domiciliat", "TRF Transferència" }, cut.FindAll("#formapago_combobox option").Select(o => o.TextContent));
        // The count subtracts one for the leading empty option, so four banks are listed.
        Assert.Equal(4, cut.FindAll("#banc_combobox option").Count - 1);

        // Choosing a country also sets the bank country to the same value.
        Tria(cut, "#pais_combobox", "FR França");
        Assert.Equal("FR França", Triat(cut, "#paisbanc_combobox"));

        Tria(cut, "#paisbanc_combobox", "ES Espanya");
        Tria(cut, "#banc_combobox", "0182 BBVA BBVAESMMXXX");
        // Choosing a bank fills the BIC field from the bank's row.
        Assert.Equal("BBVAESMMXXX", Camp(cut, "bicsepa_textbox").GetAttribute("value"));

        // The account selector's list offers one button per account, named after the account code.
        // Clicking one fills the selector's input with the code and the account name.
        cut.Find("button[name=obrir-comptes]").Click();
        cut.WaitForElement("button[name=compte-41000001]").Click();
        Assert.Equal("41000001 Creditors diversos", cut.Find(".ads-compte-selector input").GetAttribute("value"));
    }
}
