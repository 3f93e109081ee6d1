// Stand-in for the QuestPDF library (not served by the package registry here): the fluent API the
// documents call, building the element tree of Elements.cs.
using QuestPDF.Elements;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent;

internal sealed class DocumentContainer : IDocumentContainer
{
    internal readonly List<PageDescriptor> Pages = new();
}

public class PageDescriptor
{
    internal float Width = 595.4f;
    internal float MarginX, MarginY;
    internal TextStyle Style = TextStyle.Default;
    internal readonly Container Root = new();

    /// <summary>A page of this width whose height grows with its content.</summary>
    public void ContinuousSize(float width, Unit unit = Unit.Point) => Width = width.ToPoints(unit);
    public void MarginVertical(float value, Unit unit = Unit.Point) => MarginY = value.ToPoints(unit);
    public void MarginHorizontal(float value, Unit unit = Unit.Point) => MarginX = value.ToPoints(unit);
    public void DefaultTextStyle(Func<TextStyle, TextStyle> style) => Style = style(Style);
    public IContainer Content() => Root;
}

public class ColumnDescriptor
{
    internal readonly Column Column = new();

    public void Spacing(float value, Unit unit = Unit.Point) => Column.Spacing = value.ToPoints(unit);

    public IContainer Item()
    {
        var item = new Container();
        Column.Items.Add(item);
        return item;
    }
}

public class RowDescriptor
{
    internal readonly Row Row = new();

    public IContainer RelativeItem(float size = 1) => Add(false, size);
    public IContainer ConstantItem(float size) => Add(true, size);

    private Container Add(bool constant, float size)
    {
        var item = new Container();
        Row.Items.Add((item, constant, size));
        return item;
    }
}

public class TextSpanDescriptor
{
    internal readonly TextSpan Span;
    internal TextSpanDescriptor(TextSpan span) => Span = span;
}

public class TextBlockDescriptor : TextSpanDescriptor
{
    internal TextBlockDescriptor(TextSpan span) : base(span) { }
}

public class TextDescriptor
{
    internal readonly TextBlock Block = new();

    public TextSpanDescriptor Span(string? text)
    {
        var span = new TextSpan { Text = text ?? "" };
        Block.Spans.Add(span);
        return new TextSpanDescriptor(span);
    }
}

public class ImageDescriptor
{
    internal readonly ImageElement Image;
    internal ImageDescriptor(ImageElement image) => Image = image;

    public ImageDescriptor FitHeight()
    {
        Image.FitHeight = true;
        return this;
    }
}

public static class TextStyleExtensions
{
    public static TextStyle FontSize(this TextStyle style, float size) => style.Merge(new TextStyle { Size = size });
    public static TextStyle FontColor(this TextStyle style, string color) => style.Merge(new TextStyle { Color = color });
    public static TextStyle FontFamily(this TextStyle style, string family) => style.Merge(new TextStyle { Family = family });
}

public static class TextSpanDescriptorExtensions
{
    private static T With<T>(T descriptor, TextStyle style) where T : TextSpanDescriptor
    {
        descriptor.Span.Style = descriptor.Span.Style.Merge(style);
        return descriptor;
    }

    public static T Bold<T>(this T descriptor) where T : TextSpanDescriptor => With(descriptor, new TextStyle { Weight = 700 });
    public static T SemiBold<T>(this T descriptor) where T : TextSpanDescriptor => With(descriptor, new TextStyle { Weight = 600 });
    public static T FontSize<T>(this T descriptor, float size) where T : TextSpanDescriptor => With(descriptor, new TextStyle { Size = size });
    public static T FontColor<T>(this T descriptor, string color) where T : TextSpanDescriptor => With(descriptor, new TextStyle { Color = color });
}

public static class ContainerExtensions
{
    /// <summary>
    /// Child is simply overwritten, so a second element given to the same container silently
    /// replaces the first. QuestPDF instead throws a DocumentComposeException when a single-child
    /// container is given a second child.
    /// </summary>
    private static T Set<T>(IContainer container, T child) where T : Element
    {
        ((Container)container).Child = child;
        return child;
    }

    public static void Page(this IDocumentContainer document, Action<PageDescriptor> handler)
    {
        var page = new PageDescriptor();
        handler(page);
        ((DocumentContainer)document).Pages.Add(page);
    }

    public static IContainer AlignCenter(this IContainer c) => Set(c, new Alignment { Horizontal = HAlign.Center });
    public static IContainer AlignRight(this IContainer c) => Set(c, new Alignment { Horizontal = HAlign.Right });
    public static IContainer AlignTop(this IContainer c) => Set(c, new Alignment { Top = true });

    public static IContainer Width(this IContainer c, float value, Unit unit = Unit.Point) => Set(c, new Constrained { Width = value.ToPoints(unit) });
    public static IContainer Height(this IContainer c, float value, Unit unit = Unit.Point) => Set(c, new Constrained { Height = value.ToPoints(unit) });
    public static IContainer MinHeight(this IContainer c, float value, Unit unit = Unit.Point) => Set(c, new Constrained { MinHeight = value.ToPoints(unit) });

    public static IContainer Padding(this IContainer c, float value, Unit unit = Unit.Point) =>
        Set(c, new Padding { Left = value.ToPoints(unit), Top = value.ToPoints(unit), Right = value.ToPoints(unit), Bottom = value.ToPoints(unit) });
    public static IContainer PaddingTop(this IContainer c, float value, Unit unit = Unit.Point) => Set(c, new Padding { Top = value.ToPoints(unit) });
    public static IContainer PaddingBottom(this IContainer c, float value, Unit unit = Unit.Point) => Set(c, new Padding { Bottom = value.ToPoints(unit) });
    public static IContainer PaddingVertical(this IContainer c, float value, Unit unit = Unit.Point) =>
        Set(c, new Padding { Top = value.ToPoints(unit), Bottom = value.ToPoints(unit) });
    public static IContainer PaddingHorizontal(this IContainer c, float value, Unit unit = Unit.Point) =>
        Set(c, new Padding { Left = value.ToPoints(unit), Right = value.ToPoints(unit) });

    public static IContainer Border(this IContainer c, float value) => Set(c, new Border { Thickness = value });

    public static IContainer BorderColor(this IContainer c, string color)
    {
        var border = c as Border ?? Set(c, new Border());
        border.Color = color;
        return border;
    }

    public static void Column(this IContainer c, Action<ColumnDescriptor> handler)
    {
        var column = new ColumnDescriptor();
        handler(column);
        Set(c, column.Column);
    }

    public static void Row(this IContainer c, Action<RowDescriptor> handler)
    {
        var row = new RowDescriptor();
        handler(row);
        Set(c, row.Row);
    }

    public static void Element(this IContainer c, Action<IContainer> handler) => handler(Set(c, new Container()));

    public static void LineHorizontal(this IContainer c, float thickness) => Set(c, new Line { Thickness = thickness });

    public static TextBlockDescriptor Text(this IContainer c, string? text)
    {
        var block = Set(c, new TextBlock());
        var span = new TextSpan { Text = text ?? "" };
        block.Spans.Add(span);
        return new TextBlockDescriptor(span);
    }

    public static void Text(this IContainer c, Action<TextDescriptor> handler)
    {
        var text = new TextDescriptor();
        handler(text);
        Set(c, text.Block);
    }

    public static ImageDescriptor Image(this IContainer c, byte[] data) => new(Set(c, ImageElement.From(data)));
    public static ImageDescriptor Image(this IContainer c, string filePath) => new(Set(c, ImageElement.From(File.ReadAllBytes(filePath))));
}
