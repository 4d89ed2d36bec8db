/*
 * Drives the supplier requests through the mediator and then reopens the database with a new
 * context to check what was stored. Tests that need an existing supplier first run the alta
 * helper, so later requests depend on that order. The last test goes through the form facade
 * instead of the mediator. It checks the chosen port from model to stored row and back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Facades;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// Data side of the supplier form: its requests through IMediator.
public class ProveidorRequestsTests : ErpTest
{
    [Fact]
    public async Task AltaStoresTheSupplierAndAnswersItsKeys()
    {
        // The valid alta answer carries both the generated Id and the key DTO, here expected to
        // hold supplier code 101.
        var res = await Mediator.Send(ProveidorValid());

        Assert.True(res.Succeeded);
        Assert.Equal(101, res.Data.ProveidorPkeysDto.CodiProveidor);
        // Reads through a separate disposable context, and SingleAsync throws unless exactly one
        // supplier row exists, so it also checks that there are no extra rows.
        using var db = Db();
        var stored = await db.Proveidors.SingleAsync();
        Assert.Equal(res.Data.Id, stored.Id);
        Assert.Equal("Ferreteria Pi SL", stored.NomFiscal);
        Assert.Equal("1", stored.CodiSiiIdType);
    }

    [Fact]
    public async Task AltaOfAnInvalidOrRepeatedSupplierFailsAndStoresNothingNew()
    {
        // An empty fiscal name must fail with the single generic invalid-record message.
        var invalid = await Mediator.Send(ProveidorValid() with { NomFiscal = "" });
        Assert.False(invalid.Succeeded);
        Assert.Equal("Registre invàlid, revisa els camps!", invalid.Messages.Single());

        await AltaProveidorAsync();
        // Sending the same valid request a second time reuses the company and supplier code of the
        // stored one, so it must fail.
        var repeated = await Mediator.Send(ProveidorValid());
        Assert.False(repeated.Succeeded);

        using var db = Db();
        // A count of 1 shows that neither the invalid alta nor the repeated one added a row.
        Assert.Equal(1, await db.Proveidors.CountAsync());
    }

    [Fact]
    public async Task ModificarChangesTheSupplierAndFailsForAMissingOne()
    {
        await AltaProveidorAsync();
        // Targets code 101, the code the alta is expected to create, and changes the name,
        // country, town and port.
        var canvi = new ModificarProveidorReq
        {
            CodiEmpresa = CodiEmpresa, CodiProveidor = 101, NomFiscal = "Nou nom", RaoSocial = "Nova raó", CodiPais = "FR",
            CodiPaisBanc = "FR", CodiFormaPago = "COMP", CodiModalitatIva = 2, CodiMonedaFac = "USD", CodiSiiIdType = "2",
            Ports = PortsEnum.Deguts, Poblacio = "Girona"
        };

        Assert.True((await Mediator.Send(canvi)).Succeeded);
        // The with-expression keeps every other field but points at code 999, which no alta
        // created.
        Assert.False((await Mediator.Send(canvi with { CodiProveidor = 999 })).Succeeded);

        using var db = Db();
        var stored = await db.Proveidors.SingleAsync();
        // A tuple checks four stored fields in one assertion; CodiPorts holds the Ports value that
        // was sent.
        Assert.Equal(("Nou nom", "FR", "Girona", PortsEnum.Deguts), (stored.NomFiscal, stored.CodiPais, stored.Poblacio, stored.CodiPorts));
    }

    [Fact]
    public async Task EliminarRemovesTheSupplierWithItsSpecialPrices()
    {
        await AltaProveidorAsync();
        // Adds a special price for the supplier so the delete has a dependent row.
        await Mediator.Send(PreuValid());

        var res = await Mediator.Send(new EliminarProveidorReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101 });

        Assert.True(res.Succeeded);
        using var db = Db();
        Assert.Empty(db.Proveidors);
        // Both tables must be empty, so deleting the supplier must take its special prices with
        // it.
        Assert.Empty(db.ProveidorsPreusEspecials);
    }

    [Fact]
    public async Task ObtenirModificarFillsEveryReference()
    {
        var id = await AltaProveidorAsync();

        // Loads by Id rather than by company and code, and each reference code must come back as
        // its related object.
        var model = (await Mediator.Send(new ObtenirProveidorModificarReq { Id = id })).Data;

        Assert.Equal(id, model.Id);
        Assert.Equal("Espanya", model.Pais.NomPais);
        Assert.Equal("Espanya", model.PaisBanc.NomPais);
        Assert.Equal("Euro", model.Moneda.NomMoneda);
        Assert.Equal("Transferència", model.FormaPago.NomFormaPago);
        Assert.Equal("Règim general", model.ModalitatIva.Descripcio);
        Assert.Equal("Agència Barcelona", model.Creditor.NomFiscal);
        Assert.Equal("CaixaBank", model.Banc.NomBanc);
        Assert.Equal("Proveïdors nacionals", model.CompteComptable.NomCompte);
        Assert.Equal("NIF", model.SiiIdType.NomSiiIdType);
        Assert.Equal("CaixaBank c/c principal", model.BancEmpresa.NomBanc);
        Assert.Equal("Català", model.Idioma.NomIdioma);
        Assert.Equal(ClasseTercerEnum.Intracomunitari, model.ProveidorClasse.Type);
        Assert.Equal(PortsEnum.Pagats, model.Port.Type);
    }

    [Fact]
    public async Task ObtenirClonarGivesACopyWithoutIdCodeNamesOrAccount()
    {
        var id = await AltaProveidorAsync();

        var model = (await Mediator.Send(new ObtenirProveidorClonarReq { Id = id })).Data;

        // Identity, code, both names and the account code are cleared, while references such as
        // country and port stay filled.
        Assert.Equal((Guid.Empty, 0, "", "", ""), (model.Id, model.CodiProveidor, model.NomFiscal, model.RaoSocial, model.CodiCompte));
        // With the account code cleared, the account object is null too.
        Assert.Null(model.CompteComptable);
        Assert.Equal("Espanya", model.Pais.NomPais);
        Assert.Equal(PortsEnum.Pagats, model.Port.Type);
    }

    [Fact]
    public async Task ThePortChosenInTheFormIsStoredAndComesBack()
    {
        var facade = Services.GetRequiredService<IProveidorFormFacade>();
        // Starts from the facade's alta model and sets only the fields the alta needs, using tuple
        // assignments.
        var model = await facade.InitAltaModelAsync();
        (model.CodiProveidor, model.NomFiscal, model.RaoSocial, model.CodiFormaPago) = (7, "Nom", "Raó", "COMP");
        (model.CodiModalitatIva, model.CodiSiiIdType, model.CodiCreditor) = (1, "1", 1);
        model.Port = new PortTypeWrapper { Type = PortsEnum.Deguts };

        var alta = await facade.AltaModelAsync(model);

        // Reads the new row back by the Id that the alta returned; the port type must match the
        // one chosen in the model.
        Assert.Equal(PortsEnum.Deguts, (await facade.InitModificarModelAsync(alta.Data.Id)).Port.Type);
    }
}
