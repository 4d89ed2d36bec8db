/*
 * MediatR request holding the same values as AltaProveidorPreuEspecialReq plus NumReg, answered
 * with a Result-wrapped response; being a plain class rather than a record, two instances compare
 * by reference and cannot be copied with a with expression.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

public class ModificarProveidorPreuEspecialReq: IRequest<Result<ModificarProveidorPreuEspecialRes>>, IFeatureReq {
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
    public int NumReg {
        get;
        init;
    } 
    /// <summary>
    /// Defaults to empty here, whereas AltaProveidorPreuEspecialReq leaves this null when omitted.
    /// </summary>
    public string ArticleProveidor {
        get; 
        init;
    } = string.Empty;
    public decimal Preu {
        get;
        init;
    } 
    public decimal DteUnit {
        get;
        init;
    } 
    public decimal PorDte1 {
        get;
        init;
    } 
    public decimal PorDte2 {
        get;
        init;
    } 
    public DateTime DataIni {
        get;
        init;
    } 
    public DateTime DataFin {
        get;
        init;
    } 
}
