/*
 * Saves the active document under a new name, then gathers the divided-surface references of all
 * forms. For each surface, it assigns built-in tile patterns one after another, saving after each
 * assignment. Each surface ends up with the fifth pattern tried, or the last one if the enum has
 * fewer than five.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.Enums;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Symbols;
using Element = Autodesk.Revit.Element;

namespace test
{
  public class TilePatternIteration : IExternalCommand
  {
    public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      Autodesk.Revit.Application rvtApp = commandData.Application;
      Document doc = rvtApp.ActiveDocument;

      TilePatterns tileTypes = doc.Settings.TilePatterns;
        // ChangeExtension with null strips the extension, so "model.rvt" becomes "model" +
        // "APItest" + ".rvt", which is "modelAPItest.rvt".
        doc.SaveAs(System.IO.Path.ChangeExtension(doc.PathName, null) + "APItest" + System.IO.Path.GetExtension(doc.PathName));

        List<Element> forms = new List<Element>();
        Autodesk.Revit.Filter filter = rvtApp.Create.Filter.NewTypeFilter(typeof(Form));
        rvtApp.ActiveDocument.get_Elements(filter, forms);

        ReferenceArray ra = new ReferenceArray();
        DividedSurfaceData divideddata = null;

        Form form = null;

        foreach (Element element in forms)
        {
            form = element as Form;
            divideddata = form.GetDividedSurfaceData();
            // Forms with no divided surface data contribute no references.
            if (divideddata == null)
            {
                continue;
            }
            
            ReferenceArray references = divideddata.GetReferencesWithDividedSurfaces();
            foreach (Reference reference in references)
            {
                ra.Append(reference);
            }

        }

        foreach (Reference reference in ra)
        {

            form = reference.Element as Form;
            divideddata = form.GetDividedSurfaceData();
            DividedSurface displaysurface = divideddata.GetDividedSurfaceForReference(reference);
            
            //repaint different tile pattern for 5 times
            int i=0;
            // Enum.GetValues returns the values in order of their underlying numbers. The counter
            // stops the loop after five assignments.
            foreach (TilePatternsBuiltIn tileType in Enum.GetValues(typeof(TilePatternsBuiltIn)))
            {
                // The pattern comes from the document's TilePatterns settings, which are read once
                // before the loops.
                displaysurface.ObjectType = tileTypes.GetTilePattern(tileType);
                doc.Save();

                i++;
                if (i == 5)
                {  break; }
            }
            
        }

        return IExternalCommand.Result.Succeeded;
    }
  }
}
