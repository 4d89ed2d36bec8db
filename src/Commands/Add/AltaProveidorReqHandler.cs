/*
 * Handles the command that registers a new supplier. Handle passes MainHandleAsync, through
 * MainHandleDelegate, to the base class's ExecuteHandlerAsync with read-committed isolation.
 * MainHandleAsync receives a context and a transaction wrapper. It validates the request, builds a
 * Proveidor entity with a freshly generated Guid, saves it, and then commits or rolls back
 * depending on the save result. The response factories, the translation override and the logging
 * override below are the hooks the base class calls when it shapes the result.
 */
using System.Data;
using AutoMapper;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Common.Wrapper;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Domain.Entities;
using MyApp.NavigationPlugin.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Dotnetsvcs.Svc.Abstractions;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using FluentValidation;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Commands.Add;

internal class AltaProveidorReqHandler : AltaReqHandlerBase<Proveidor, AltaProveidorReq, AltaProveidorRes>, IRequestHandler<AltaProveidorReq, Result<AltaProveidorRes>>
{

    // Injections
    private ILogger<AltaProveidorReqHandler> _logger;
    private IStringLocalizer<ProveidorsTranslation> _myTrad;
    private IValidator<AltaProveidorReq> _validator;

    /// <summary>
    /// Holds the entity created by the last MainHandleAsync run. CreateSuccedResponse reads its Id
    /// and keys, and falls back to Guid.Empty and 0 when no entity exists.
    /// </summary>
    private Proveidor? registre = null;

    public AltaProveidorReqHandler(
        IDbCtxWrapperFactory dbCtxWrapperFactory,
        IStringLocalizer<ProveidorsTranslation> trad,
        ILogger<AltaProveidorReqHandler> logger,
        IValidator<AltaProveidorReq> validator) : base(dbCtxWrapperFactory)
    {
        _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
        _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
        _validator = validator ?? throw new ArgumentNullException("Validator not injected!");

        // Registers MainHandleAsync as the delegate that Handle hands to ExecuteHandlerAsync;
        // without it, Handle would pass a missing delegate.
        MainHandleDelegate = MainHandleAsync;
        MethodInvoker = nameof(AltaProveidorReqHandler);

    }

    public async Task<Result<AltaProveidorRes>> Handle(AltaProveidorReq req, CancellationToken cancellationToken)
    {
        return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
    }

    public async Task<Result<AltaProveidorRes>> MainHandleAsync(
            AltaProveidorReq req,
            IDbCtxWrapper ctx,
            ITxWrapper tx,
            CancellationToken cancellationToken)
    {

        // An invalid request stops the handler before anything is added, and the failure goes out
        // with the code -1 instead of a database result.
        var validationResult = await _validator.ValidateAsync(req);

        if (!validationResult.IsValid)
        {
            return await FailedResponseAsync(-1);
        }

        registre = CreateProveidor(req);

        // SaveChangesAsync's result is kept in DbIResult, which IsDbSuccess checks and
        // CreateFailedResponse reports as ResultCode.
        await ctx.AddAsync(registre);

        DbIResult = await ctx.SaveChangesAsync(cancellationToken);

        if (IsDbSuccess(DbIResult))
        {
            // The transaction is committed only when IsDbSuccess accepts the save result.
            // Otherwise it is rolled back, and that result code goes into the failure response.
            await tx.CommitAsync();
            return await SuccedResponseAsync();
        }
        else
        {
            await tx.RollbackAsync();
            return await FailedResponseAsync(DbIResult);
        }
    }

    /// <summary>
    /// Copies the request fields positionally into the Proveidor constructor, so this argument
    /// order must follow the constructor's parameter order. Every call generates a new Guid.
    /// </summary>
    private Proveidor CreateProveidor(AltaProveidorReq cmd)
    {
        // Crear l'entitat Proveidor
        return new Proveidor(
            Guid.NewGuid(),
            cmd.CodiEmpresa,
            cmd.CodiProveidor,
            cmd.NomFiscal,
            cmd.RaoSocial,
            cmd.Adreca,
            cmd.CodiPais,
            cmd.Cpost,
            cmd.Poblacio,
            cmd.Provincia,
            cmd.Cif,
            cmd.Telefon,
            cmd.Fax,
            cmd.PersCont,
            cmd.Email,
            cmd.CodiCompte,
            cmd.CodiFormaPago,
            cmd.DiaFixe1,
            cmd.DiaFixe2,
            cmd.CodiPaisBanc,
            cmd.Iban,
            cmd.CodiBanc,
            cmd.Sucursal,
            cmd.DigCtrl,
            cmd.NumCompta,
            cmd.DirBanc,
            cmd.PobBanc,
            cmd.BancE,
            cmd.NomBancE,
            cmd.Ports,
            cmd.ObsPorts,
            cmd.CodiCreditor,
            cmd.DteEspec,
            cmd.DtePpago,
            cmd.RetIrpf,
            cmd.Financiacio,
            cmd.CodiModalitatIva,
            cmd.CodiMonedaFac,
            cmd.CodiIdioma,
            cmd.CodiBancEmpresa,
            cmd.Actiu,
            cmd.Observacio,
            cmd.DhAlta,
            cmd.BicSepa,
            cmd.CodiProveidorClasse,
            cmd.CodiSiiIdType);
    }

    /// <summary>
    /// ResultCode 1 marks success. The returned company and supplier codes let the caller locate
    /// the new supplier.
    /// </summary>
    public override AltaProveidorRes CreateSuccedResponse(string message)
    {
        return new AltaProveidorRes
        {
            ResultCode = 1,
            ResultMessage = message,
            Id = registre?.Id ?? Guid.Empty,
            ProveidorPkeysDto =
             new StdSharedPlugin.Data.Requests.ProveidorPkeysReq
             {
                 CodiEmpresa = registre?.CodiEmpresa ?? 0,
                 CodiProveidor = registre?.CodiProveidor ?? 0
             }
        };
    }

    public override AltaProveidorRes CreateFailedResponse(string message)
    {
        return new AltaProveidorRes
        {
            ResultCode = DbIResult,
            ResultMessage = message,
        };
    }

    /// <summary>
    /// Turns a database result code into a message key through DbResultsMap, then localises that
    /// key with the supplier translations.
    /// </summary>
    public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

    public override void LogError(Exception ex, string message)
    {
        _logger.LogError(ex, message);
    }
}
