/*
 * Serves a form for ProveidorModel records. It prepares the model the form starts from, sends
 * create, modify and delete requests through MediatR, and loads the lists the form's combo boxes
 * show. A new record is built locally by a builder and director from fixed defaults, while edit
 * and clone models are fetched by request. Company-scoped calls read the company code from
 * sessioDto, which comes from the base facade, so lookups, the existence check and deletes follow
 * the session's company. Each service lookup passes a fresh default CancellationToken, which can
 * never be cancelled, so callers cannot abort these loads.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancEmpreFeatures.Services;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Services;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Services;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Services;
using MyApp.Application.Features.EnumFeatures.Services;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Services;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Services;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Services;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Services;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Services;
using MyApp.Application.Features.ParametreFeatures.Projections;
using MyApp.Application.Features.ParametreFeatures.Queries;
using MyApp.Application.Features.ProveidorFeatures.Services;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Queries;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Proveidors.StdFormPlugin.Builders;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Facades;


public class ProveidorFormFacade : BaseFacade, IProveidorFormFacade
{
    /// <summary>
    /// Injected dependencies are held in private properties that are set once in the constructor
    /// and not reassigned afterwards.
    /// </summary>
    private IMediator _mediator { get; set; }
    private IMapper _mapper { get; set; }
    private IObtenirProveidorsSvc _obtenirProveidorsSvc { get; set; }
    private IObtenirPaisosSvc _obtenirPaisosSvc { get; set; }
    private IObtenirMonedesSvc _obtenirMonedesSvc { get; set; }
    private IObtenirBancsSvc _obtenirBancsSvc { get; set; }
    private IObtenirCreditorsSvc _obtenirCreditorsSvc { get; set; }
    private IObtenirBancsEmpresaSvc _obtenirBancsEmpresaSvc { get; set; }
    private IObtenirFormesPagamentSvc _obtenirFormaPagamentsSvc { get; set; }
    private IObtenirModalitatsIvaSvc _obtenirModalitatsIvaSvc { get; set; }
    private IObtenirComptesSvc _obtenirComptesSvc { get; set; }
    private IObtenirEnumsSvc _obtenirEnumSvc { get; set; }
    private IObtenirIdiomesSvc _obtenirIdiomesSvc { get; set; }

    /// <summary>
    /// The body checks every dependency for null and throws ArgumentNullException. Provider,
    /// accessor and session service are only checked here, so the base constructor has already run
    /// with them by the time these checks execute.
    /// </summary>
    public ProveidorFormFacade(IMediator mediator, IMapper mapper, IServiceProvider provider, IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService, IObtenirProveidorsSvc obtenirProveidorsSvc, IObtenirPaisosSvc obtenirPaisosSvc, IObtenirMonedesSvc obtenirMonedesSvc, IObtenirBancsSvc obtenirBancsSvc, IObtenirCreditorsSvc obtenirCreditorsSvc, IObtenirBancsEmpresaSvc obtenirBancsEmpresaSvc, IObtenirFormesPagamentSvc obtenirFormaPagamentsSvc, IObtenirModalitatsIvaSvc obtenirModalitatsIvaSvc, IObtenirComptesSvc obtenirComptesSvc, IObtenirEnumsSvc obtenirEnumSvc, IObtenirIdiomesSvc obtenirIdiomesSvc) : base(provider, ctxAccessor, sessioInfoService)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
        _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");
        if (provider == null) throw new ArgumentNullException("ServiceProvider not injected!");
        if (ctxAccessor == null) throw new ArgumentNullException("HttpContextAccessor not injected!");
        if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not injected!");

        _obtenirProveidorsSvc = obtenirProveidorsSvc ?? throw new ArgumentNullException("ProveidorsSvc not injected!");
        _obtenirMonedesSvc = obtenirMonedesSvc ?? throw new ArgumentNullException("MonedesSvc not injected!");
        _obtenirPaisosSvc = obtenirPaisosSvc ?? throw new ArgumentNullException("PaisosSvc not injected!");
        _obtenirBancsSvc = obtenirBancsSvc ?? throw new ArgumentNullException("BancsSvc not injected!");
        _obtenirBancsEmpresaSvc = obtenirBancsEmpresaSvc ?? throw new ArgumentNullException("BancsEmpresaSvc not injected!");
        _obtenirCreditorsSvc = obtenirCreditorsSvc ?? throw new ArgumentNullException("CreditorsSvc not injected!");
        _obtenirFormaPagamentsSvc = obtenirFormaPagamentsSvc ?? throw new ArgumentNullException("FormesPagoSvc not injected!");
        _obtenirModalitatsIvaSvc = obtenirModalitatsIvaSvc ?? throw new ArgumentNullException("ModalitatsIvaSvc not injected!");
        _obtenirComptesSvc = obtenirComptesSvc ?? throw new ArgumentNullException("ComptesSvc not injected!");
        _obtenirEnumSvc = obtenirEnumSvc ?? throw new ArgumentNullException("EnumSvc not injected!");
        _obtenirIdiomesSvc = obtenirIdiomesSvc ?? throw new ArgumentNullException("IdiomesSvc not injected!");
    }

    public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
    {
        // The existence check is scoped to the session's company code as well as the id.
        return await _obtenirProveidorsSvc.GetRegistreExisteixPerSessioAsync(sessioDto.CodiEmpresa, id, new CancellationToken());
    }

    /// <summary>
    /// Builds the new-record model with no I/O. The awaited completed task only keeps the signature
    /// async, so the method finishes synchronously. Defaults are fixed: country ES, currency EUR,
    /// language CAT, and a default account code with an empty name.
    /// </summary>
    public async Task<ProveidorModel> InitAltaModelAsync()
    {
        await Task.CompletedTask;

        var director = new ProveidorAddEditModelDirector();
        var builder = new ProveidorAddEditModelBuilder();

        var pais = new PaisMinimalRes { CodiPais = "ES", NomPais = "Espanya" };
        var moneda = new MonedaMinimalRes { CodiMoneda = "EUR", NomMoneda = "Euro" };
        var idioma = new IdiomaMinimalRes { CodiIdioma = "CAT", NomIdioma = "Català" };
        var compta = new CompteMinimalRes { CodiCompte = "00000000000", NomCompte = string.Empty };

        // The builder is filled before the director is attached: company code first, then
        // nationality defaults, then banking data. The banking step gets its own country instance,
        // not the pais object above.
        builder.AssignaDadesTreball(sessioDto.CodiEmpresa);
        builder.AssignaNacionalitat(pais, moneda, idioma);
        builder.AssignaDadesBancaries(new PaisMinimalRes { CodiPais = "ES", NomPais = "Espanya" });

        // The director runs the minimal build on the builder it is given, using the current local
        // time, the default account and a true flag. The finished model is then read from the
        // builder, not the director.
        director.Builder = builder;
        director.BuildMinimal(DateTime.Now, compta, true);

        var model = builder.GetModel();

        return model;
    }

    public async Task<ProveidorModel> InitModificarModelAsync(Guid id)
    {
        // Only the Data of the result is returned, so any status or messages in the Result do not
        // reach the caller.
        var res = await _mediator.Send(new ObtenirProveidorModificarReq
        {
            Id = id
        });
        return res.Data;
    }

    public async Task<ProveidorModel> InitClonarModelAsync(Guid id)
    {
        // Same shape as the edit load but with the clone request, so what the clone model contains
        // is decided by that request's handler.
        var res = await _mediator.Send(new ObtenirProveidorClonarReq
        {
            Id = id
        });
        return res.Data;
    }

    public async Task<Result<AltaProveidorRes>> AltaModelAsync(ProveidorModel model)
    {
        // Create and modify map the whole form model to a request with AutoMapper and return the
        // handler's full Result unchanged.
        return await _mediator.Send(_mapper.Map<AltaProveidorReq>(model));
    }

    public async Task<Result<ModificarProveidorRes>> ModificarModelAsync(ProveidorModel model)
    {
        return await _mediator.Send(_mapper.Map<ModificarProveidorReq>(model));
    }

    public async Task<Result<EliminarProveidorRes>> EliminarModelAsync(ProveidorModel model)
    {
        // Only the key is sent: the company code comes from the session, not from the model, and
        // CodiProveidor comes from the model. Other model fields are ignored.
        return await _mediator.Send(new EliminarProveidorReq
        {
            CodiEmpresa = sessioDto.CodiEmpresa,
            CodiProveidor = model.CodiProveidor
        });
    }


    /// <summary>
    /// The combo loaders share one pattern: call the matching service with a non-cancellable token
    /// and return its list directly. The creditor, company-bank and account loaders also pass the
    /// session company code.
    /// </summary>
    public async Task<List<PaisMinimalRes>> PaisCmbDataAsync()
    {
        return await _obtenirPaisosSvc.GetPaisosMinimalAsync(new CancellationToken());
    }

    public async Task<List<MonedaMinimalRes>> MonedaCmbDataAsync()
    {
        return await _obtenirMonedesSvc.GetMonedesMinimalAsync(new CancellationToken());
    }

    public async Task<IEnumerable<CreditorMinimalRes>> CreditorCmbDataAsync()
    {
        return await _obtenirCreditorsSvc.GetCreditorsMinimalPerEmpresaAsync(sessioDto.CodiEmpresa, new CancellationToken());
    }

    public async Task<List<FormaPagoMinimalRes>> FormaPagoCmbDataAsync()
    {
        return await _obtenirFormaPagamentsSvc.GetFormesPagoMinimalAsync(new CancellationToken());
    }

    public async Task<List<ModalitatIvaMinimalRes>> ModalitatIvaCmbDataAsync()
    {
        return await _obtenirModalitatsIvaSvc.GetModalitatsIvaMinimalAsync(new CancellationToken());
    }

    public async Task<List<BancMinimalRes>> BancCmbDataAsync()
    {
        return await _obtenirBancsSvc.GetBancsMinimalAsync(new CancellationToken());
    }

    public async Task<List<BancEmpreMinimalRes>> BancEmpreCmbDataAsync()
    {
        return await _obtenirBancsEmpresaSvc.GetMinimalAsync(sessioDto.CodiEmpresa, new CancellationToken());
    }

    public async Task<List<CompteMinimalRes>> ComptesProveidorsCmbDataAsync(string codiCompteProveidors)
    {
        // The caller supplies the account group code, and only accounts under it for the session's
        // company are requested.
        return await _obtenirComptesSvc.GetGroupMinimalAsync(sessioDto.CodiEmpresa, codiCompteProveidors, new CancellationToken());
    }

    public async Task<ParametreMinimalRes> ParametreDataAsync(int codiParametre)
    {
        // Reads one numbered parameter for the session company through a MediatR query and returns
        // only its Data.
        var res = await _mediator.Send(new GetParametreMinimalQuery(sessioDto.CodiEmpresa, codiParametre));
        return res.Data;
    }



    public async Task<List<SiiIdTypeMinimalRes>> SiiIdTypeCmbDataAsync()
    {
        // The query carries no company code, unlike the session-scoped loaders around it.
        var res = await _mediator.Send(new GetSiiIdTypesMinimalQuery());
        return res.Data;
    }

    public async Task<List<ClasseTercerTypeWrapper>> ProveidorClasseIdEnumCmbDataAsync()
    {
        // This list and the port list below both come from the same enum service, as wrapper
        // objects.
        return await _obtenirEnumSvc.GetClasseTercerMinimalAsync(new CancellationToken());
    }

    public async Task<List<IdiomaMinimalRes>> IdiomaCmbDataAsync()
    {
        return await _obtenirIdiomesSvc.GetIdiomesMinimalAsync(new CancellationToken());
    }

    public async Task<List<PortTypeWrapper>> PortCmbDataAsync()
    {
        return await _obtenirEnumSvc.GetPortMinimalAsync(new CancellationToken());
    }

    /// <summary>
    /// Nothing to release: the facade creates no disposable resources, and the injected services
    /// are not disposed here.
    /// </summary>
    public void Dispose()
    {
    }
}
