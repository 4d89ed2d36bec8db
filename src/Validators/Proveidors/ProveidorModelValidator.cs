/*
 * Checks a ProveidorModel with FluentValidation: required names and lookups, text length limits,
 * and Spanish tax ID and IBAN checks that apply only when a country code equals "ES". Each failure
 * message is looked up through the injected localizer, using the Catalan text as the key.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Common;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Validators.Proveidors;


public class ProveidorModelValidator : AbstractValidator<ProveidorModel>
{
    /// <summary>
    /// The message lambdas capture the localizer, so the lookup runs only when a rule fails and its
    /// message is built.
    /// </summary>
    public ProveidorModelValidator(IStringLocalizer<ProveidorsTranslation> localizer)
    {
        // A value made only of spaces fails the Must check. MaximumLength(40) then counts every
        // character, spaces included.
        RuleFor(request => request.NomFiscal).Must(x => !string.IsNullOrWhiteSpace(x))
        .WithMessage(x => localizer["Nom fiscal és un camp obligatori!"]).MaximumLength(40)
        .WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);

        RuleFor(request => request.RaoSocial).Must(x => !string.IsNullOrWhiteSpace(x))
        .WithMessage(x => localizer["Raó social és un camp obligatori!"]).MaximumLength(40)
        .WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);

        // The 20-character cap holds for every country. The stricter 9-character rule below adds
        // to it when CodiPais is ES.
        RuleFor(request => request.Cif).MaximumLength(20)
        .WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);

        //Si el codiPais = ES, el CIF/NIF ha de contenir 9 caracters
        RuleFor(request => request.Cif)
            .Length(9)
            .When(x => x.Cif.Any() && x.CodiPais == "ES")
            .WithMessage(x => localizer["Un NIF/CIF ha de ser de 9 caràcters"]);

        //Si el pais del banc -> codiPais = ES valida que el CIF/NIF introduït sigui correcte
        RuleFor(request => request.Cif)
            .Must(cif => AdsUtils.ValidaCifONif(cif))
            .When(model => model.PaisBanc?.CodiPais == "ES" && model.Cif.Count() == 9)
            .WithMessage(x => localizer["CIF/NIF invàlid"]);


        /*Validació de camps obligatoris*/
        RuleFor(request => request.Pais)
        .Must(x => x is not null)
        .WithMessage(x => localizer["País és un camp obligatori!"]);

        RuleFor(request => request.FormaPago)
        .Must(x => x is not null)
        .WithMessage(x => localizer["Forma pago és un camp obligatori!"]);

        // A null PaisBanc also makes the ?. checks in the CIF and IBAN rules compare null to "ES",
        // so both of those rules are skipped.
        RuleFor(request => request.PaisBanc)
        .Must(x => x is not null)
        .WithMessage(x => localizer["Pais banc és un camp obligatori!"]);

        // The IBAN check digit is validated only for a Spanish bank whose payment form is missing
        // or not DOMI. For example, a Spanish bank with a DOMI payment form skips the check.
        RuleFor(request => request.CodiIbanNormalitzat)
            .Must(AdsUtils.ValidarDigitControlIban)
            .When(model =>
            {
                if (model.PaisBanc?.CodiPais == "ES")
                {
                    var formaPago = model.FormaPago;
                    return formaPago is null
                        || formaPago.TipusEfecteCobrament != Common.Enums.TipusEfecteCobramentEnum.DOMI;
                }

                // For any non-Spanish or missing bank country, When returns false and the IBAN is
                // not checked.
                return false;
            })
            .WithMessage(x => localizer["Digit control IBAN SEPA invalid."]);

        RuleFor(request => request.ModalitatIva)
        .Must(x => x is not null)
        .WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);

        RuleFor(request => request.Moneda)
        .Must(x => x is not null)
        .WithMessage(x => localizer["Moneda Facturació és un camp obligatori!"]);

        RuleFor(request => request.SiiIdType)
        .Must(x => x is not null)
        .WithMessage(x => localizer["SII Tipus és un camp obligatori!"]);

        RuleFor(request => request.Creditor)
        .Must(x => x is not null)
        .WithMessage(x => localizer["Agència és un camp obligatori!"]);
    }

}
