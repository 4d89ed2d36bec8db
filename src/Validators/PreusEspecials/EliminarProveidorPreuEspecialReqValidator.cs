/*
 * Checks a request to delete a supplier special price: positive company and supplier codes, a
 * non-blank article code and a positive NumReg, each failure reporting a localized message keyed
 * by its Catalan text.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Validators.PreusEspecials
{
    public class EliminarProveidorPreuEspecialReqValidator : AbstractValidator<EliminarProveidorPreuEspecialReq>
    {
        public EliminarProveidorPreuEspecialReqValidator(IStringLocalizer<ProveidorsTranslation> localizer)
        {
            RuleFor(request => request.CodiEmpresa)
                .GreaterThan(0)
                .WithMessage(x => localizer["Empresa és un camp obligatori!"]);

            RuleFor(request => request.CodiProveidor)
                .GreaterThan(0)
                .WithMessage(x => localizer["Proveïdor és un camp obligatori!"]);

            // Null, empty and all-space codes all fail this rule.
            RuleFor(request => request.CodiArticle)
                .Must(x => !string.IsNullOrWhiteSpace(x))
                .WithMessage(x => localizer["Article és un camp obligatori!"]);

            // NumReg must be above zero, so 0 or any negative value fails as if it were missing.
            RuleFor(request => request.NumReg)
                .GreaterThan(0)
                .WithMessage(x => localizer["Article és un camp obligatori!"]);
        }
    }
}
