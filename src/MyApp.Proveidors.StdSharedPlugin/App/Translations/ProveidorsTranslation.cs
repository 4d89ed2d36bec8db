namespace MyApp.Proveidors.StdSharedPlugin.App.Translations;

/// <summary>
/// Marker of the suppliers' translations (IStringLocalizer&lt;ProveidorsTranslation&gt;); the keys are the Catalan texts.
/// </summary>
public class ProveidorsTranslation
{
}
