// Stand-in for the CAD host's API: the factories behind Application.Create, its Filter and
// Document.FamilyCreate.
using System;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;

namespace Autodesk.Revit.Factories
{
  public class ApplicationFactory
  {
    public FilterFactory Filter { get; } = new FilterFactory();

    public Options NewGeometryOptions()
    {
      return new Options();
    }

    public Line NewLine(XYZ start, XYZ end, bool bound)
    {
      return new Line(start, end);
    }

    public Plane NewPlane(XYZ normal, XYZ origin)
    {
      return new Plane();
    }
  }

  public class FilterFactory
  {
    public Filter NewTypeFilter(Type type)
    {
      return new Filter(type);
    }
  }

  public class FamilyFactory
  {
    private readonly Document document;

    internal FamilyFactory(Document document)
    {
      this.document = document;
    }

    public SketchPlane NewSketchPlane(Plane plane)
    {
      return new SketchPlane();
    }

    /// <summary>A model curve whose geometry curve's reference points at that curve.</summary>
    public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane)
    {
      ModelCurve modelCurve = new ModelCurve(curve);
      curve.Reference = new Reference(modelCurve, curve);
      return modelCurve;
    }

    /// <summary>A form whose profiles are the referenced lines, added to the document.</summary>
    public Form NewLoftForm(bool isSolid, ReferenceArray profiles)
    {
      Form form = new Form();
      foreach (Reference profile in profiles)
      {
        form.Profiles.Add((Line)profile.Target);
      }
      document.Add(form);
      return form;
    }
  }
}
