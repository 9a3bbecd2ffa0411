/*
 * Tests SkiaPainter only through its events: each test builds a painter 100 high (200 wide unless
 * given) with blue ink on white, presses the mouse, moves along rows, then decodes the PNG from
 * Bytes and checks single pixels. A stroke at y 30 is expected on pixel row 70, that is 100 minus
 * 30.
 */
using ElvaTro.UX;
using SkiaSharp;
using System;
using UnityEngine.UIElements;
using Xunit;

public class SkiaPainterTests
{
    static SkiaPainter Painter(float width = 200)
    {
        var painter = new SkiaPainter.UxmlFactory().Create();
        painter.style.color = new(0, 0, 1, 1);
        painter.style.backgroundColor = new(1, 1, 1, 1);
        painter.layout = new(0, 0, width, 100);
        painter.SendEvent(new MouseDownEvent());
        return painter;
    }
    static SkiaPainter Move(SkiaPainter painter, int from, int to, float y)
    {
        // The loop includes to, so Move(p, 60, 60, y) sends exactly one move.
        for (; from <= to; from++)
        {
            painter.SendEvent(new MouseMoveEvent { localMousePosition = new(from, y) });
        }
        return painter;
    }
    static SKColor Pixel(SkiaPainter painter, int x, int y) => SKBitmap.Decode(painter.Bytes).GetPixel(x, y);
    [Fact]
    public void StrokeShowsInElementColourOnFlippedRow()
    {
        var painter = Move(Painter(), 20, 180, 30);
        Assert.Equal(SKColors.Blue, Pixel(painter, 100, 70));
    }
    [Fact]
    public void ClearLeavesBackground()
    {
        var painter = Move(Painter(), 20, 180, 30);
        painter.ClearCanvas();
        Assert.Equal(SKColors.White, Pixel(painter, 100, 70));
    }
    [Fact]
    public void TakesOutPngOfLayoutFrom16Pixels()
    {
        var painter = Painter(15);
        Assert.Null(painter.Bytes);
        painter.layout = new(0, 0, 120, 60);
        Assert.Equal(new SKSizeI(120, 60), SKBitmap.Decode(painter.Bytes).Info.Size);
        Assert.Equal(Convert.ToBase64String(painter.Bytes), painter.Base64);
    }
    [Fact]
    public void DrawsOnlyWhilePressedAndInside()
    {
        var painter = Painter();
        Move(painter, 20, 60, 50);
        // This move is outside the layout; the white pixel at x 80 checks that the stroke does not
        // bridge from x 60 to x 100 across it.
        Move(painter, 60, 60, -5);
        Move(painter, 100, 140, 50);
        // After release the moves at y 30 must leave row 70 white.
        painter.SendEvent(new MouseUpEvent());
        Move(painter, 20, 180, 30);
        Assert.Equal(SKColors.White, Pixel(painter, 80, 50));
        Assert.Equal(SKColors.Blue, Pixel(painter, 120, 50));
        Assert.Equal(SKColors.White, Pixel(painter, 100, 70));
    }
}
