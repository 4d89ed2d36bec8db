/*
 * Declares what the supplier edit form's view needs from its controller: starting the form for an
 * action and a record, the combo data sources, and handlers for selections and for drop-downs
 * opening or closing. It combines the base form contract over ProveidorModel and
 * ProveidorRootModel with the save and delete capabilities.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Proveidors.StdFormPlugin.Data.Models;

namespace MyApp.Proveidors.StdFormPlugin.Controllers;

public interface IProveidorFormController :
     IBaseFormController<ProveidorModel, ProveidorRootModel>,
    IGuardarFormController,
     IEliminarFormController
{
    // Metodes del controlador
    Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id);

    /// <summary>
    /// formAction and id decide which mode the form starts in and which record it loads.
    /// </summary>
    Task InitFormAsync(FormAction formAction, Guid id);

    bool GetIsCodiReadOnly();

    char IbanPlaceHolder { get; set; }

    bool GetMostrarModulSII(); 

    string SetejaToolbarTitle();
    
    /// <summary>
    /// Each data source backs one combo in the view, and the facade's Cmb loaders return matching
    /// element types.
    /// </summary>
    List<FormaPagoMinimalRes> FormesPagoDataSource { get; }

    IEnumerable<CreditorMinimalRes> CreditorsDataSource { get; }

    List<ModalitatIvaMinimalRes> ModIvesDataSource { get; }

    List<MonedaMinimalRes> MonedesDataSource { get; }

    List<BancEmpreMinimalRes> BancsEmpreDataSource { get; }

    List<BancMinimalRes> BancsDataSource { get; }

    List<PaisMinimalRes> PaisosBancDataSource { get; }

    List<PaisMinimalRes> PaisosDataSource { get; }

    List<SiiIdTypeMinimalRes> SiiIdTypeDataSource { get; }

    List<IdiomaMinimalRes> IdiomesDataSource { get; }

    List<ClasseTercerTypeWrapper> ClasseTercerEnumDataSource { get; }

    List<PortTypeWrapper> PortsEnumDataSource { get; }

    // Gestors d'events
    Task OnSelectedPaisEventHandlerAsync(PaisMinimalRes pais);

    Task OnSelectedBancEventHandlerAsync(BancMinimalRes banc);

    /// <summary>
    /// Every VisibleChanged handler receives the drop-down's new visibility as its flag.
    /// </summary>
    Task OnDropDownModalitatIvaVisibleChangedAsync(bool value);

    Task OnDropDownPaisVisibleChangedAsync(bool value);

    Task OnDropDownMonedaVisibleChangedAsync(bool value);

    Task OnDropDownCreditorVisibleChangedAsync(bool value);

    Task OnDropDownFormaPagoVisibleChangedAsync(bool value);

    Task OnDropDownBancVisibleChangedAsync(bool value);

    Task OnDropDownPaisBancVisibleChangedAsync(bool value);

     Task OnDropDownBancEmpreVisibleChangedAsync(bool value);

    Task OnDropDownSiiIdTypeVisibleChangedAsync(bool value);

    /// <summary>
    /// Unlike the other drop-down handlers, this one takes no flag and returns the accounts itself,
    /// matching the facade's ComptesProveidorsCmbDataAsync.
    /// </summary>
    Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVisibleChangedAsync();

    Task OnDropDownIdiomaVisibleChangedAsync(bool value);

    Task OnDropDownClasseVisibleChangedAsync(bool value);

    Task OnDropDownPortVisibleChangedAsync(bool value);
}
