/*
 * A MediatR record request carrying only CodiEmpresa and CodiProveidor, answered by a handler with
 * a Result-wrapped response.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

public record class EliminarProveidorReq : IFeatureReq, IRequest<Result<EliminarProveidorRes>> {
    public int CodiEmpresa {
        get;
        init;
    }
    public int CodiProveidor {
        get;
        init;
    }
}
