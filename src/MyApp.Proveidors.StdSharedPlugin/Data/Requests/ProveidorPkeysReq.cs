/*
 * Immutable key records: ProveidorPkeysReq holds two integer codes and GetPksArray returns them
 * boxed as CodiEmpresa then CodiProveidor; the second record adds CodiArticle and NumReg.
 */
namespace MyApp.Proveidors.StdSharedPlugin.Data.Requests;

public record ProveidorPkeysReq
{
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }

    public object[] GetPksArray() => new object[] { CodiEmpresa, CodiProveidor };
}

public record ProveidorPreuEspecialPkeysReq
{
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }
    public string CodiArticle { get; init; } = string.Empty;
    public int NumReg { get; init; }
}
