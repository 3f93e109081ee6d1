// Stand-in for the QuestPDF library (not served by the package registry here): the layout engine.
// A document is a tree of elements; each measures itself for a given width (the page height is
// unbounded, as on QuestPDF's continuous page) and then draws onto a SkiaSharp canvas, so the PDF
// and the PNG output share one layout.
using System.Text.RegularExpressions;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Elements;

internal abstract class Element
{
    /// <summary>The size this element takes within <paramref name="width"/> x <paramref name="height"/> points.</summary>
    internal abstract SKSize Measure(float width, float height);
    internal abstract void Draw(SKCanvas canvas, float x, float y, float width, float height);
}

/// <summary>A slot that holds at most one child; every modifier is one too, so calls chain.</summary>
internal class Container : Element, IContainer
{
    internal Element? Child { get; set; }

    internal override SKSize Measure(float width, float height) => Child?.Measure(width, height) ?? SKSize.Empty;

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height) =>
        Child?.Draw(canvas, x, y, width, height);
}

internal enum HAlign { Left, Center, Right }

internal sealed class Alignment : Container
{
    internal HAlign? Horizontal { get; init; }
    internal bool Top { get; init; }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        var size = Measure(width, height);
        var w = Horizontal is null ? width : Math.Min(size.Width, width);
        var dx = Horizontal switch { HAlign.Center => (width - w) / 2, HAlign.Right => width - w, _ => 0 };
        Child?.Draw(canvas, x + dx, y, w, Top ? Math.Min(size.Height, height) : height);
    }
}

internal sealed class Padding : Container
{
    internal float Left, Top, Right, Bottom;

    internal override SKSize Measure(float width, float height)
    {
        var inner = Child?.Measure(Math.Max(0, width - Left - Right), Math.Max(0, height - Top - Bottom)) ?? SKSize.Empty;
        return new SKSize(inner.Width + Left + Right, inner.Height + Top + Bottom);
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height) =>
        Child?.Draw(canvas, x + Left, y + Top, Math.Max(0, width - Left - Right), Math.Max(0, height - Top - Bottom));
}

/// <summary>Fixed width and/or height, or a minimum height.</summary>
internal sealed class Constrained : Container
{
    internal float? Width, Height, MinHeight;

    internal override SKSize Measure(float width, float height)
    {
        var inner = Child?.Measure(Width is { } w ? Math.Min(w, width) : width, Height ?? height) ?? SKSize.Empty;
        return new SKSize(Width is { } fw ? Math.Min(fw, width) : inner.Width,
            Height ?? Math.Max(inner.Height, MinHeight ?? 0));
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height) =>
        Child?.Draw(canvas, x, y, Width is { } w ? Math.Min(w, width) : width, Height ?? height);
}

internal sealed class Border : Container
{
    internal float Thickness;
    internal string Color = "#000000";

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        Child?.Draw(canvas, x, y, width, height);
        if (Thickness <= 0) return;
        using var paint = new SKPaint { Style = SKPaintStyle.Stroke, StrokeWidth = Thickness, Color = SKColor.Parse(Color), IsAntialias = true };
        var half = Thickness / 2;
        canvas.DrawRect(x + half, y + half, width - Thickness, height - Thickness, paint);
    }
}

internal sealed class Column : Element
{
    internal readonly List<Container> Items = new();
    internal float Spacing;

    internal override SKSize Measure(float width, float height)
    {
        float w = 0, h = 0;
        foreach (var size in Items.Select(i => i.Measure(width, float.PositiveInfinity)))
        {
            w = Math.Max(w, size.Width);
            h += size.Height;
        }
        return new SKSize(w, h + Spacing * Math.Max(0, Items.Count - 1));
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        foreach (var item in Items)
        {
            var h = item.Measure(width, float.PositiveInfinity).Height;
            item.Draw(canvas, x, y, width, h);
            y += h + Spacing;
        }
    }
}

/// <summary>Constant items take their width in points; relative items share what is left by their size.</summary>
internal sealed class Row : Element
{
    internal readonly List<(Container Item, bool Constant, float Size)> Items = new();

    private float[] Widths(float width)
    {
        var rest = Math.Max(0, width - Items.Where(i => i.Constant).Sum(i => i.Size));
        var relative = Items.Where(i => !i.Constant).Sum(i => i.Size);
        return Items.Select(i => i.Constant ? i.Size : relative > 0 ? rest * i.Size / relative : 0).ToArray();
    }

    internal override SKSize Measure(float width, float height)
    {
        var widths = Widths(width);
        var h = Items.Select((i, n) => i.Item.Measure(widths[n], height).Height).DefaultIfEmpty(0).Max();
        return new SKSize(Items.Any(i => !i.Constant) ? width : widths.Sum(), h);
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        var widths = Widths(width);
        for (var n = 0; n < Items.Count; n++)
        {
            Items[n].Item.Draw(canvas, x, y, widths[n], height);
            x += widths[n];
        }
    }
}

internal sealed class Line : Element
{
    internal float Thickness;

    internal override SKSize Measure(float width, float height) => new(width, Thickness);

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        using var paint = new SKPaint { Color = SKColors.Black, Style = SKPaintStyle.Fill };
        canvas.DrawRect(x, y, width, Thickness, paint);
    }
}

internal sealed class ImageElement : Element
{
    internal required SKImage Image { get; init; }
    internal bool FitHeight { get; set; }

    internal static ImageElement From(byte[] data) => new()
    {
        Image = SKImage.FromEncodedData(data) ?? throw new ArgumentException("The image data could not be decoded.", nameof(data)),
    };

    internal override SKSize Measure(float width, float height)
    {
        var aspect = (float)Image.Width / Image.Height;
        // FitHeight fills the height; otherwise the width. Either way the image keeps its aspect
        // and stays inside the space it is given.
        var size = FitHeight && float.IsFinite(height) ? new SKSize(height * aspect, height) : new SKSize(width, width / aspect);
        if (size.Width > width) size = new SKSize(width, width / aspect);
        if (size.Height > height) size = new SKSize(height * aspect, height);
        return size;
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        var size = Measure(width, height);
        canvas.DrawImage(Image, SKRect.Create(x, y, size.Width, size.Height),
            new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
    }
}

internal sealed class TextSpan
{
    internal string Text = "";
    internal TextStyle Style = new();
}

/// <summary>Spans of styled text, wrapped at word boundaries (a word wider than the line is split).</summary>
internal sealed class TextBlock : Element
{
    /// <summary>The page's default style, set by the generator while it lays out and draws a page.</summary>
    [ThreadStatic] internal static TextStyle? PageStyle;

    internal readonly List<TextSpan> Spans = new();

    private sealed record Run(string Text, SKFont Font, SKColor Color, float Width);

    private sealed class TextLine
    {
        internal readonly List<Run> Runs = new();
        internal float Width => Runs.Sum(r => r.Width);
        internal float Ascent, Height;
        internal bool Wrapped;

        internal void Fit(SKFont font)
        {
            Ascent = Math.Max(Ascent, -font.Metrics.Ascent);
            Height = Math.Max(Height, font.Spacing);
        }

        internal TextLine Close()
        {
            while (Runs.Count > 0 && string.IsNullOrWhiteSpace(Runs[^1].Text)) Runs.RemoveAt(Runs.Count - 1);
            return this;
        }
    }

    private static readonly Regex Tokens = new(@"\n|[^\S\n]+|\S+", RegexOptions.Compiled);

    private List<TextLine> Layout(float width)
    {
        var lines = new List<TextLine>();
        var line = new TextLine();
        foreach (var span in Spans)
        {
            var style = (PageStyle ?? TextStyle.Default).Merge(span.Style);
            var font = Fonts.Get(style);
            var color = SKColor.Parse(style.Color ?? "#000000");
            foreach (Match token in Tokens.Matches(span.Text))
            {
                var text = token.Value;
                line.Fit(font);
                if (text == "\n")
                {
                    lines.Add(line.Close());
                    line = new TextLine();
                    continue;
                }
                var isSpace = char.IsWhiteSpace(text[0]);
                var w = font.MeasureText(text);
                if (!isSpace && line.Width + w > width + 0.01f && line.Width > 0)
                {
                    lines.Add(line.Close());
                    line = new TextLine { Wrapped = true };
                    line.Fit(font);
                }
                if (isSpace && line.Wrapped && line.Runs.Count == 0) continue;
                while (!isSpace && w > width + 0.01f - line.Width && text.Length > 1)
                {
                    // A word wider than the line: put the longest prefix that fits, at least one character.
                    var n = 1;
                    while (n < text.Length && font.MeasureText(text[..(n + 1)]) <= width - line.Width) n++;
                    line.Runs.Add(new Run(text[..n], font, color, font.MeasureText(text[..n])));
                    lines.Add(line.Close());
                    line = new TextLine { Wrapped = true };
                    line.Fit(font);
                    text = text[n..];
                    w = font.MeasureText(text);
                }
                line.Runs.Add(new Run(text, font, color, w));
            }
        }
        if (line.Runs.Count > 0) lines.Add(line.Close());
        return lines;
    }

    internal override SKSize Measure(float width, float height)
    {
        var lines = Layout(width);
        return new SKSize(Math.Min(width, lines.Select(l => l.Width).DefaultIfEmpty(0).Max()), lines.Sum(l => l.Height));
    }

    internal override void Draw(SKCanvas canvas, float x, float y, float width, float height)
    {
        foreach (var line in Layout(width))
        {
            var rx = x;
            foreach (var run in line.Runs)
            {
                using var paint = new SKPaint { Color = run.Color, IsAntialias = true };
                canvas.DrawText(run.Text, rx, y + line.Ascent, run.Font, paint);
                rx += run.Width;
            }
            y += line.Height;
        }
    }
}

/// <summary>
/// Typefaces by family and weight. A family that is not installed falls back to the default
/// typeface: Liberation Sans (metrics close to the library's own narrow default) or DejaVu Sans
/// where installed (.ci/run installs both), else the platform's default;
/// Courier, which the receipts ask for, falls back to DejaVu Sans Mono first, so the slips keep
/// their fixed-pitch columns.
/// </summary>
internal static class Fonts
{
    private static readonly Dictionary<(string?, int, float), SKFont> Cache = new();

    internal static SKFont Get(TextStyle style)
    {
        var key = (style.Family, style.Weight ?? 400, style.Size ?? 12f);
        lock (Cache)
        {
            if (Cache.TryGetValue(key, out var font)) return font;
            var fontStyle = new SKFontStyle((SKFontStyleWeight)key.Item2, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
            var typeface = (key.Family is null ? null : SKFontManager.Default.MatchFamily(key.Family, fontStyle))
                ?? (key.Family?.StartsWith("Courier", StringComparison.OrdinalIgnoreCase) == true
                    ? SKFontManager.Default.MatchFamily("DejaVu Sans Mono", fontStyle) : null)
                ?? SKFontManager.Default.MatchFamily("Liberation Sans", fontStyle)
                ?? SKFontManager.Default.MatchFamily("DejaVu Sans", fontStyle)
                ?? SKFontManager.Default.MatchFamily(SKTypeface.Default.FamilyName, fontStyle)
                ?? SKTypeface.Default;
            font = new SKFont(typeface, key.Item3)
            {
                // A weight the typeface lacks is drawn emboldened rather than lost.
                Embolden = key.Item2 >= 600 && typeface.FontWeight < 600,
                Subpixel = true,
            };
            return Cache[key] = font;
        }
    }
}
