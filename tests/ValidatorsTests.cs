/*
 * Resolves each IValidator<T> from the container and checks the messages it gives for the supplier
 * alta, modification, form model, special price and delete types. Errors turns a validation result
 * into its message strings, so a test can assert an exact ordered list or only membership. Most
 * cases start from a valid instance and change one field with a record with-expression. That way
 * each expected message is tied to one rule.
 */
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// The rules the validators registered by PluginModule hold, grouped by validator.
public class ValidatorsTests : ErpTest
{
    /// <summary>
    /// Uses synchronous Validate and keeps only ErrorMessage, so tests compare message text and
    /// order but not property names.
    /// </summary>
    private IEnumerable<string> Errors<T>(T model)
        => Services.GetRequiredService<IValidator<T>>().Validate(model).Errors.Select(e => e.ErrorMessage);

    [Fact]
    public void AltaProveidorReqValidator()
    {
        Assert.Empty(Errors(ProveidorValid()));
        // 41 characters is one past the 40 limit.
        Assert.Contains("Màxim 40 caràcters", Errors(ProveidorValid() with { NomFiscal = new string('x', 41) }));
        // A five-character value fails the nine-character rule.
        Assert.Contains("Un NIF/CIF ha de ser de 9 caràcters", Errors(ProveidorValid() with { Cif = "B1234" }));
        // Nine characters but failing the check gives the invalid CIF/NIF message.
        Assert.Contains("CIF/NIF invàlid", Errors(ProveidorValid() with { Cif = "B12345678" }));
        Assert.Empty(Errors(ProveidorValid() with { Cif = "12345678Z" }));
        // Values with a leading digit and with a leading X are both accepted.
        Assert.Empty(Errors(ProveidorValid() with { Cif = "X1234567L" }));
        // With country FR the length and check rules are skipped, so a five-character value
        // passes.
        Assert.Empty(Errors(ProveidorValid() with { CodiPais = "FR", Cif = "FR123" }));
        Assert.Contains("Banc Empresa és un camp obligatori!", Errors(ProveidorValid() with { CodiBancEmpresa = 0 }));
        // Company bank is required unless the payment form is COMP, as this pair of cases shows.
        Assert.Empty(Errors(ProveidorValid() with { CodiBancEmpresa = 0, CodiFormaPago = "COMP" }));
        // The exact list follows the validator's rule order, and a RaoSocial of one space counts
        // as missing.
        Assert.Equal(new[] { "Empresa és un camp obligatori!", "Raó social és un camp obligatori!", "SII Tipus és un camp obligatori!", "Agència és un camp obligatori!" },
            Errors(ProveidorValid() with { CodiEmpresa = 0, RaoSocial = " ", CodiSiiIdType = "", CodiCreditor = 0 }));
    }

    [Fact]
    public void ModificarProveidorReqValidator()
    {
        // This instance already uses COMP, so it needs no company bank.
        var valid = new ModificarProveidorReq
        {
            CodiEmpresa = 1, CodiProveidor = 101, NomFiscal = "N", RaoSocial = "R", CodiPais = "ES", CodiPaisBanc = "ES",
            CodiFormaPago = "COMP", CodiModalitatIva = 1, CodiMonedaFac = "EUR", CodiSiiIdType = "1"
        };
        Assert.Empty(Errors(valid));
        Assert.Contains("CIF/NIF invàlid", Errors(valid with { Cif = "A1234567X" }));
        Assert.Contains("Proveïdor és un camp obligatori!", Errors(valid with { CodiProveidor = 0 }));
        // Switching to TRF makes company bank required, since CodiBancEmpresa is left unset.
        Assert.Contains("Banc Empresa és un camp obligatori!", Errors(valid with { CodiFormaPago = "TRF" }));
        Assert.Contains("Moneda Facturació és un camp obligatori!", Errors(valid with { CodiMonedaFac = "" }));
    }

    [Fact]
    public void ProveidorModelValidator()
    {
        var model = new ProveidorModel
        {
            NomFiscal = "N", RaoSocial = "R", Pais = new PaisMinimalRes { CodiPais = "ES" }, PaisBanc = new PaisMinimalRes { CodiPais = "ES" },
            FormaPago = new FormaPagoMinimalRes { CodiFormaPago = "TRF" }, ModalitatIva = new(), Moneda = new(), SiiIdType = new(), Creditor = new(),
            Iban = "ES91", CodiBanc = "2100", Sucursal = "0418", DigCtrl = "45", NumCompta = "0200051332"
        };
        // The filled bank parts pass the IBAN check, and changing only DigCtrl to 46 makes it
        // fail.
        Assert.Empty(Errors(model));

        model.DigCtrl = "46";
        Assert.Equal(new[] { "Digit control IBAN SEPA invalid." }, Errors(model));
        // A payment form whose effect type is DOMI clears the IBAN error, even though DigCtrl is
        // still 46.
        model.FormaPago = new FormaPagoMinimalRes { TipusEfecteCobrament = TipusEfecteCobramentEnum.DOMI };
        Assert.Empty(Errors(model));

        model.Cif = "B12345678";
        // With bank country ES, B12345678 fails the CIF check.
        Assert.Contains("CIF/NIF invàlid", Errors(model));
        model.PaisBanc = new PaisMinimalRes { CodiPais = "FR" };
        // Checked on a new empty model: a missing bank country is reported as required.
        Assert.Contains("Pais banc és un camp obligatori!", Errors(new ProveidorModel()));
        // Once the bank country is FR, the same CIF no longer gives the invalid message.
        Assert.DoesNotContain("CIF/NIF invàlid", Errors(model));
    }

    [Fact]
    public void PreuEspecialValidators()
    {
        // Equal start and end dates are allowed, and default numbers are valid.
        var model = new ProveidorPreuEspecialModel { Article = new(), DataIni = DateTime.Today, DataFin = DateTime.Today };
        Assert.Empty(Errors(model));
        // A negative unit discount and a start date after the end date give these messages; the
        // date message appears twice, once for each date rule.
        Assert.Equal(new[] { "Article és un camp obligatori!", "Valor inferior a 0!", "Data Invalida!", "Data Invalida!" },
            Errors(new ProveidorPreuEspecialModel { DteUnit = -1, DataIni = DateTime.Today.AddDays(1), DataFin = DateTime.Today }));

        Assert.Empty(Errors(PreuValid()));
        // PreuValid takes an article code, and a blank one is reported as missing.
        Assert.Contains("Article és un camp obligatori!", Errors(PreuValid(" ")));
        Assert.Contains("Data Invalida!", Errors(PreuValid() with { DataFin = DateTime.Today.AddDays(-1) }));

        var modificar = new ModificarProveidorPreuEspecialReq { CodiEmpresa = 1, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 1 };
        Assert.Empty(Errors(modificar));
        Assert.Contains("Valor inferior a 0!", Errors(new ModificarProveidorPreuEspecialReq { CodiEmpresa = 1, CodiProveidor = 101, CodiArticle = "CARGOL", NumReg = 1, PorDte2 = -1 }));
        // Leaving NumReg unset gives the article-required message rather than one of its own.
        Assert.Contains("Article és un camp obligatori!", Errors(new ModificarProveidorPreuEspecialReq { CodiEmpresa = 1, CodiProveidor = 101, CodiArticle = "CARGOL" }));

        // An empty delete request gives the company and supplier messages and then the article
        // message twice, matching the NumReg case above.
        Assert.Equal(new[] { "Empresa és un camp obligatori!", "Proveïdor és un camp obligatori!", "Article és un camp obligatori!", "Article és un camp obligatori!" },
            Errors(new EliminarProveidorPreuEspecialReq()));
        Assert.Equal(new[] { "Empresa és un camp obligatori!", "Proveïdor és un camp obligatori!" }, Errors(new EliminarProveidorReq()));
    }
}
