/*
 * Declares the data access the supplier form relies on: add, modify and delete of ProveidorModel,
 * the per-session existence check, model initialisers for new, edited and cloned records, and the
 * asynchronous loaders behind the form's combos and parameter lookup.
 */
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.ParametreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Common.Enums;

namespace MyApp.Proveidors.StdFormPlugin.Facades;

public interface IProveidorFormFacade :
    IAltaFormFacade<AltaProveidorRes, ProveidorModel>,
    IModificarFormFacade<ModificarProveidorRes, ProveidorModel>,
     IEliminarFormFacade<EliminarProveidorRes, ProveidorModel>
{
    // Metodes del Facade
    Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);

    /// <summary>
    /// Needs no Id, since it prepares a model for a supplier that does not exist yet.
    /// </summary>
    Task<ProveidorModel> InitAltaModelAsync();

    /// <summary>
    /// The modify and clone initialisers both start from an existing record identified by its Id.
    /// </summary>
    Task<ProveidorModel> InitModificarModelAsync(Guid id);

    Task<ProveidorModel> InitClonarModelAsync(Guid id);

    // Async Metodes pel data source

    Task<List<PaisMinimalRes>> PaisCmbDataAsync();

    Task<List<MonedaMinimalRes>> MonedaCmbDataAsync();

    /// <summary>
    /// The only combo loader that takes an input, a supplier account code.
    /// </summary>
    Task<List<CompteMinimalRes>> ComptesProveidorsCmbDataAsync(string codiCompteProveidors);

    Task<IEnumerable<CreditorMinimalRes>> CreditorCmbDataAsync();

    Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync();

    Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync();

    Task<List<BancMinimalRes>> BancCmbDataAsync();

    Task<List<BancEmpreMinimalRes>> BancEmpreCmbDataAsync();

    /// <summary>
    /// Returns a single parameter chosen by its numeric code, not a list.
    /// </summary>
    Task<ParametreMinimalRes> ParametreDataAsync(int codiParametre);
    
    Task<List<SiiIdTypeMinimalRes>> SiiIdTypeCmbDataAsync();

    /// <summary>
    /// The class and port loaders return wrapper types, not projection types like the other
    /// loaders.
    /// </summary>
    Task<List<ClasseTercerTypeWrapper>> ProveidorClasseIdEnumCmbDataAsync();

    Task<List<IdiomaMinimalRes>> IdiomaCmbDataAsync();

    Task<List<PortTypeWrapper>> PortCmbDataAsync();
}
