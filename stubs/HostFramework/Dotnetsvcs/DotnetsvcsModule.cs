// Stand-in for the ERP host library MyApp.CompositionRoot: registers the Dotnetsvcs context wrappers and the projections (*Proj).
using System.Reflection;
using Autofac;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.Svc.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace MyApp.CompositionRoot.DependencyInjection;

public class DotnetsvcsModule<TContext> : Autofac.Module where TContext : DbContext
{
    private readonly Assembly[] _assemblies;

    public DotnetsvcsModule(params Assembly[] assemblies) => _assemblies = assemblies;

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<TContext>().AsSelf().InstancePerDependency().ExternallyOwned();
        builder.RegisterType<DbCtxWrapperFactory<TContext>>().As<IDbCtxWrapperFactory>().SingleInstance();
        builder.RegisterGeneric(typeof(ProjectionFactory<>)).As(typeof(IProjectionFactory<>)).InstancePerDependency();
        builder.RegisterAssemblyTypes(_assemblies.Distinct().ToArray())
            .Where(t => t.Name.EndsWith("Proj"))
            .AsImplementedInterfaces()
            .InstancePerDependency();
    }
}
