/*
 * Registers the plugin's services in an Autofac container when the module loads. It adds one
 * shared tab-plugin provider, validators and controllers created on each resolve, and page state
 * shared within a lifetime scope. It then adds the facade, AutoMapper, the DotnetsvcsModule and
 * MediatR registrations, all scanned from ThisAssembly, so only types defined in this assembly are
 * picked up.
 */
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using FluentValidation;
using MediatR.Extensions.Autofac.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using MyApp.CommonPlugin;
using MyApp.CompositionRoot.DependencyInjection;
using MyApp.Facade.UI.Infrastructure.DependencyInjection;
using MyApp.FormTabPlugin.Abstractions;
using MyApp.Proveidors.StdFormPlugin.Controllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Validators.PreusEspecials;
using MyApp.Proveidors.StdFormPlugin.Validators.Proveidors;
using MyApp.Proveidors.StdSharedPlugin.State;
using MyAppExt.Db.Contexts;

namespace MyApp.Proveidors.StdFormPlugin
{

    /// <summary>
    /// Dependency injection module.
    /// </summary>
    public sealed class PluginModule : Module
    {

        protected override void Load(
            ContainerBuilder builder)
        {

            // SingleInstance makes every resolve return the same provider for the whole lifetime
            // of the container.
            builder
                .RegisterType<GenericPluginProvider<IArticleProveidorPreuEspecialFormTabPlugin>>()
                .SingleInstance();

            //
            // Validators
            //
            builder.RegisterType<ProveidorModelValidator>().As<IValidator<ProveidorModel>>().InstancePerDependency();
            // Each validator is exposed only as IValidator<T> for its own request or model type,
            // so resolving IValidator<AltaProveidorReq> yields this class. InstancePerDependency
            // builds a new validator on each resolve.
            builder.RegisterType<AltaProveidorReqValidator>().As<IValidator<AltaProveidorReq>>().InstancePerDependency();
            builder.RegisterType<ModificarProveidorReqValidator>().As<IValidator<ModificarProveidorReq>>().InstancePerDependency();
            builder.RegisterType<EliminarProveidorReqValidator>().As<IValidator<EliminarProveidorReq>>().InstancePerDependency();

            builder.RegisterType<ProveidorPreuEspecialModelValidator>().As<IValidator<ProveidorPreuEspecialModel>>().InstancePerDependency();
            builder.RegisterType<AltaProveidorPreuEspecialReqValidator>().As<IValidator<AltaProveidorPreuEspecialReq>>().InstancePerDependency();
            builder.RegisterType<ModificarProveidorPreuEspecialReqValidator>().As<IValidator<ModificarProveidorPreuEspecialReq>>().InstancePerDependency();
            builder.RegisterType<EliminarProveidorPreuEspecialReqValidator>().As<IValidator<EliminarProveidorPreuEspecialReq>>().InstancePerDependency();

            //
            // Controllers
            //
            builder.RegisterType<ProveidorFormController>().As<IProveidorFormController>().InstancePerDependency();
            // Per-dependency lifetime gives each resolving component its own controller instance,
            // so no controller state is shared between them.
            builder.RegisterType<ProveidorPreuEspecialGridController>().As<IProveidorPreuEspecialGridController>().InstancePerDependency();
            builder.RegisterType<ProveidorPreuEspecialFormController>().As<IProveidorPreuEspecialFormController>().InstancePerDependency();
            builder.RegisterType<ProveidorPreuEspecialGridTabController>().As<IProveidorPreuEspecialGridTabController>().InstancePerDependency();
            // Unlike the controllers, the grid page state is shared within a lifetime scope, so
            // every component resolved in the same scope reads and writes the same instance.
            builder.RegisterType<ProveidorGridPageState>().As<IProveidorGridPageState>().InstancePerLifetimeScope();

            // Both arguments are this assembly, so the facade registration draws only on types
            // defined here.
            builder.AddFacade(ThisAssembly, ThisAssembly);

            // AutoMapper profiles are collected from this assembly only.
            builder.RegisterAutoMapper(
                ThisAssembly);

            // The nested module is closed over ExtendedAppDbContext and receives this assembly for
            // both of its assembly arguments.
            builder.RegisterModule(
                new DotnetsvcsModule<ExtendedAppDbContext>(
                    ThisAssembly,
                    ThisAssembly));

            // IMPORTANT: Do not call `RegisterAssemblyModules()`,
            //            because this method relies on `AppDomain.GetAssemblies()`,
            //            which returns only assemblies that are already loaded into the process
            //            when `PluginProvider` runs in production or a test.
            //            As a result, it does not know about the context assembly.
            var mediatrConfig = MediatRConfigurationBuilder
                .Create(ThisAssembly)
                .WithAllOpenGenericHandlerTypesRegistered()
                .Build();

            // Adds the handlers found by the configuration above, including open generic handler
            // types, to the container.
            builder.RegisterMediatR(
                mediatrConfig);
        }

    }

}
