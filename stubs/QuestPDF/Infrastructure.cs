// Stand-in for the QuestPDF library (not served by the package registry here): the settings and
// infrastructure types the documents name. Layout and drawing are in Elements.cs and Generation.cs.
namespace QuestPDF
{
    using QuestPDF.Infrastructure;

    public static class Settings
    {
        public static LicenseType? License { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType { Community }

    public enum Unit { Point, Millimetre }

    public class DocumentMetadata
    {
        public static DocumentMetadata Default => new();
    }

    public interface IDocument
    {
        DocumentMetadata GetMetadata();
        void Compose(IDocumentContainer container);
    }

    public interface IDocumentContainer { }

    public interface IContainer { }

    public class ImageGenerationSettings
    {
        public int RasterDpi { get; set; } = 288;
    }

    /// <summary>A text style; unset values inherit from the page's default style.</summary>
    public class TextStyle
    {
        internal float? Size { get; init; }
        internal string? Color { get; init; }
        internal string? Family { get; init; }
        internal int? Weight { get; init; }

        internal static TextStyle Default { get; } = new();

        /// <summary>Values of <paramref name="over"/> win; the rest come from this style.</summary>
        internal TextStyle Merge(TextStyle over) => new()
        {
            Size = over.Size ?? Size,
            Color = over.Color ?? Color,
            Family = over.Family ?? Family,
            Weight = over.Weight ?? Weight,
        };
    }

    internal static class UnitExtensions
    {
        internal static float ToPoints(this float value, Unit unit) =>
            unit == Unit.Millimetre ? value * 72f / 25.4f : value;
    }
}

namespace QuestPDF.Helpers
{
    public static class Colors
    {
        public const string Black = "#000000";

        public static class Grey
        {
            public const string Medium = "#9E9E9E";
        }
    }
}
