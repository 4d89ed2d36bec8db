/*
 * Declares four immutable MediatR request records, whose init-only properties carry parameters to
 * the handler resolved for each response type. Two requests expect one ProveidorPreuEspecialModel
 * wrapped in Result. The other two expect a Result-wrapped IQueryable, so callers can add query
 * operators before it is enumerated.
 */
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MediatR;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

public record ObtenirProveidorPreuEspecialClonarReq : IRequest<Result<ProveidorPreuEspecialModel>>
{
    public Guid Id { get; init; }
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }
    /// <summary>
    /// Defaults to an empty string, so the property is not null unless an initializer sets it to
    /// null.
    /// </summary>
    public string CodiArticle { get; init; } = string.Empty;
    public int NumReg { get; init; }
}

public record ObtenirProveidorPreuEspecialModificarReq : IRequest<Result<ProveidorPreuEspecialModel>>
{
    public Guid Id { get; init; }
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public int NumReg { get; init; }
}

public record ObtenirProveidorPreuEspecialsPerArticleFormTabTabularReq
    : IRequest<Result<IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>>
{
    public int CodiEmpresa { get; init; }
    /// <summary>
    /// This request takes the article as a Guid, while the two single-record requests take it as
    /// the CodiArticle string.
    /// </summary>
    public Guid IdArticle { get; init; }
}

public record ObtenirProveidorPreusEspecialsTabularReq
    : IRequest<Result<IQueryable<ObtenirProveidorPreuEspecialTabularRes>>>
{
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }
}
