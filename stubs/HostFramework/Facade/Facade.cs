// Stand-in for the ERP host library MyApp.Facade.UI: the facade base (session data) and the form facade contracts.
using System.Reflection;
using Autofac;
using Microsoft.AspNetCore.Http;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;

namespace MyApp.Facade.UI
{
    public abstract class BaseFacade
    {
        protected readonly SessioInfoDto sessioDto;

        protected BaseFacade(IServiceProvider provider, IHttpContextAccessor ctxAccessor, ISessioInfoService sessioInfoService)
            => sessioDto = sessioInfoService?.GetSessioInfo();
    }
}

namespace MyApp.Facade.UI.Abstractions.Infrastructure
{
    public interface IAltaFormFacade<TRes, TModel> { Task<Result<TRes>> AltaModelAsync(TModel model); }
    public interface IModificarFormFacade<TRes, TModel> { Task<Result<TRes>> ModificarModelAsync(TModel model); }
    public interface IEliminarFormFacade<TRes, TModel> { Task<Result<TRes>> EliminarModelAsync(TModel model); }
}

namespace MyApp.Facade.UI.Infrastructure.DependencyInjection
{
    public static class FacadeRegistration
    {
        // Registers every *Facade class of the implementations' assembly as the facade interfaces of the abstractions' assembly.
        public static ContainerBuilder AddFacade(this ContainerBuilder builder, Assembly abstractionsAssembly, Assembly implementationsAssembly)
        {
            builder.RegisterAssemblyTypes(implementationsAssembly)
                .Where(t => t.Name.EndsWith("Facade") && !t.IsAbstract)
                .As(t => t.GetInterfaces().Where(i => i.Assembly == abstractionsAssembly && i.Name.EndsWith("Facade")))
                .InstancePerDependency();
            return builder;
        }
    }
}
