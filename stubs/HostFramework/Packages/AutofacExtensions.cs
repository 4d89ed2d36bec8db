// Stand-in for the packages AutoMapper.Contrib.Autofac.DependencyInjection and MediatR.Extensions.Autofac.DependencyInjection,
// which no registry serves: they register AutoMapper's profiles and MediatR's handlers in Autofac.
using System.Reflection;
using Autofac;
using AutoMapper;
using MediatR;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;

namespace AutoMapper.Contrib.Autofac.DependencyInjection
{
    public static class AutoMapperRegistration
    {
        // Every call adds its assemblies' profiles; the mapper is built from all the profiles registered.
        public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.RegisterAssemblyTypes(assemblies).AssignableTo<Profile>().As<Profile>().SingleInstance();
            // Only Profile subclasses are scanned. The real package also registers value resolvers
            // and type converters found in the assemblies.
            builder.Register(c => new MapperConfiguration(cfg => cfg.AddProfiles(c.Resolve<IEnumerable<Profile>>())))
                .As<IConfigurationProvider>().SingleInstance();
            builder.Register(c => c.Resolve<IConfigurationProvider>().CreateMapper()).As<IMapper>().SingleInstance();
            return builder;
        }
    }
}

namespace MediatR.Extensions.Autofac.DependencyInjection.Builder
{
    public class MediatRConfiguration
    {
        public Assembly[] Assemblies { get; init; }
        public bool RegisterOpenGenericHandlerTypes { get; init; }
    }

    public class MediatRConfigurationBuilder
    {
        private readonly Assembly[] _assemblies;
        private bool _openGenerics;

        private MediatRConfigurationBuilder(Assembly[] assemblies) => _assemblies = assemblies;

        public static MediatRConfigurationBuilder Create(params Assembly[] assemblies) => new(assemblies);

        public MediatRConfigurationBuilder WithAllOpenGenericHandlerTypesRegistered()
        {
            _openGenerics = true;
            return this;
        }

        public MediatRConfiguration Build() => new() { Assemblies = _assemblies, RegisterOpenGenericHandlerTypes = _openGenerics };
    }
}

namespace MediatR.Extensions.Autofac.DependencyInjection
{
    public static class MediatRRegistration
    {
        public static ContainerBuilder RegisterMediatR(this ContainerBuilder builder, MediatRConfiguration configuration)
        {
            builder.RegisterType<Mediator>().As<IMediator>().As<ISender>().As<IPublisher>().InstancePerLifetimeScope();
            // Only request handlers are scanned. The real package also registers notification
            // handlers, pipeline behaviours and pre- and post-processors, so any of those in the
            // assemblies go unregistered here.
            builder.RegisterAssemblyTypes(configuration.Assemblies)
                .AsClosedTypesOf(typeof(IRequestHandler<,>))
                .InstancePerDependency();
            if (configuration.RegisterOpenGenericHandlerTypes)
            {
                foreach (var type in configuration.Assemblies.SelectMany(a => a.GetTypes())
                             .Where(t => t.IsGenericTypeDefinition && !t.IsAbstract && t.GetInterfaces()
                                 .Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IRequestHandler<,>))))
                    builder.RegisterGeneric(type).As(typeof(IRequestHandler<,>)).InstancePerDependency();
            }
            return builder;
        }
    }
}
