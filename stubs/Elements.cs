// Stand-in for the CAD host's API: forms, their divided surfaces and tiles, families and tile
// patterns. No geometry engine: each holds what the document file gives it.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Enums;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Symbols;

namespace Autodesk.Revit.Elements
{
  public class Form : Element
  {
    internal List<DividedSurface> Surfaces { get; } = new List<DividedSurface>();

    internal List<Line> Profiles { get; } = new List<Line>();

    public int ProfileCount
    {
      get { return Profiles.Count; }
    }

    /// <summary>Null where the form has no divided surface.</summary>
    public DividedSurfaceData GetDividedSurfaceData()
    {
      return Surfaces.Count == 0 ? null : new DividedSurfaceData(this);
    }

    public Reference get_ProfileRef(int index)
    {
      return new Reference(this, Profiles[index]);
    }

    /// <summary>Moves the line of the profile that the reference points at by the vector.</summary>
    public void MoveSubElement(Document document, Reference profile, XYZ vector)
    {
      Line line = (Line)profile.Target;
      line.Start = line.Start.Add(vector);
      line.End = line.End.Add(vector);
    }
  }

  public class DividedSurfaceData
  {
    private readonly Form form;

    internal DividedSurfaceData(Form form)
    {
      this.form = form;
    }

    public ReferenceArray GetReferencesWithDividedSurfaces()
    {
      ReferenceArray references = new ReferenceArray();
      foreach (DividedSurface surface in form.Surfaces)
      {
        references.Append(new Reference(form, surface));
      }
      return references;
    }

    public DividedSurface GetDividedSurfaceForReference(Reference reference)
    {
      return (DividedSurface)reference.Target;
    }
  }

  /// <summary>A grid of U by V nodes; each tile covers the one node it starts at.</summary>
  public class DividedSurface
  {
    internal DividedSurface(int uGridlineNumber, int vGridlineNumber)
    {
      UGridlineNumber = uGridlineNumber;
      VGridlineNumber = vGridlineNumber;
    }

    internal List<(int U, int V, FamilyInstance Tile)> Tiles { get; } = new List<(int U, int V, FamilyInstance Tile)>();

    /// <summary>A family type or a tile pattern.</summary>
    public Symbol ObjectType { get; set; }

    public int UGridlineNumber { get; }

    public int VGridlineNumber { get; }

    public bool IsSeedNode(GridNode node)
    {
      return GetTileFamilyInstance(node, 0) != null;
    }

    /// <summary>The tile at the node, null where none.</summary>
    public FamilyInstance GetTileFamilyInstance(GridNode node, int index)
    {
      return index == 0 ? Tiles.Find(tile => tile.U == node.UIndex && tile.V == node.VIndex).Tile : null;
    }
  }

  public class GridNode
  {
    public int UIndex { get; set; }

    public int VIndex { get; set; }
  }

  public class FamilyInstance : Element
  {
    internal FamilyInstance(double[] areas)
    {
      Areas = areas;
    }

    internal double[] Areas { get; }

    public FamilySymbol Symbol { get; set; }

    /// <summary>One instance whose symbol geometry is one solid with the tile's faces.</summary>
    public Geometry.Element get_Geometry(Options options)
    {
      Face[] faces = Areas.Select(area => new Face(area)).ToArray();
      return new Geometry.Element(new Instance(new Geometry.Element(new Solid(faces))));
    }
  }

  public class Family : Element
  {
    public List<FamilySymbol> Symbols { get; } = new List<FamilySymbol>();
  }

  public class SketchPlane
  {
  }

  public class ModelCurve : Element
  {
    internal ModelCurve(Curve geometryCurve)
    {
      GeometryCurve = geometryCurve;
    }

    public Curve GeometryCurve { get; }
  }

  public class TilePattern : Symbol
  {
  }

  public class TilePatterns
  {
    public TilePattern GetTilePattern(TilePatternsBuiltIn pattern)
    {
      return new TilePattern { Name = pattern.ToString() };
    }
  }
}
