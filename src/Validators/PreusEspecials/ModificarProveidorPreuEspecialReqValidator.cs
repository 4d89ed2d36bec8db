/*
 * Validates a request that modifies a supplier's special price. The identifying codes must be
 * positive, the article code must contain text, amounts and discounts may not be negative, and the
 * start date may not come after the end date. Each failing rule yields a localized message.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Validators.PreusEspecials;

public class ModificarProveidorPreuEspecialReqValidator :  AbstractValidator<ModificarProveidorPreuEspecialReq>
{
    public ModificarProveidorPreuEspecialReqValidator(IStringLocalizer<ProveidorsTranslation> localizer)
    {
        // Messages are passed as lambdas, so the localizer is read only when a rule fails, using
        // the culture current at validation time.
        RuleFor(request => request.CodiEmpresa).GreaterThan(0).WithMessage(x => 
            localizer["Empresa és un camp obligatori!"]);
        RuleFor(request => request.CodiProveidor).GreaterThan(0).WithMessage(x => 
            localizer["Proveïdor és un camp obligatori!"]);
        // Rejects null, empty and whitespace-only codes.
        RuleFor(request => request.CodiArticle).Must(x => !string.IsNullOrWhiteSpace(x)).WithMessage(x => 
            localizer["Article és un camp obligatori!"]);
        RuleFor(request => request.NumReg).GreaterThan(0).WithMessage(x => 
            localizer["Article és un camp obligatori!"]);
        // Zero passes; only negative values fail.
        RuleFor(request => request.Preu).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.DteUnit).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.PorDte1).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.PorDte2).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        // The range is checked from both ends, so a start after the end reports two errors with
        // the same message.
        RuleFor(request => request.DataIni).LessThanOrEqualTo(request => request.DataFin).WithMessage(x => 
            localizer["Data Invalida!"]);
        RuleFor(request => request.DataFin).GreaterThanOrEqualTo(request => request.DataIni).WithMessage(x => 
            localizer["Data Invalida!"]);
    }
}
