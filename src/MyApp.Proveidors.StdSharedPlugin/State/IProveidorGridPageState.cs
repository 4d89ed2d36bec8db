namespace MyApp.Proveidors.StdSharedPlugin.State;

/// <summary>
/// State of the suppliers' grid page, kept while the supplier form is open.
/// </summary>
public interface IProveidorGridPageState
{
}

public class ProveidorGridPageState : IProveidorGridPageState
{
}
