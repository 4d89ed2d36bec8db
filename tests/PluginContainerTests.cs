/*
 * Checks that the container built by ErpTest resolves the plugin's four controller interfaces, and
 * that a MediatR request reaches the plugin's handler and succeeds.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Proveidors.StdFormPlugin.Controllers;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

// The host's container loads PluginModule.
public class PluginContainerTests : ErpTest
{
    [Fact]
    public async Task TheHostContainerResolvesEveryControllerAndRunsARequest()
    {
        Assert.NotNull(Services.GetRequiredService<IProveidorFormController>());
        Assert.NotNull(Services.GetRequiredService<IProveidorPreuEspecialGridController>());
        Assert.NotNull(Services.GetRequiredService<IProveidorPreuEspecialFormController>());
        Assert.NotNull(Services.GetRequiredService<IProveidorPreuEspecialGridTabController>());

        // No supplier or price is seeded here, so the query for supplier 101 is expected to
        // succeed with an empty list, not fail.
        var res = await Services.GetRequiredService<IMediator>().Send(new ObtenirProveidorPreusEspecialsTabularReq { CodiEmpresa = CodiEmpresa, CodiProveidor = 101 });

        Assert.True(res.Succeeded);
        Assert.Empty(res.Data);
    }
}
