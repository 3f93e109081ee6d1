// Stand-in for the QuestPDF library (not served by the package registry here): document generation.
// Each page is laid out once per output and drawn through SkiaSharp, as a PDF (SKDocument) or as
// one PNG per page at the asked DPI.
using QuestPDF.Elements;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace QuestPDF.Fluent;

public static class GenerateExtensions
{
    public static void GeneratePdf(this IDocument document, string filePath)
    {
        using var stream = File.Create(filePath);
        WritePdf(document, stream);
    }

    public static byte[] GeneratePdf(this IDocument document)
    {
        using var stream = new MemoryStream();
        WritePdf(document, stream);
        return stream.ToArray();
    }

    public static IEnumerable<byte[]> GenerateImages(this IDocument document, ImageGenerationSettings settings)
    {
        var scale = settings.RasterDpi / 72f;
        return Pages(document).Select(page => Draw(page, (width, height, draw) =>
        {
            using var bitmap = new SKBitmap((int)Math.Ceiling(width * scale), (int)Math.Ceiling(height * scale));
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.White);
                canvas.Scale(scale);
                draw(canvas);
            }
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            return data.ToArray();
        })).ToList();
    }

    private static void WritePdf(IDocument document, Stream stream)
    {
        using var pdf = SKDocument.CreatePdf(stream) ?? throw new InvalidOperationException("SkiaSharp could not create a PDF document.");
        foreach (var page in Pages(document))
        {
            Draw<object?>(page, (width, height, draw) =>
            {
                draw(pdf.BeginPage(width, height));
                pdf.EndPage();
                return null;
            });
        }
        pdf.Close();
    }

    private static List<PageDescriptor> Pages(IDocument document)
    {
        var container = new DocumentContainer();
        document.Compose(container);
        return container.Pages;
    }

    /// <summary>Lays the page out (its height follows the content) and hands the size and a draw step to <paramref name="output"/>.</summary>
    private static T Draw<T>(PageDescriptor page, Func<float, float, Action<SKCanvas>, T> output)
    {
        TextBlock.PageStyle = page.Style;
        try
        {
            var contentWidth = Math.Max(0, page.Width - 2 * page.MarginX);
            var contentHeight = page.Root.Measure(contentWidth, float.PositiveInfinity).Height;
            return output(page.Width, contentHeight + 2 * page.MarginY,
                canvas => page.Root.Draw(canvas, page.MarginX, page.MarginY, contentWidth, contentHeight));
        }
        finally
        {
            TextBlock.PageStyle = null;
        }
    }
}
