/*
 * Validates a request to modify a supplier using FluentValidation rules registered in the
 * constructor. Each failing rule reports a message looked up through the localizer. Several rules
 * depend on other fields, such as the country code and the payment method.
 */
using System.Linq;
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Common;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Validators.Proveidors;

public class ModificarProveidorReqValidator: AbstractValidator<ModificarProveidorReq>
{
    public ModificarProveidorReqValidator(IStringLocalizer<ProveidorsTranslation> localizer)
    {
        RuleFor(request => request.CodiEmpresa).GreaterThan(0).WithMessage(x => localizer["Empresa és un camp obligatori!"]);
        RuleFor(request => request.CodiProveidor).GreaterThan(0).WithMessage(x => localizer["Proveïdor és un camp obligatori!"]);
        // The whitespace check and the length check both run, so 41 spaces yields two errors. A
        // null value fails only the first, since the length rule accepts null.
        RuleFor(request => request.NomFiscal).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Nom fiscal és un camp obligatori!"]).MaximumLength(40).WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);
        RuleFor(request => request.RaoSocial).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Raó social és un camp obligatori!"]).MaximumLength(40).WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);
        RuleFor(request => request.Cif).MaximumLength(20).WithMessage(x => localizer["Màxim {MaxLength} caràcters"]);
        // Only a non-empty value whose country code is exactly "ES" must be 9 characters long;
        // "es" or any other country skips this rule and the next one.
        RuleFor(request => request.Cif).Length(9).When(x => x.Cif is not null && x.Cif.Any() && x.CodiPais == "ES").WithMessage(x => localizer["Un NIF/CIF ha de ser de 9 caràcters"]);
        // The check through AdsUtils.ValidaCifONif runs only at exactly 9 characters, so a
        // wrong-length value gets the length message and not this one as well.
        RuleFor(request => request.Cif).Must(cif => AdsUtils.ValidaCifONif(cif)).When(model => model.CodiPais == "ES" && model.Cif is not null && model.Cif.Count() == 9).WithMessage(x => localizer["CIF/NIF invàlid"]);
        RuleFor(request => request.CodiPais).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["País és un camp obligatori!"]);
        RuleFor(request => request.CodiPaisBanc).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Pais banc és un camp obligatori!"]);
        RuleFor(request => request.CodiFormaPago).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Forma pago és un camp obligatori!"]);
        // The comparison is case-sensitive: only "TRF" makes the company bank required, and any
        // other payment code allows zero.
        RuleFor(request => request.CodiBancEmpresa).GreaterThan(0).When(x => x.CodiFormaPago is not null && x.CodiFormaPago.Equals("TRF")).WithMessage(x => localizer["Banc Empresa és un camp obligatori!"]);
        RuleFor(request => request.CodiModalitatIva).GreaterThan(0).WithMessage(x => localizer["Modalitat Iva és un camp obligatori!"]);
        RuleFor(request => request.CodiMonedaFac).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["Moneda Facturació és un camp obligatori!"]);
        RuleFor(request => request.CodiSiiIdType).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => localizer["SII Tipus és un camp obligatori!"]);
    }
}
