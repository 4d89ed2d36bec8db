/*
 * Backs a grid of special-price entries for one Proveidor. It loads the rows for a company and
 * Proveidor, and deletes a single row by its full key, both through MediatR. Unlike the form
 * facades, every key here comes from the caller, including the company, rather than from the
 * session.
 */
using System.Linq;
using System.Threading.Tasks;
using MyApp.Facade.UI;
using MyApp.Facade.UI.Abstractions;
using MediatR;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Facades;


public class ProveidorPreuEspecialGridFacade : BaseFacade, IProveidorPreuEspecialGridFacade
{
    private IMediator _mediator { get; set; }

    public ProveidorPreuEspecialGridFacade(IMediator mediator, IServiceProvider provider, IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService) :
        base(provider, ctxAccessor, sessioInfoService)
    {
        _mediator = mediator ?? throw new ArgumentNullException("Mediator not injected!");
        if (provider == null) throw new ArgumentNullException("ServiceProvider not injected!");
        if (ctxAccessor == null) throw new ArgumentNullException("HttpContextAccessor not injected!");
        if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not injected!");
    }

    public async Task<IQueryable<ObtenirProveidorPreuEspecialTabularRes>> LoadDataSourceAsync(int codiEmpresa, int codiProveidor)
    {
        var res = await _mediator.Send(new ObtenirProveidorPreusEspecialsTabularReq
        {
            CodiEmpresa = codiEmpresa,
            CodiProveidor = codiProveidor
        });
        // Only the Data is returned as an IQueryable, so any status or messages in the Result are
        // dropped here.
        return res.Data;
    }

    public async Task<Result<EliminarProveidorPreuEspecialRes>> EliminarModelAsync(int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
    {
        // All four key parts identify the row, and the handler's full Result is returned
        // unchanged.
        return await _mediator.Send(new EliminarProveidorPreuEspecialReq
        {
            CodiEmpresa = codiEmpresa,
            CodiProveidor = codiProveidor,
            CodiArticle = codiArticle,
            NumReg = numReg
        });
    }


    /// <summary>
    /// Nothing to release; the mediator is not disposed here.
    /// </summary>
    public void Dispose()
    {
    }
}
