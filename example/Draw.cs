/*
 * Drags a pressed mouse across a 200 by 100 painter at y 30, writes its PNG to args[0] and prints
 * it as Base64.
 */
#:project ../src/ElvaTro.csproj
using ElvaTro.UX;
using UnityEngine.UIElements;

SkiaPainter painter = new();
painter.style.color = new(0.1f, 0.3f, 0.8f, 1);
painter.style.backgroundColor = new(1, 1, 1, 1);
painter.layout = new(0, 0, 200, 100);
painter.SendEvent(new MouseDownEvent());
for (var x = 20; x < 180; x += 2)
{
    painter.SendEvent(new MouseMoveEvent { localMousePosition = new(x, 30) });
}
File.WriteAllBytes(args[0], painter.Bytes);
Console.WriteLine(painter.Base64);
