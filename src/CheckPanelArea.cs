/*
 * Collects divided-surface references from all forms in the active document, then checks each
 * tiled surface for tile size. For each surface with a tile family, it looks up the types named
 * "Red", "Green" and "Solid". At every seed node that has a tile instance, it finds the largest
 * face area among the solids in the tile's symbol geometry. It compares that area with a target of
 * 100 using a ±2% band: larger tiles get Red, smaller ones Green, and those inside the band Solid.
 * Main has an empty body, and Execute does not call it.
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
    public class CheckPanelArea : IExternalCommand
    {
        public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Autodesk.Revit.Application rvtApp = commandData.Application;

            // This is the target face area. Together with the factors below it gives the band 98
            // to 102.
            Double extent = 100;
          

            List<Element> forms = new List<Element>();
            Autodesk.Revit.Filter filter = rvtApp.Create.Filter.NewTypeFilter(typeof(Form));
            rvtApp.ActiveDocument.get_Elements(filter, forms);

            // One Options object is created with reference computation enabled, and it is reused
            // for every tile's geometry query.
            Options opt = rvtApp.Create.NewGeometryOptions();
            ReferenceArray ra = new ReferenceArray();
            DividedSurfaceData divideddata = null;

            
            opt.ComputeReferences = true;
            Form form = null;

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

            //assign "Red", "Green" or "Solid" to each tile depending on its largest face area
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
                // Any of these three stays null when the family has no type with that name. With
                // duplicate names, the last match wins.
                FamilySymbol TileTypeRed = null, TileTypeGreen = null, TileTypeSolid = null;

                foreach (FamilySymbol testType in TileType.Family.Symbols)
                {
                    if (testType.Name == "Red")
                    {
                        TileTypeRed = testType;
                    }
                    else
                    {
                        if (testType.Name == "Green")
                        {
                            TileTypeGreen = testType;
                        }
                        else
                        {
                            if (testType.Name == "Solid")
                                TileTypeSolid = testType;
                        }
                    }
                }

                GridNode node = new GridNode();
                for (int i = 0; i < displaysurface.UGridlineNumber; i++)
                {
                    node.UIndex = i;
                    for (int j = 0; j < displaysurface.VGridlineNumber; j++)
                    {
                        node.VIndex = j;
                        // Only seed nodes are measured. Every other node is skipped before its
                        // tile instance is looked up.
                        if (displaysurface.IsSeedNode(node))
                        {
                            Autodesk.Revit.Elements.FamilyInstance tile = displaysurface.GetTileFamilyInstance(node, 0);
                            if (tile != null)
                            {
                                // Reset for each tile so that one tile's maximum does not carry
                                // over to the next.
                                Double area = 0;
                                #region Get area
                                // The geometry is read through the Options that have
                                // ComputeReferences set.
                                Autodesk.Revit.Geometry.Element geometryElement = tile.get_Geometry(opt);
                                // Only top-level instances, and only the solids in their symbol
                                // geometry, are measured; the largest face area over all of them
                                // is kept.
                                foreach (GeometryObject geobj in geometryElement.Objects)
                                {
                                    // Objects that are not instances are skipped, so a tile with
                                    // no instance in its geometry keeps its current type.
                                    Autodesk.Revit.Geometry.Instance geoInstance = geobj as Autodesk.Revit.Geometry.Instance;
                                    if (geoInstance == null)
                                    {
                                        continue;
                                    }
                                    foreach (Object obj in geoInstance.SymbolGeometry.Objects)
                                    {
                                        Solid solidTemp = obj as Solid;
                                        if (solidTemp != null && solidTemp.Faces != null)
                                        {
                                            foreach (Face faceTemp in solidTemp.Faces)
                                            {
                                                if (faceTemp.Area > area)
                                                { area = faceTemp.Area; }
                                            }
                                        }
                                    }

                                    // This test runs inside the loop over geometry objects, after
                                    // each instance, using the running maximum. The type set after
                                    // the last instance is the one that stays. For example, 103 >
                                    // 102 gives Red, 97 < 98 gives Green, and 100 gives Solid.
                                    // Exactly 102 or exactly 98 also gives Solid.
                                    if (area > extent * 1.02)
                                    {
                                        tile.Symbol = TileTypeRed;
                                    }
                                    else
                                    {
                                        if (area < extent * 0.98)
                                        { tile.Symbol = TileTypeGreen; }
                                        else
                                        {
                                            tile.Symbol = TileTypeSolid;
                                        }
                                    }
                                }
                                #endregion

                            }
                            else { continue; }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }

            return IExternalCommand.Result.Succeeded;
        }
        static void Main(string[] args)
        {

        }
    }
     
}
