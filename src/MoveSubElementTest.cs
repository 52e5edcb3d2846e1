/*
 * Builds a loft form in the active document from three model lines, each drawn on its own sketch
 * plane. It then moves every profile of the loft repeatedly along X, Y and Z, saving after each
 * move. References to the model curves are appended in creation order, and that order is what
 * NewLoftForm receives.
 */
using Autodesk.Revit;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Enums;

namespace test
{
  public class MoveSubElementTest : Autodesk.Revit.IExternalCommand
  {
    public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      Autodesk.Revit.Application rvtApp = commandData.Application;
      Document doc = rvtApp.ActiveDocument;

      ReferenceArray curvesrefer = new ReferenceArray();

      //create loft form
      XYZ PointTest = new XYZ(-80, 10, 0);
      XYZ PointStart = new XYZ(-20, 0, 0);
      Autodesk.Revit.Geometry.Line FacetSketchLine = rvtApp.Create.NewLine(PointTest, PointStart, true);
      // The normal is the cross product of the two endpoint vectors, so it is perpendicular to
      // both, and the plane passes through PointStart. Both endpoints therefore lie on the plane.
      // Here (−80,10,0)×(−20,0,0) = (0,0,200).
      Autodesk.Revit.Geometry.Plane FacetSketchPlane = rvtApp.Create.NewPlane(PointTest.Cross(PointStart), PointStart);
      SketchPlane FacetSketch = doc.FamilyCreate.NewSketchPlane(FacetSketchPlane);
      ModelCurve mcurve = doc.FamilyCreate.NewModelCurve(FacetSketchLine, FacetSketch);
      curvesrefer.Append(mcurve.GeometryCurve.Reference);

      PointTest = new XYZ(20, -10, -100);
      PointStart = new XYZ(-40, -30, -100);
      FacetSketchLine = rvtApp.Create.NewLine(PointTest, PointStart, true);
      FacetSketchPlane = rvtApp.Create.NewPlane(PointTest.Cross(PointStart), PointStart);
      FacetSketch = doc.FamilyCreate.NewSketchPlane(FacetSketchPlane);
      mcurve = doc.FamilyCreate.NewModelCurve(FacetSketchLine, FacetSketch);
      curvesrefer.Append(mcurve.GeometryCurve.Reference);

      PointTest = new XYZ(55, -50, 100);
      PointStart = new XYZ(0, -55, 110);
      // This plane is built before the line, unlike the first two blocks, but the plane depends
      // only on the two points, so the result is the same.
      FacetSketchPlane = rvtApp.Create.NewPlane(PointTest.Cross(PointStart), PointStart);
      FacetSketch = doc.FamilyCreate.NewSketchPlane(FacetSketchPlane);
      FacetSketchLine = rvtApp.Create.NewLine(PointTest, PointStart, true);
      mcurve = doc.FamilyCreate.NewModelCurve(FacetSketchLine, FacetSketch);
      curvesrefer.Append(mcurve.GeometryCurve.Reference);

      Autodesk.Revit.Elements.Form LoftForm = doc.FamilyCreate.NewLoftForm(true, curvesrefer);
      
      for (int i = 0; i < LoftForm.ProfileCount; i++)
      {
        Reference ref1 = LoftForm.get_ProfileRef(i);
        // j takes 3, 5, 7, 9, 11 and 13, giving six rounds of three moves each: 18 moves per
        // profile, and a total shift of 48 along each axis.
        for (int j = 3; j < 14; j = j + 2)
        {
          XYZ distance = new XYZ(j, 0, 0);
          LoftForm.MoveSubElement(doc, ref1, distance);
          // The document is saved after every single move.
          doc.Save();
          distance = new XYZ(0, j, 0);
          LoftForm.MoveSubElement(doc, ref1, distance);
          doc.Save();
          distance = new XYZ(0, 0, j);
          LoftForm.MoveSubElement(doc, ref1, distance);
          doc.Save();
        }
      }

      return IExternalCommand.Result.Succeeded;
    }
  }
}
