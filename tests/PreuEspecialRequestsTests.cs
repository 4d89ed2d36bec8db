/*
 * Sends the plugin's special-price requests straight through IMediator, with no UI, and checks
 * both the response and the rows that Db() then reads back. It also runs the host queries the
 * supplier form relies on against the seeded data. Each test starts from an empty price table.
 * Supplier 101 has to exist before PreuValid can succeed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Application.Features.CreditorFeatures.Services;
using MyApp.Application.Features.ParametreFeatures.Queries;
using MyApp.Application.Features.SiiIdTypeFeatures.Queries;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// Data side of the special-price jobs: their requests through IMediator, and the host's queries the form reads.
public class PreuEspecialRequestsTests : ErpTest
{
    [Fact]
    public async Task AltaNumbersEachArticlesPricesAndAnswersTheKeys()
    {
        await AltaProveidorAsync();

        var primer = await Mediator.Send(PreuValid());
        var segon = await Mediator.Send(PreuValid());
        var altreArticle = await Mediator.Send(PreuValid("TACO"));

        // NumReg counts up within each article: two CARGOL prices get 1 and 2, and the first TACO
        // price starts again at 1.
        Assert.Equal((1, 2, 1), (primer.Data.PkeysReq.NumReg, segon.Data.PkeysReq.NumReg, altreArticle.Data.PkeysReq.NumReg));
        Assert.Equal(("CARGOL", 101), (segon.Data.PkeysReq.CodiArticle, segon.Data.PkeysReq.CodiProveidor));
    }

    [Fact]
    public async Task AltaFailsForAMissingSupplierOrAnInvalidPriceAndStoresNothing()
    {
        // Sent before supplier 101 exists, so this is the missing-supplier case.
        var senseProveidor = await Mediator.Send(PreuValid());
        await AltaProveidorAsync();
        var negatiu = await Mediator.Send(PreuValid(preu: -1));

        Assert.False(senseProveidor.Succeeded);
        // A negative price produces exactly one response message, the generic invalid-record text,
        // and not the field-level errors.
        Assert.Equal("Registre invàlid, revisa els camps!", negatiu.Messages.Single());
        using var db = Db();
        // A new context checks that neither failed request left a row behind.
        Assert.Empty(db.ProveidorsPreusEspecials);
    }

    [Fact]
    public async Task ModificarAndEliminarChangeTheRightPrice()
    {
        await AltaProveidorAsync();
        await Mediator.Send(PreuValid());
        await Mediator.Send(PreuValid());

        var modificat = await Mediator.Send(new ModificarProveidorPreuEspecialReq
        {
            CodiEmpresa = CodiEmpresa, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 2, ArticleProveidor = "NOVA",
            Preu = 3, DataIni = DateTime.Today, DataFin = DateTime.Today
        });
        // With NumReg 2 changed and NumReg 1 deleted, exactly one row should remain, and it should
        // carry the edited values.
        var eliminat = await Mediator.Send(new EliminarProveidorPreuEspecialReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 1 });

        Assert.True(modificat.Succeeded && eliminat.Succeeded);
        using var db = Db();
        var resta = await db.ProveidorsPreusEspecials.SingleAsync();
        Assert.Equal((2, "NOVA", 3m), (resta.NumReg, resta.ArticleProveidor, resta.Preu));
    }

    [Fact]
    public async Task ObtenirModificarAndClonarGiveThePriceWithItsArticle()
    {
        await AltaProveidorAsync();
        await Mediator.Send(PreuValid());

        // Both queries read the same stored price. Modificar keeps the row's Id, while Clonar
        // clears it to Guid.Empty, so saving the clone inserts a new row. Both fill in the related
        // article.
        var modificar = (await Mediator.Send(new ObtenirProveidorPreuEspecialModificarReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 1 })).Data;
        var clonar = (await Mediator.Send(new ObtenirProveidorPreuEspecialClonarReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 1 })).Data;

        Assert.NotEqual(Guid.Empty, modificar.Id);
        // The article name is taken from the seeded article table and is not stored on the price
        // row.
        Assert.Equal("Cargol 4 mm", modificar.Article.NomArticle);
        Assert.Equal(Guid.Empty, clonar.Id);
        Assert.Equal(("CARGOL", 1.25m), (clonar.Article.CodiArticle, clonar.Preu));
    }

    [Fact]
    public async Task TabularListsTheSuppliersPricesWithTheArticlesName()
    {
        await AltaProveidorAsync();
        await AltaProveidorAsync(102);
        await Mediator.Send(PreuValid());
        // `with` copies the record and changes only the supplier, so both suppliers get a price
        // for the same article.
        await Mediator.Send(PreuValid() with { CodiProveidor = 102 });

        var files = (await Mediator.Send(new ObtenirProveidorPreusEspecialsTabularReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101 })).Data.ToList();

        // Supplier 102's price is filtered out, so Single() proves the list holds only supplier
        // 101's rows.
        Assert.Equal(("CARGOL", "Cargol 4 mm", 101), (files.Single().CodiArticle, files.Single().Descripcio, files.Single().CodiProveidor));
    }

    [Fact]
    public async Task PerArticleListsEverySuppliersPriceAndFailsForAnUnknownArticle()
    {
        await AltaProveidorAsync();
        await AltaProveidorAsync(102);
        await Mediator.Send(PreuValid());
        await Mediator.Send(PreuValid() with { CodiProveidor = 102 });
        await Mediator.Send(PreuValid("TACO"));

        // Looked up by the article's Id, not its code, so both suppliers' CARGOL prices qualify
        // and the TACO price is left out.
        var files = (await Mediator.Send(new ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq { CodiEmpresa = CodiEmpresa, IdArticle = IdCargol })).Data.ToList();
        // The context count is captured before the failing call, so the last assertion shows the
        // failed request disposed every context it opened.
        var oberts = ContextsOberts;
        var desconegut = await Mediator.Send(new ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq { CodiEmpresa = CodiEmpresa, IdArticle = Guid.NewGuid() });

        // Sorted before comparing, because the order of the returned rows is not asserted.
        Assert.Equal(new[] { 101, 102 }, files.Select(f => f.CodiProveidor).OrderBy(c => c));
        Assert.All(files, f => Assert.Equal("Ferreteria Pi SL", f.NomProveidor));
        Assert.False(desconegut.Succeeded);
        Assert.Equal(oberts, ContextsOberts);
    }

    [Fact]
    public async Task TheHostsQueriesReadTheSessionsCompany()
    {
        // Parameter 400 of company 1 is seeded with "S", the same parameter the form test later
        // sets to "N" to hide the SII field.
        var parametre = await Mediator.Send(new GetParametreMinimalQuery(CodiEmpresa, 400));
        var tipusSii = await Mediator.Send(new GetSiiIdTypesMinimalQuery());
        // The creditor service is resolved directly from the container and is not sent through
        // Mediator.
        var creditors = await Services.GetRequiredService<IObtenirCreditorsSvc>().GetCreditorsMinimalPerEmpresaAsync(CodiEmpresa, default);

        Assert.Equal("S", parametre.Data.Valor);
        Assert.Equal(3, tipusSii.Data.Count);
        Assert.Equal(new[] { "Agència Barcelona", "Agència Girona" }, creditors.Select(c => c.NomFiscal));
    }
}
