// Stand-in for the ERP host's plug-in contracts (MyApp.CommonPlugin, MyApp.FormTabPlugin.Abstractions,
// MyApp.NavigationPlugin.Abstractions): the provider finds the plug-ins among the assemblies the host has loaded.
using System.Reflection;
using Microsoft.AspNetCore.Components;

namespace MyApp.CommonPlugin
{
    public class GenericPluginProvider<T> where T : class
    {
        private readonly Lazy<IReadOnlyList<T>> _plugins = new(() => AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => !a.IsDynamic)
            .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
            .Where(t => typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => (T)Activator.CreateInstance(t))
            .ToList());

        public IReadOnlyList<T> GetPlugins() => _plugins.Value;
    }
}

namespace MyApp.FormTabPlugin.Abstractions
{
    public interface IArticleProveidorPreuEspecialFormTabPlugin
    {
        Task<IReadOnlyList<RenderFragment>> GetFormTabItemsAsync();
        Task<IReadOnlyList<RenderFragment>> GetProveidorPreuEspecialTabItemsAsync(Guid idArticle);
    }
}

namespace MyApp.NavigationPlugin.Abstractions
{
    public class NavigationItem
    {
        public NavigationItem(string menu, int parentId, string title, string name, string routeOptions)
            => (Menu, ParentId, Title, Name, RouteOptions) = (menu, parentId, title, name, routeOptions);

        public string Menu { get; }
        public int ParentId { get; }
        public string Title { get; }
        public string Name { get; }
        public string RouteOptions { get; }
    }

    public interface INavigationPlugin
    {
        Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync();
    }
}
