/*
 * Converts between Unity and SkiaSharp: a Unity Color becomes an SKColor, and an SKSurface's
 * pixels become a Unity texture, PNG bytes or the Base64 string of that PNG.
 */
using SkiaSharp;
using System;
using UnityEngine;

namespace ElvaTro.Extensions.SkiaSharp
{
    public static class SkiaSharpExtensions
    {
        /// <summary>
        /// The float channels in 0 to 1 go through SKColorF and are cast to the 8-bit SKColor.
        /// </summary>
        public static SKColor ToSKColor(this Color color) => (SKColor)new SKColorF(color.r, color.g, color.b, color.a);
        public static Texture2D ToTexture2D(this SKImageInfo info, SKSurface surface)
        {
            // Any colour type other than Rgba8888 is taken as BGRA, and the pixel bytes are copied
            // unchanged, so the surface's byte order must be one of these two.
            var format = info.ColorType == SKColorType.Rgba8888 ? TextureFormat.RGBA32 : TextureFormat.BGRA32;
            Texture2D texture = new(info.Width, info.Height, format, false);
            using var pixmap = surface.PeekPixels();
            texture.LoadRawTextureData(pixmap.GetPixelSpan().ToArray());
            texture.Apply();
            return texture;
        }
        public static byte[] GetBytes(this SKSurface surface)
        {
            using var image = surface.Snapshot();
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);
            return data.ToArray();
        }
        public static string GetBase64(this SKSurface surface) => Convert.ToBase64String(surface.GetBytes());
    }
}
