/*
 * Facade that fetches the supplier special prices of one article for a grid tab. It builds a query
 * request from the session's company code and the given article id, sends it through MediatR, and
 * returns the queryable unwrapped from the result. Construction needs four dependencies, and the
 * base class receives the provider, context accessor and session service.
 */
using MediatR;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using Microsoft.AspNetCore.Http;
using System.Linq;


namespace MyApp.Proveidors.StdFormPlugin.Facades;

public class ProveidorPreuEspecialGridTabFacade 
	: BaseFacade
	, IProveidorPreuEspecialGridTabFacade
{

	#region Propietats

	// Comandes i Consultes
	private IMediator _mediator { get; set; }

	#endregion


	#region Constructors

	public ProveidorPreuEspecialGridTabFacade(IMediator mediator
		, IServiceProvider provider
		, IHttpContextAccessor ctxAccessor
		, ISessioInfoService sessioInfoService
		)
		: base(provider, ctxAccessor, sessioInfoService)
	{
		// Only the mediator is stored by this class; the other three checks run after the base
		// constructor has already received those values.
		_mediator = mediator ?? throw new ArgumentNullException($"Mediator not injected!");
		
        if (provider is null)
            throw new ArgumentNullException($"ServiceProvider not injected!");
		
        if (ctxAccessor is null)
            throw new ArgumentNullException($"HttpContextAccessor not injected!");
		
        if (sessioInfoService is null)
            throw new ArgumentNullException($"SessioInfoService not injected!");
	}

	#endregion

	#region Mètodes

	public async Task<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>> LoadDataSourceAsync (Guid idArticle)
	{	
		// sessioDto comes from the base facade, so the query is scoped to the current session's
		// company.
		ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq req = new()
		{
			CodiEmpresa = sessioDto.CodiEmpresa,
			IdArticle = idArticle
		};

		Result<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>> result = await _mediator.Send(req);
		

		// Only Data is passed on; the rest of the Result wrapper is dropped.
		return result.Data;
	}

	#endregion


	#region Dispose object

	/// <summary>
	/// Releases nothing, because the mediator is injected rather than owned here.
	/// </summary>
	public void Dispose ()
	{
	}
	
	#endregion

}
