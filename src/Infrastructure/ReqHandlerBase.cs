/*
 * Base classes for request handlers that run a delegate inside a fresh database context and
 * transaction and turn the outcome into a Result. Single handlers return their data described by
 * the translation of result 1. Command handlers build their response from the translation of
 * DbIResult, so the delegate must set DbIResult before calling SuccedResponseAsync. The Alta,
 * Modificar and Eliminar bases add only their type parameters.
 */
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;

namespace MyApp.Proveidors.StdFormPlugin.Infrastructure;

/// <summary>
/// Runs a request handler in its own context and transaction; an exception is logged and answered as failed.
/// </summary>
public abstract class ReqHandlerBase<TReq, TData>
{
    private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;

    protected ReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory)
    {
        _dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not injected!");
    }

    public Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> MainHandleDelegate { get; set; }

    /// <summary>
    /// Prefix of each logged error, written as "{MethodInvoker}: {message}".
    /// </summary>
    public string MethodInvoker { get; set; } = string.Empty;

    /// <summary>
    /// Database result code; FailedResponseAsync stores it, and the command SuccedResponseAsync
    /// reads it.
    /// </summary>
    public int DbIResult { get; set; }

    // A queryable answer is read after the handler returns, so its context must stay open (a failed one carries none).
    protected virtual bool DisposeContext => true;

    /// <summary>
    /// The transaction is disposed when the try block ends, before the finally block runs. This
    /// method never commits, so any commit must happen in the delegate.
    /// </summary>
    public async Task<Result<TData>> ExecuteHandlerAsync(
        TReq req,
        IsolationLevel isolationLevel,
        Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TData>>> handleDelegate,
        CancellationToken cancellationToken)
    {
        var ctx = _dbCtxWrapperFactory.Create();
        Result<TData>? result = null;
        try
        {
            await using var tx = await ctx.BeginTransactionAsync(isolationLevel, cancellationToken);
            // The result is kept so the finally block can tell whether the answer succeeded.
            return result = await handleDelegate(req, ctx, tx, cancellationToken);
        }
        catch (Exception ex)
        {
            LogError(ex, $"{MethodInvoker}: {ex.Message}");
            // The exception is not rethrown; the caller gets the subclass's failed answer for code
            // -99.
            return await FailedResponseAsync(-99);
        }
        finally
        {
            // An exception leaves result null, so the context is disposed then too. Example: a
            // queryable handler whose delegate returns Succeeded true keeps the context open.
            if (DisposeContext || result?.Succeeded != true) ctx.Dispose();
        }
    }

    /// <summary>
    /// Only a positive code counts: 1 gives true, 0 and negatives false.
    /// </summary>
    public bool IsDbSuccess(int dbResult) => dbResult > 0;

    public abstract Task<Result<TData>> FailedResponseAsync(int dbResult);

    public abstract string GetTranslation(int dbResult);

    public abstract void LogError(Exception ex, string message);
}

public abstract class SingleReqHandlerBase<TReq, TData> : ReqHandlerBase<TReq, TData>
{
    protected SingleReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    /// <summary>
    /// The success text is always the translation of 1, whatever the database returned.
    /// </summary>
    public async Task<Result<TData>> SuccedResponseAsync(TData data)
        => await Result<TData>.SuccessAsync(result: data, description: GetTranslation(1));

    public override async Task<Result<TData>> FailedResponseAsync(int dbResult)
    {
        // Stores the code, then fails with default data and the code's translated message.
        DbIResult = dbResult;
        return await Result<TData>.FailAsync(default, GetTranslation(dbResult));
    }
}

public abstract class QueryableReqHandlerBase<TReq, TRes> : SingleReqHandlerBase<TReq, IQueryable<TRes>>
{
    protected QueryableReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    protected override bool DisposeContext => false;
}

/// <summary>
/// Base of the commands: the answer carries the translated message of the database result.
/// </summary>
public abstract class CommandReqHandlerBase<TReq, TRes> : ReqHandlerBase<TReq, TRes>
{
    protected CommandReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }

    /// <summary>
    /// The payload comes from CreateSuccedResponse, so the response and the description carry the
    /// same text.
    /// </summary>
    public async Task<Result<TRes>> SuccedResponseAsync()
    {
        var message = GetTranslation(DbIResult);
        return await Result<TRes>.SuccessAsync(result: CreateSuccedResponse(message), description: message);
    }

    public override async Task<Result<TRes>> FailedResponseAsync(int dbResult)
    {
        // A failure also carries a payload, built by CreateFailedResponse from the same message.
        DbIResult = dbResult;
        var message = GetTranslation(dbResult);
        return await Result<TRes>.FailAsync(CreateFailedResponse(message), message);
    }

    public abstract TRes CreateSuccedResponse(string message);

    public abstract TRes CreateFailedResponse(string message);
}

public abstract class AltaReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes>
{
    protected AltaReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}

public abstract class ModificarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes>
{
    protected ModificarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}

public abstract class EliminarReqHandlerBase<TEntity, TReq, TRes> : CommandReqHandlerBase<TReq, TRes>
{
    protected EliminarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) : base(dbCtxWrapperFactory) { }
}
