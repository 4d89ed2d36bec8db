/*
 * Carries a supplier key request with CodiPais, CodiMoneda and DecimalPreu, all set once through
 * init accessors.
 */
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Data.Models;

public record ProveidorRootModel
{
    public ProveidorPkeysReq PkeysDto { get; init; } = null!;
    public string CodiPais { get; init; } = string.Empty;
    public string CodiMoneda { get; init; } = string.Empty;
    public int DecimalPreu { get; init; }
}
