/*
 * Contracts for projections that, given a context wrapper, asynchronously supply an expression
 * mapping a ProveidorPreuEspecial entity to a row: one for the general tabular response, one for
 * the per-article form tab.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Projections;

public interface IProveidorPreuEspecialTabularProj : IDisposable
{
    Task<Expression<Func<ProveidorPreuEspecial, ObtenirProveidorPreuEspecialTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}

public interface IProveidorPreuEspecialsPerArticleFormTabTabularProj : IDisposable
{
    Task<Expression<Func<ProveidorPreuEspecial, ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
