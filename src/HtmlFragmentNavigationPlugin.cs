/*
 * Supplies one fixed navigation entry, which is built once in the constructor and returned
 * unchanged on every request.
 */
using MyApp.NavigationPlugin.Abstractions;

namespace MyApp.Proveidors.StdFormPlugin
{

    /// <summary>
    /// HtmlFragmentNavigationPlugin
    /// </summary>
    public sealed class HtmlFragmentNavigationPlugin : INavigationPlugin
    {
        private readonly IReadOnlyList<NavigationItem> _navigationItems;

        public HtmlFragmentNavigationPlugin()
        {
            // The array is created once per plugin instance, so every call returns the same list
            // object.
            _navigationItems = new NavigationItem[]
            {
                new("TERCERS",
                    parentId:     0,
                    title:        "Proveïdors Form",
                    name:         "proveidor_form",
                    routeOptions: string.Empty),
            };
        }

        /// <summary>
        /// Task.FromResult returns an already completed task, so no work happens asynchronously.
        /// </summary>
        public Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync() =>
            Task.FromResult(_navigationItems);
    }

}
