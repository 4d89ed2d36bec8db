/*
 * Loads an existing supplier and returns it as a ProveidorModel for editing, keeping every mapped
 * value including its id. Handle passes the request to ExecuteHandlerAsync with ReadCommitted
 * isolation and the MainHandleAsync delegate registered in the constructor. MainHandleAsync
 * queries the supplier and its related entities, CompteComptable among them, then maps the result.
 * It then sets the company bank, SII id type, class and port from lookups outside the mapping.
 * GetTranslation and LogError are the overrides the base class relies on for database messages and
 * errors.
 */
using System.ComponentModel.DataAnnotations;
using System.Data;
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Specifications;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Infrastructure.DbMessages;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Infrastructure;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;

namespace MyApp.Proveidors.StdFormPlugin.Queries
{
    public class ObtenirProveidorModificarReqHandler : SingleReqHandlerBase<ObtenirProveidorModificarReq, ProveidorModel>, IRequestHandler<ObtenirProveidorModificarReq, Result<ProveidorModel>>
    {
        private ILogger<ObtenirProveidorModificarReqHandler> _logger;
        private IStringLocalizer<ProveidorsTranslation> _myTrad;
        private IMapper _mapper;

        public ObtenirProveidorModificarReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IStringLocalizer<ProveidorsTranslation> trad, ILogger<ObtenirProveidorModificarReqHandler> logger, IMapper mapper) :
          base(dbCtxWrapperFactory)
        {
            // Construction fails at once if any dependency is missing.
            _logger = logger ?? throw new ArgumentNullException("Logger not injected!");
            _myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
            _mapper = mapper ?? throw new ArgumentNullException("Mapper not injected!");

            // Must be set before Handle runs, since Handle passes MainHandleDelegate to the base
            // executor.
            MainHandleDelegate = MainHandleAsync;
            MethodInvoker = nameof(ObtenirProveidorModificarReqHandler);
        }

        public async Task<Result<ProveidorModel>> Handle(ObtenirProveidorModificarReq req, CancellationToken cancellationToken)
        {
            // Reads under ReadCommitted, so only committed data is seen.
            return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
        }

        public async Task<Result<ProveidorModel>> MainHandleAsync(ObtenirProveidorModificarReq req, IDbCtxWrapper ctx, ITxWrapper tx, CancellationToken cancellationToken)
        {
            // Left null if no supplier has req.Id; SuccedResponseAsync then receives null.
            ProveidorModel? model = null;

            //Obtenim el proveidor desde la session
            var proveidor = await ctx.Set<Proveidor>()
                .Where(new GetProveidorPerIdSpc(req.Id).ToExpression())
                .Include(c => c.Pais)
                .Include(c => c.Moneda)
                .Include(c => c.CompteComptable)
                .Include(c => c.Creditor)
                .Include(c => c.FormaPago)
                .Include(c => c.ModalitatIva)
                .Include(c => c.Banc)
                .Include(c => c.PaisBanc)
                .Include(c => c.SiiIdType)
                .FirstOrDefaultAsync(cancellationToken);

            //Si no existeix el proveidor, no tenim res que retornar
            if (proveidor != null)
            {
                // No fields are cleared after mapping, so the model keeps the supplier's Id, code
                // and names, plus the CompteComptable loaded by the query.
                model = _mapper.Map<ProveidorModel>(proveidor);

                // These assignments overwrite any values the mapper set for these four properties.
                model.BancEmpresa = await GetBancEmpresaAsync(ctx, proveidor);
                model.SiiIdType = await GetSiiIdTypeAsync(ctx, proveidor);
                model.ProveidorClasse = GetProveidorClasse(proveidor);
                model.Port = GetPort(proveidor);
            }

            return await SuccedResponseAsync(model);
        }

        private async Task<BancEmpreMinimalRes?> GetBancEmpresaAsync(IDbCtxWrapper ctx, Proveidor proveidor)
        {
            // Key values go in the order CodiEmpresa, CodiBancEmpresa, which must match the
            // composite key of BancEmpresa.
            var bancEmpresa = await ctx.FindAsync<BancEmpresa>(proveidor.CodiEmpresa, proveidor.CodiBancEmpresa);
            if (bancEmpresa != null)
                return new BancEmpreMinimalRes() { CodiEmpresa = bancEmpresa.CodiEmpresa, CodiBancEmpresa = bancEmpresa.CodiBancEmpresa, NomBanc = bancEmpresa.NomBanc };
            // Although the return type is nullable, a missing bank yields an empty object, not
            // null.
            return new BancEmpreMinimalRes() { };
        }

        private async Task<SiiIdTypeMinimalRes?> GetSiiIdTypeAsync(IDbCtxWrapper ctx, Proveidor proveidor)
        {
            // Found by its single key CodiSiiIdType; a missing row still gives an empty
            // SiiIdTypeMinimalRes.
            var siiIdType = await ctx.FindAsync<SiiIdType>(proveidor.CodiSiiIdType);
            if (siiIdType != null)
                return new SiiIdTypeMinimalRes() { CodiSiiIdType = siiIdType.CodiSiiIdType, NomSiiIdType = siiIdType.NomSiiIdType };
            return new SiiIdTypeMinimalRes() { };
        }

        private ClasseTercerTypeWrapper GetProveidorClasse(Proveidor proveidor)
        {
            // Each ClasseTercerEnum value becomes a wrapper whose text is the localized
            // DisplayAttribute Name, with a null Name mapped to an empty key.
            var classes = Enum.GetValues(typeof(ClasseTercerEnum))
                .OfType<ClasseTercerEnum>()
                .Select(t => new ClasseTercerTypeWrapper
                {
                    Type = t,
                    DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
                })
                .Where(c => c.Type == proveidor.CodiClasseProveidor);

            // Evaluation stops at the first value equal to CodiClasseProveidor; if nothing
            // matches, the result is null.
            return classes.FirstOrDefault();
        }

        private PortTypeWrapper GetPort(Proveidor proveidor)
        {
            // Uses the same pattern for PortsEnum, matched on CodiPorts.
            var ports = Enum.GetValues(typeof(PortsEnum))
                .OfType<PortsEnum>()
                .Select(t => new PortTypeWrapper
                {
                    Type = t,
                    DisplayText = _myTrad[t.GetAttribute<DisplayAttribute>().Name ?? string.Empty]
                })
                .Where(c => c.Type == proveidor.CodiPorts);

            // Null if CodiPorts equals no PortsEnum value.
            return ports.FirstOrDefault();
        }

        #region ErrorTranslation
        /// <summary>
        /// Maps the database result code to a message key and localizes it with the supplier
        /// translations.
        /// </summary>
        public override string GetTranslation(int dbResult) => _myTrad[DbResultsMap.GetDbMessageMap(dbResult)];

        public override void LogError(Exception ex, string message)
        {
            // Logs through this handler's own logger.
            _logger.LogError(ex, message);
        }
        #endregion
    }
}
