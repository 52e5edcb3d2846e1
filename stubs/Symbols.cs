// Stand-in for the CAD host's API: family types and the built-in tile patterns.
using Autodesk.Revit.Elements;

namespace Autodesk.Revit.Symbols
{
  public class FamilySymbol : Symbol
  {
    public Family Family { get; internal set; }
  }
}

namespace Autodesk.Revit.Enums
{
  public enum TilePatternsBuiltIn
  {
    Rectangle,
    Rhomb,
    Hexagon,
    Octagon,
    Triangle,
    Arrow,
    Zigzag
  }
}
