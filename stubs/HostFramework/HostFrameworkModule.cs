// Stand-in for the ERP host's own registrations: what the host hands to every plug-in it loads (database options,
// session, toast, entity keys, the IObtenir...Svc services, the host's MediatR handlers and AutoMapper maps,
// localization, the plug-in providers). The host program and the tests build their container from this module
// and the plug-in's PluginModule.
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using Blazored.Toast.Services;
using MediatR.Extensions.Autofac.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MyApp.Application.Features;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Infrastructure.Services;
using MyApp.Common.Services;
using MyApp.CommonPlugin;
using MyAppExt.Db.Contexts;

namespace MyApp.CompositionRoot.DependencyInjection;

public class HostFrameworkModule : Autofac.Module
{
    private readonly DbContextOptions<ExtendedAppDbContext> _dbOptions;
    private readonly int _codiEmpresa;

    public HostFrameworkModule(DbContextOptions<ExtendedAppDbContext> dbOptions, int codiEmpresa)
    {
        _dbOptions = dbOptions;
        _codiEmpresa = codiEmpresa;
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterInstance(_dbOptions);
        builder.RegisterInstance(new SessioInfoService(_codiEmpresa)).As<ISessioInfoService>();
        builder.RegisterType<HttpContextAccessor>().As<IHttpContextAccessor>().SingleInstance();

        builder.RegisterInstance(Options.Create(new LocalizationOptions()));
        builder.RegisterType<ResourceManagerStringLocalizerFactory>().As<IStringLocalizerFactory>().SingleInstance();
        builder.RegisterGeneric(typeof(StringLocalizer<>)).As(typeof(IStringLocalizer<>)).InstancePerDependency();

        builder.RegisterType<ToastService>().As<IToastService>().InstancePerLifetimeScope();
        builder.RegisterType<AdsToastService>().As<IAdsToastService>().InstancePerLifetimeScope();

        builder.RegisterType<EntityPkeysSvc>().As<IEntityPkeysSvc>().SingleInstance();
        builder.RegisterType<ObtenirSvc>().AsImplementedInterfaces().InstancePerDependency();
        builder.RegisterGeneric(typeof(GenericPluginProvider<>)).SingleInstance();

        builder.RegisterAutoMapper(ThisAssembly);
        builder.RegisterMediatR(MediatRConfigurationBuilder.Create(ThisAssembly).Build());
    }
}
