// Stand-in for the ERP host library MyApp.Common (MyApp.Common.Extensions).
using System.Reflection;

namespace MyApp.Common.Extensions;

public static class EnumExtensions
{
    public static T GetAttribute<T>(this Enum value) where T : Attribute
        => value.GetType().GetField(value.ToString())?.GetCustomAttribute<T>();
}
