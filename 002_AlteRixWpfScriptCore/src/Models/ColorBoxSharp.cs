/*
 * Lists seven color box shapes and declares a model exposing a color, text and path.
 */
using System.Windows.Media;

namespace AlteRix.Wpf.Script.Core.Models;

/// <summary>
/// 形状
/// </summary>
public enum ColorBoxSharp
{
    Circle,
    Triangle,
    Square,
    Rhombus,
    Heart,
    Pentagram,
    Hexagon
}

public interface IColorBoxModel
{
    Color Color { get; set; }
    string Text { get; set; }
    string Path { get; set; }
}
