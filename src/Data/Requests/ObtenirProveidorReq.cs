/*
 * Two MediatR queries, one to modify and one to clone, each naming a supplier by Id and answered
 * with a Result of ProveidorModel.
 */
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MediatR;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

public record ObtenirProveidorModificarReq : IRequest<Result<ProveidorModel>>
{
    public Guid Id { get; init; }
}

public record ObtenirProveidorClonarReq : IRequest<Result<ProveidorModel>>
{
    public Guid Id { get; init; }
}
