/*
 * Loads named bitmaps from the assembly's embedded "ActionResources" resource set. A single
 * ResourceManager is created on first access and reused, and each image property fetches its
 * picture through GetBitmap.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

/// <summary>
/// Strongly typed resource accessor; the icons returned by the GetImage overrides come from here.
/// </summary>
[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ActionResources
{
    private static ResourceManager resourceMan;
    /// <summary>
    /// Not assigned in this class, so it stays null and lookups use the current UI culture.
    /// </summary>
    private static CultureInfo resourceCulture;

    internal ActionResources()
    {
    }

    internal static ResourceManager ResourceManager
    {
        get
        {
            // Created on first access only; later calls return the same manager.
            if (ReferenceEquals(resourceMan, null))
                resourceMan = new ResourceManager("ActionResources", typeof(ActionResources).Assembly);
            return resourceMan;
        }
    }

    private static Bitmap GetBitmap(string name)
    {
        // A missing name gives null, while a resource that is not a Bitmap makes the cast throw.
        return (Bitmap)ResourceManager.GetObject(name, resourceCulture);
    }

    internal static Bitmap pdf_16x16 { get { return GetBitmap("pdf_16x16"); } }
    internal static Bitmap pdf_32x32 { get { return GetBitmap("pdf_32x32"); } }
    internal static Bitmap pdf_48x48 { get { return GetBitmap("pdf_48x48"); } }
    internal static Bitmap pdf_64x64 { get { return GetBitmap("pdf_64x64"); } }
    internal static Bitmap pdf_80x80 { get { return GetBitmap("pdf_80x80"); } }
}
