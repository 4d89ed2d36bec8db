/*
 * Validates a special-price model: an article must be set, price and discount values may not be
 * negative, and the start date may not come after the end date, each failure giving a localized
 * message.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Validators.PreusEspecials;

public class ProveidorPreuEspecialModelValidator :  AbstractValidator<ProveidorPreuEspecialModel>
{
    public ProveidorPreuEspecialModelValidator(IStringLocalizer<ProveidorsTranslation> localizer)
    {
        // Only a null article fails here, with no text check, unlike the request validator's
        // article code.
        RuleFor(request => request.Article).Must(x => x != null).WithMessage(x => 
            localizer["Article és un camp obligatori!"]);
        RuleFor(request => request.Preu).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.DteUnit).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.PorDte1).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        RuleFor(request => request.PorDte2).GreaterThanOrEqualTo(0).WithMessage(x => 
            localizer["Valor inferior a 0!"]);
        // Equal dates pass, while a reversed range fails both this rule and the next.
        RuleFor(request => request.DataIni).LessThanOrEqualTo(request => request.DataFin).WithMessage(x => 
            localizer["Data Invalida!"]);
        RuleFor(request => request.DataFin).GreaterThanOrEqualTo(request => request.DataIni).WithMessage(x => 
            localizer["Data Invalida!"]);
    }
}
