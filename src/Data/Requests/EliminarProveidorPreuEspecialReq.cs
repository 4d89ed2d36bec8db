/*
 * Immutable MediatR record request that picks out one entry by CodiEmpresa, CodiProveidor,
 * CodiArticle and NumReg; its handler replies with a Result-wrapped response.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

public record class EliminarProveidorPreuEspecialReq : IFeatureReq, IRequest<Result<EliminarProveidorPreuEspecialRes>> {
    public int CodiEmpresa {
        get;
        init;
    }
    public int CodiProveidor {
        get;
        init;
    }
    public string CodiArticle {
        get;
        init;
    } = string.Empty;
    /// <summary>
    /// Left unset, it stays 0.
    /// </summary>
    public int NumReg {
        get;
        init;
    }
}
