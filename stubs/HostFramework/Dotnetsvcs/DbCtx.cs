// Stand-in for the Dotnetsvcs libraries (Dotnetsvcs.DbCtx.Abstractions, .Transactions, Dotnetsvcs.Svc.Abstractions):
// a thin wrapper over an EF Core context, its transaction, and the projection factory.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
    public interface ITxWrapper : IAsyncDisposable
    {
        Task CommitAsync();
        Task RollbackAsync();
    }
}

namespace Dotnetsvcs.DbCtx.Abstractions
{
    public interface IDbCtxWrapper : IDisposable
    {
        Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken);
        IQueryable<T> Set<T>() where T : class;
        IQueryable<T> SetAsNoTracking<T>() where T : class;
        ValueTask<T> FindAsync<T>(params object[] keyValues) where T : class;
        Task AddAsync<T>(T entity) where T : class;
        void Remove<T>(T entity) where T : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
    }

    public interface IDbCtxWrapperFactory
    {
        IDbCtxWrapper Create();
    }

    public class DbCtxWrapper : IDbCtxWrapper
    {
        private readonly DbContext _ctx;

        public DbCtxWrapper(DbContext ctx) => _ctx = ctx;

        public async Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken)
            => new TxWrapper(await _ctx.Database.BeginTransactionAsync(isolationLevel, cancellationToken));

        public IQueryable<T> Set<T>() where T : class => _ctx.Set<T>();
        public IQueryable<T> SetAsNoTracking<T>() where T : class => _ctx.Set<T>().AsNoTracking();
        public ValueTask<T> FindAsync<T>(params object[] keyValues) where T : class => _ctx.FindAsync<T>(keyValues);
        public async Task AddAsync<T>(T entity) where T : class => await _ctx.AddAsync(entity);
        public void Remove<T>(T entity) where T : class => _ctx.Remove(entity);
        public Task<int> SaveChangesAsync(CancellationToken cancellationToken) => _ctx.SaveChangesAsync(cancellationToken);
        public void Dispose() => _ctx.Dispose();

        private sealed class TxWrapper : ITxWrapper
        {
            private readonly IDbContextTransaction _tx;
            public TxWrapper(IDbContextTransaction tx) => _tx = tx;
            public Task CommitAsync() => _tx.CommitAsync();
            public Task RollbackAsync() => _tx.RollbackAsync();
            public ValueTask DisposeAsync() => _tx.DisposeAsync();
        }
    }

    public class DbCtxWrapperFactory<TContext> : IDbCtxWrapperFactory where TContext : DbContext
    {
        private readonly Func<TContext> _creaContext;

        public DbCtxWrapperFactory(Func<TContext> creaContext) => _creaContext = creaContext;

        public IDbCtxWrapper Create() => new DbCtxWrapper(_creaContext());
    }
}

namespace Dotnetsvcs.Svc.Abstractions
{
    public interface IProjectionFactory<T>
    {
        T Create();
    }

    public class ProjectionFactory<T> : IProjectionFactory<T>
    {
        private readonly Func<T> _crea;
        public ProjectionFactory(Func<T> crea) => _crea = crea;
        public T Create() => _crea();
    }
}
