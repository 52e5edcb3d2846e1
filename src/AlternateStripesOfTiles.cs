/*
 * Collects every divided-surface reference from all Form elements in the active document, then
 * restyles tiles on each of those surfaces in a second pass. For a surface whose pattern uses a
 * tile family, it takes the family type named "Glazed" and assigns it to tiles whose U and V grid
 * indices differ by a multiple of six, which forms diagonal stripes. The first loop only gathers
 * references. The second loop gets each reference's form again to reach its DividedSurface.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Enums;
using Autodesk.Revit.Symbols;
using Element = Autodesk.Revit.Element;

namespace test
{
  public class AlternateStripesOfTiles : IExternalCommand
  {
    public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      Autodesk.Revit.Application rvtApp = commandData.Application;

      List<Element> forms = new List<Element>();
      Autodesk.Revit.Filter filter = rvtApp.Create.Filter.NewTypeFilter(typeof(Form));
      rvtApp.ActiveDocument.get_Elements(filter, forms);

      ReferenceArray ra =new ReferenceArray();
      DividedSurfaceData divideddata = null;

      Form form = null;

      // The filter returns only Form elements, so the cast is expected to succeed; forms without
      // divided surface data add nothing.
      foreach (Element element in forms)
      {
        form = element as Form;
        divideddata = form.GetDividedSurfaceData();
        if (divideddata != null)
        {
          ReferenceArray references = divideddata.GetReferencesWithDividedSurfaces();
          foreach (Reference reference in references)
          {
            ra.Append(reference);
          }
        }
      
      }

      //assign the "Glazed" type to every sixth diagonal of tiles
      foreach (Reference reference in ra)
      {
        form = reference.Element as Form;
        divideddata = form.GetDividedSurfaceData();
        DividedSurface displaysurface = divideddata.GetDividedSurfaceForReference(reference);
        Autodesk.Revit.Symbol symbol = displaysurface.ObjectType;
        FamilySymbol TileType = symbol as FamilySymbol;
        // A surface with a plain tile pattern has no tile family to take a type from.
        if (TileType == null)
        {
          continue;
        }
        FamilySymbol TileTypeGlazed = null;
        
        // If several types share the name, the last one found is kept.
        foreach (FamilySymbol testType in TileType.Family.Symbols)
        {
          if (testType.Name  == "Glazed")
          {
            TileTypeGlazed = testType;
          }
        }

        // One GridNode is reused, and its indices are overwritten on each pass of the loops.
        GridNode node = new GridNode();
        for (int i = 0; i < displaysurface.UGridlineNumber; i++)
        {
          node.UIndex = i;
          for (int j = 0; j < displaysurface.VGridlineNumber; j++)
          {
            node.VIndex = j;
            // Nodes with no tile instance are skipped.
            Autodesk.Revit.Elements.FamilyInstance tile = displaysurface.GetTileFamilyInstance(node, 0);
            if (tile != null)
            {
              // For node (7,1), |7−1| = 6 and 6 % 6 = 0, so the tile gets Glazed. For (3,1) the
              // difference is 2 and the tile is left alone. (0,0), (6,0) and (0,6) also match.
              if (Math.Abs(node.UIndex - node.VIndex) % 6 == 0)
              {
                tile.Symbol = TileTypeGlazed;
              }
            }
          }
        }
      }
      return IExternalCommand.Result.Succeeded;
    }
 }
}
