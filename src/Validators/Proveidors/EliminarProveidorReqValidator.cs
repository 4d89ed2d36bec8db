/*
 * Checks a supplier deletion request: the company code and the supplier code must both be greater
 * than zero, and each one that is not fails with its own localized required-field message.
 */
using FluentValidation;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using Microsoft.Extensions.Localization;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;


namespace MyApp.Proveidors.StdFormPlugin.Validators.Proveidors;

public class EliminarProveidorReqValidator : AbstractValidator<EliminarProveidorReq>
{
    public EliminarProveidorReqValidator(IStringLocalizer<ProveidorsTranslation> localizer)
    {
        RuleFor(request => request.CodiEmpresa)
            .GreaterThan(0)
            .WithMessage(x => localizer["Empresa és un camp obligatori!"]);

        RuleFor(request => request.CodiProveidor)
            .GreaterThan(0)
            .WithMessage(x => localizer["Proveïdor és un camp obligatori!"]);
    }
}
