using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

/// <summary>
/// Strongly typed resource accessor; the icons returned by the GetImage overrides come from here.
/// </summary>
[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ActionResources
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal ActionResources()
    {
    }
}
