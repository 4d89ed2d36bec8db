/*
 * Renders the supplier form's special-prices tab and the article page's special-price fragments
 * through bUnit, then drives the grid buttons and the edit popup the way a user would. Rows are
 * seeded with Mediator first. The tests compare the grid's rendered text, read through Files, and
 * also the stored rows, read through Preus. Every save waits for the toast before the popup is
 * closed, and every delete is confirmed in the message popup.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.BlazorComponents.AdsToast;
using MyApp.CommonPlugin;
using MyApp.FormTabPlugin.Abstractions;
using MyApp.Proveidors.StdFormPlugin.Components;
using MyApp.Proveidors.StdFormPlugin.Pages;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// The special prices on the supplier's tab and on the article's page.
public class PreusEspecialsTests : ErpTest
{
    /// <summary>
    /// Adds supplier 101 with one price for each article passed, opens its form, and clicks the
    /// tab. The tab and the grid load asynchronously, so both steps wait up to five seconds. The
    /// method returns once the grid shows one row per seeded price.
    /// </summary>
    private async Task<IRenderedComponent<ProveidorFormView>> ObreTabAsync(params string[] articles)
    {
        var id = await AltaProveidorAsync();
        foreach (var article in articles) await Mediator.Send(PreuValid(article));
        // The URL is set before rendering, so the form reads the supplier's address as if the
        // browser had navigated there.
        Services.GetRequiredService<NavigationManager>().NavigateTo($"/proveidor_form/{id}");
        var cut = Render<ProveidorFormView>(p => p.Add(v => v.Id, id));
        cut.WaitForElement("#preus-especials-tab", TimeSpan.FromSeconds(5)).Click();
        cut.WaitForAssertion(() => Assert.Equal(articles.Length, Files(cut).Count), TimeSpan.FromSeconds(5));
        return cut;
    }

    /// <summary>
    /// Turns each grid row into its cell texts joined with "|", leaving out the first cell. For
    /// example: "CARGOL|Cargol 4 mm|REF-CARGOL|…".
    /// </summary>
    private static List<string> Files(IRenderedComponent<IComponent> cut)
        => cut.FindAll(".ads-grid tbody tr").Select(f => string.Join("|", f.QuerySelectorAll("td").Skip(1).Select(c => c.TextContent))).ToList();

    /// <summary>
    /// Takes the first row whose text contains the given text, so that text must be unique to the
    /// wanted row. It then returns that row's button with the given name attribute.
    /// </summary>
    private static IElement Boto(IRenderedComponent<IComponent> cut, string text, string boto)
        => cut.FindAll(".ads-grid tbody tr").First(f => f.TextContent.Contains(text)).QuerySelector($"button[name={boto}]")!;

    /// <summary>
    /// Finds the article option by its visible text and raises a change with that option's value,
    /// the way a user picks from the list.
    /// </summary>
    private static void Tria(IRenderedComponent<IComponent> cut, string text)
        => cut.Find("select[name=codiarticle_combobox]").Change(cut.FindAll("select[name=codiarticle_combobox] option").Single(o => o.TextContent == text).GetAttribute("value"));

    private static void GuardaIEspera(IRenderedComponent<IComponent> cut, string toast)
    {
        // the popup's form lies inside the supplier's form: it is found within its own component
        cut.FindComponent<ProveidorPreuEspecialForm>().Find("form[name=clientpreuespecial_form]").Submit();
        // Toasts appear asynchronously after the save, so the assertion is retried until one with
        // the expected text shows.
        cut.WaitForAssertion(() => Assert.Contains(toast, cut.FindAll(".blazored-toast").Select(t => t.TextContent.Trim())), TimeSpan.FromSeconds(5));
    }

    private static void Tanca(IRenderedComponent<IComponent> cut)
    {
        cut.Find(".ads-form-popup button[name=Tancar]").Click();
        // Closing the popup removes it from the markup. The test waits for that before it reads
        // the grid again.
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".ads-form-popup")));
    }

    /// <summary>
    /// Reads the stored prices, ordered by article and then NumReg. AsEnumerable is needed because
    /// C# does not allow tuple literals in a query's expression tree, so the tuples are built in
    /// memory.
    /// </summary>
    private List<(string, int, decimal)> Preus()
    {
        using var db = Db();
        return db.ProveidorsPreusEspecials.OrderBy(p => p.CodiArticle).ThenBy(p => p.NumReg).AsEnumerable().Select(p => (p.CodiArticle, p.NumReg, p.Preu)).ToList();
    }

    [Fact]
    public async Task TheTabListsTheSuppliersPrices()
    {
        var cut = await ObreTabAsync("CARGOL", "TACO");

        var avui = DateTime.Today.ToString("dd/MM/yyyy");
        // Both the price (4 decimals) and the dates are formatted in the current culture here,
        // just as the grid is expected to render them.
        Assert.Equal($"CARGOL|Cargol 4 mm|REF-CARGOL|{1.25m:n4}|{avui}|{DateTime.Today.AddMonths(1):dd/MM/yyyy}", Files(cut)[0]);
        Assert.StartsWith("TACO|Taco de niló|REF-TACO", Files(cut)[1]);
    }

    [Fact]
    public async Task NouAddsAPriceAndTheSameArticleGetsTheNextNumReg()
    {
        var cut = await ObreTabAsync("CARGOL");

        cut.Find("button[name=tt-new-model]").Click();
        cut.WaitForElement("select[name=codiarticle_combobox]");
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), cut.Find("input[name=dataini_dateedit]").GetAttribute("value"));
        // A new price starts today and ends on 31 December of the current year.
        Assert.Equal($"{DateTime.Today.Year}-12-31", cut.Find("input[name=datafi_dateedit]").GetAttribute("value"));
        Tria(cut, "CARGOL Cargol 4 mm");
        cut.Find("input[name=articleproveidor_textedit]").Change("REF-NOU");
        cut.Find("input[name=preu_spinedit]").Change("2.5");
        GuardaIEspera(cut, "Operació realitzada correctament.");
        Tanca(cut);

        cut.WaitForAssertion(() => Assert.Equal(2, Files(cut).Count));
        // Preus() orders CARGOL rows by NumReg, so index 1 is the new row. It received NumReg 2
        // because a CARGOL price already existed.
        Assert.Equal(("CARGOL", 2, 2.5m), Preus()[1]);
    }

    [Fact]
    public async Task AnInvalidPriceIsRefusedWithItsMessages()
    {
        var cut = await ObreTabAsync();

        cut.Find("button[name=tt-new-model]").Click();
        cut.WaitForElement("input[name=preu_spinedit]").Change("-1");
        // The end date is left at its default of 31 December this year, so a start date of 1
        // January next year falls after it and should give "Data Invalida!".
        cut.Find("input[name=dataini_dateedit]").Change($"{DateTime.Today.Year + 1}-01-01");
        GuardaIEspera(cut, "Registre invàlid, revisa els camps!");

        // The popup's Errors button opens a flyout listing each validation message.
        cut.Find(".ads-form-popup button[name=Errors]").Click();
        var errors = cut.Find(".ads-validation-flyout").TextContent;
        Assert.Contains("Article és un camp obligatori!", errors);
        Assert.Contains("Valor inferior a 0!", errors);
        Assert.Contains("Data Invalida!", errors);
        Assert.Empty(Preus());
    }

    [Fact]
    public async Task EditarShowsTheStoredValuesAndSavesAChange()
    {
        var cut = await ObreTabAsync("CARGOL");

        Boto(cut, "CARGOL", "tt-edit-model").Click();
        cut.WaitForAssertion(() => Assert.Equal("REF-CARGOL", cut.Find("input[name=articleproveidor_textedit]").GetAttribute("value")));
        // When editing, the article field is disabled, because the article is part of the price's
        // key.
        Assert.True(cut.Find("select[name=codiarticle_combobox]").HasAttribute("disabled"));
        // The spin editor renders its value in invariant culture, so the decimal point is a dot
        // regardless of the test culture.
        Assert.Equal("1.25", cut.Find("input[name=preu_spinedit]").GetAttribute("value"));
        cut.Find("input[name=preu_spinedit]").Change("0.99");
        GuardaIEspera(cut, "Operació realitzada correctament.");
        Tanca(cut);

        cut.WaitForAssertion(() => Assert.Contains($"{0.99m:n4}", Files(cut).Single()));
        Assert.Equal(("CARGOL", 1, 0.99m), Preus().Single());
    }

    [Fact]
    public async Task ClonarSavesACopyAsANewPrice()
    {
        var cut = await ObreTabAsync("CARGOL");

        Boto(cut, "CARGOL", "tt-clone-model").Click();
        cut.WaitForAssertion(() => Assert.Equal("REF-CARGOL", cut.Find("input[name=articleproveidor_textedit]").GetAttribute("value")));
        cut.Find("input[name=preu_spinedit]").Change("1.5");
        GuardaIEspera(cut, "Operació realitzada correctament.");
        Tanca(cut);

        cut.WaitForAssertion(() => Assert.Equal(2, Files(cut).Count));
        // The clone is stored as a second CARGOL row with NumReg 2, and the original row stays
        // unchanged.
        Assert.Equal(new[] { ("CARGOL", 1, 1.25m), ("CARGOL", 2, 1.5m) }, Preus());
    }

    [Fact]
    public async Task APriceIsDeletedFromTheGridAndFromThePopup()
    {
        var cut = await ObreTabAsync("CARGOL", "TACO");
        // The data source is captured before anything changes, so the null check after the delete
        // applies to the instance that produced the first rows.
        var origen = cut.FindComponent<ProveidorPreuEspecialGrid>().Instance.Controller.DataSource;

        Boto(cut, "TACO", "tt-delete-model").Click();
        // Deleting asks for confirmation first. The primary button of the message popup confirms
        // it.
        cut.Find(".ads-message-popup button[name=primary]").Click();
        cut.WaitForAssertion(() => Assert.Single(Files(cut)));
        Assert.Null(origen.QueryableSource);

        Boto(cut, "CARGOL", "tt-edit-model").Click();
        // The popup's Eliminar button starts out disabled, so the test waits until it is enabled
        // before clicking.
        cut.WaitForElement(".ads-form-popup button[name=Eliminar]:not([disabled])").Click();
        cut.Find(".ads-message-popup button[name=primary]").Click();

        cut.WaitForAssertion(() => Assert.Empty(Files(cut)));
        // A delete made from the popup also closes the popup.
        Assert.Empty(cut.FindAll(".ads-form-popup"));
        Assert.Empty(Preus());
    }

    [Fact]
    public async Task TheArticlePageListsEverySuppliersPriceAndEditsOne()
    {
        await AltaProveidorAsync();
        await AltaProveidorAsync(102);
        await Mediator.Send(PreuValid());
        await Mediator.Send(PreuValid() with { CodiProveidor = 102 });
        // The AdsToast is rendered alongside the fragments so that GuardaIEspera can find the save
        // toasts. The fragments come from every registered article-tab plugin for the CARGOL
        // article's Id.
        var tabs = new List<RenderFragment> { b => { b.OpenComponent<AdsToast>(0); b.CloseComponent(); } };
        foreach (var plugin in Services.GetRequiredService<GenericPluginProvider<IArticleProveidorPreuEspecialFormTabPlugin>>().GetPlugins())
            tabs.AddRange(await plugin.GetProveidorPreuEspecialTabItemsAsync(IdCargol));

        // All fragments are rendered inside one root component, in list order, with the toast
        // first.
        var cut = Render(b => tabs.ForEach(t => b.AddContent(0, t)));

        cut.WaitForAssertion(() => Assert.Equal(2, Files(cut).Count));
        Assert.All(Files(cut), f => Assert.Contains("Ferreteria Pi SL|REF-CARGOL", f));
        var origen = cut.FindComponent<ProveidorPreuEspecialGridTabFragmentForArticle>().Instance.Controller.DataSource;
        // On this grid, supplier 102's row is the one whose text contains "102".
        Boto(cut, "102", "tt-edit-model").Click();
        cut.WaitForElement("input[name=articleproveidor_textedit]").Change("REF-102");
        GuardaIEspera(cut, "Operació realitzada correctament.");
        Tanca(cut);
        // Here the first column is the supplier code, followed by the supplier's fiscal name,
        // where the supplier tab shows the article instead.
        cut.WaitForAssertion(() => Assert.Contains(Files(cut), f => f.StartsWith("102|Ferreteria Pi SL|REF-102")));
        Assert.Null(origen.QueryableSource);
    }
}
