/*
 * Drives a supplier model builder through a minimal build: registration date, accounting account
 * and active status, in that order. Builder must be set before BuildMinimal runs, and the director
 * never retrieves the finished model itself.
 */
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.Proveidors.StdFormPlugin.Builders;

public class ProveidorAddEditModelDirector
{
    private IProveidorAddEditModelBuilder builder;

    public IProveidorAddEditModelBuilder Builder
    {
        set { builder = value; }
    }

    public void BuildMinimal(DateTime dhAlta, CompteMinimalRes conCompta, bool actiu)
    {
        this.builder.AssignaDates(dhAlta);
        this.builder.AssignaDadesComptables(conCompta);
        this.builder.AssignaEstat(actiu);
    }
}
