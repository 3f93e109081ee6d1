using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>
/// One contiguous full-width row band of a page's raster: its top row and its height in pixels.
/// Pure row geometry: no allocation of pixel data.
/// </summary>
public readonly record struct RasterBand(int Top, int Height);

public static class RasterPaginator
{
    /// <summary>Contiguous full-width bands covering [0, height). The last band takes the
    /// remainder. <paramref name="bandHeightPx"/> ≤ 0, or ≥ the height, yields one whole-height
    /// band. Non-positive height → empty.</summary>
    public static IReadOnlyList<RasterBand> Bands(int imageHeightPx, int bandHeightPx)
    {
        if (imageHeightPx <= 0) return Array.Empty<RasterBand>();
        // A non-positive band height, or one at least the image height, gives one whole-height
        // band.
        if (bandHeightPx <= 0 || bandHeightPx >= imageHeightPx) return new[] { new RasterBand(0, imageHeightPx) };
        var bands = new List<RasterBand>();
        // Bands are contiguous and never overlap: height 250 at band 100 gives tops 0, 100, 200
        // with heights 100, 100, 50.
        for (int top = 0; top < imageHeightPx; top += bandHeightPx)
        {
            // Only the last band can be shorter than the band height.
            int height = Math.Min(bandHeightPx, imageHeightPx - top);
            bands.Add(new RasterBand(top, height));
        }
        return bands;
    }
}
