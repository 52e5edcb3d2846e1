// Stand-in for the CAD host's API: points, references and the plain geometry objects that the
// commands read. No geometry engine: nothing is computed beyond what is named here.
using System.Collections.Generic;

namespace Autodesk.Revit.Geometry
{
  public class XYZ
  {
    public XYZ(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    internal double X { get; }

    internal double Y { get; }

    internal double Z { get; }

    public XYZ Cross(XYZ other)
    {
      return new XYZ(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
    }

    internal XYZ Add(XYZ other)
    {
      return new XYZ(X + other.X, Y + other.Y, Z + other.Z);
    }
  }

  public class Options
  {
    public bool ComputeReferences { get; set; }
  }

  /// <summary>Points at a divided surface or a profile line; Element is the element that holds it.</summary>
  public class Reference
  {
    internal Reference(Autodesk.Revit.Element element, object target)
    {
      Element = element;
      Target = target;
    }

    public Autodesk.Revit.Element Element { get; }

    internal object Target { get; }
  }

  public class ReferenceArray
  {
    private readonly List<Reference> references = new List<Reference>();

    public void Append(Reference reference)
    {
      references.Add(reference);
    }

    public List<Reference>.Enumerator GetEnumerator()
    {
      return references.GetEnumerator();
    }
  }

  public class GeometryObject
  {
  }

  public class Curve : GeometryObject
  {
    public Reference Reference { get; internal set; }
  }

  public class Line : Curve
  {
    internal Line(XYZ start, XYZ end)
    {
      Start = start;
      End = end;
    }

    internal XYZ Start { get; set; }

    internal XYZ End { get; set; }
  }

  public class Plane : GeometryObject
  {
  }

  /// <summary>A geometry element: the objects it is made of.</summary>
  public class Element : GeometryObject
  {
    internal Element(params GeometryObject[] objects)
    {
      Objects = objects;
    }

    public GeometryObject[] Objects { get; }
  }

  public class Instance : GeometryObject
  {
    internal Instance(Element symbolGeometry)
    {
      SymbolGeometry = symbolGeometry;
    }

    public Element SymbolGeometry { get; }
  }

  public class Solid : GeometryObject
  {
    internal Solid(Face[] faces)
    {
      Faces = faces;
    }

    public Face[] Faces { get; }
  }

  public class Face
  {
    internal Face(double area)
    {
      Area = area;
    }

    public double Area { get; }
  }
}
