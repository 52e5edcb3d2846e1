/*
 * Runs commands from the test namespace against small documents written to temporary files, then
 * compares text lines, either from Run's serialization of the active document or from the file a
 * command saved. Run asserts Succeeded before it serializes anything, so a failing command fails
 * the test there. Expected lines use the same format that Document reads and writes.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Enums;
using test;
using Xunit;

namespace Tests
{
  /// <summary>
  /// Each test does what the host does: opens a document file, runs one command through
  /// IExternalCommand.Execute, then reads the document or the file it saved.
  /// </summary>
  public class CommandTests
  {
    private static string WriteDocument(params string[] lines)
    {
      // Each call gets a fresh temporary subdirectory, so the fixed name x.rfa never collides and
      // the saved-as path can be derived from it by replacement.
      string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "x.rfa");
      File.WriteAllLines(path, lines);
      return path;
    }

    private static string[] Run(IExternalCommand command, string path)
    {
      Application application = new Application();
      application.OpenDocumentFile(path);
      string message = "";
      Assert.Equal(IExternalCommand.Result.Succeeded, command.Execute(new ExternalCommandData(application), ref message, new ElementSet()));
      StringWriter writer = new StringWriter();
      application.ActiveDocument.Write(writer);
      // Write ends every line with WriteLine, so the split leaves a trailing empty entry, which
      // RemoveEmptyEntries drops.
      return writer.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void AlternateStripesOfTilesGlazesTilesWhoseIndicesDifferByAMultipleOfSix()
    {
      // Both surfaces attach to the second form and the first form has none. The tiles belong to
      // the 8 by 2 surface.
      string[] lines = Run(new AlternateStripesOfTiles(), WriteDocument(
        "family Panel Default Glazed",
        "form",
        "form",
        "surface 1 1 Rectangle",
        "surface 8 2 Panel:Default",
        "tile 7 1 Panel:Default 100",
        "tile 0 0 Panel:Default 100",
        "tile 6 0 Panel:Default 100",
        "tile 3 0 Panel:Default 100"));

      // u minus v is 6, 0 and 6 for the three tiles that become Glazed and 3 for the tile left
      // Default.
      Assert.Equal(new[] { "tile 7 1 Panel:Glazed 100", "tile 0 0 Panel:Glazed 100", "tile 6 0 Panel:Glazed 100", "tile 3 0 Panel:Default 100" },
        lines.Where(line => line.StartsWith("tile")));
    }

    [Fact]
    public void AlternateStripesOfTilesLeavesNoTypeWhereTheFamilyHasNoGlazed()
    {
      string[] lines = Run(new AlternateStripesOfTiles(), WriteDocument(
        "family Panel Default",
        "form",
        "surface 1 1 Panel:Default",
        "tile 0 0 Panel:Default 100"));

      // "-" is what Document writes for a null symbol.
      Assert.Contains("tile 0 0 - 100", lines);
    }

    [Fact]
    public void CheckPanelAreaColoursEachTileByItsLargestFace()
    {
      // Each tile line lists its face areas after the type.
      string[] lines = Run(new CheckPanelArea(), WriteDocument(
        "family Panel Default Red Green Solid",
        "form",
        "surface 6 1 Panel:Default",
        "tile 0 0 Panel:Default 103",
        "tile 1 0 Panel:Default 97",
        "tile 2 0 Panel:Default 100",
        "tile 3 0 Panel:Default 102",
        "tile 4 0 Panel:Default 98",
        "tile 5 0 Panel:Default 97 103 100"));

      // A largest face of 103 gives Red and 97 gives Green; 100, 102 and 98 all give Solid. The
      // last tile has faces 97, 103 and 100, so its largest face, 103, gives Red. Index 3 is the
      // type column, and the text after ':' is the type name.
      Assert.Equal(new[] { "Red", "Green", "Solid", "Solid", "Solid", "Red" },
        lines.Where(line => line.StartsWith("tile")).Select(line => line.Split(' ')[3].Split(':')[1]));
    }

    [Fact]
    public void CheckPanelAreaSkipsANodeWithoutTileAFormWithoutSurfaceAndAPatternedSurface()
    {
      string[] lines = Run(new CheckPanelArea(), WriteDocument(
        "family Panel Red Green Solid",
        "form",
        "form",
        "surface 1 1 Rectangle",
        "surface 2 1 Panel:Solid",
        "tile 1 0 Panel:Solid 103"));

      // Node (0,0) of the 2 by 1 surface has no tile line, so only the tile at (1,0) is
      // recoloured.
      Assert.Contains("tile 1 0 Panel:Red 103", lines);
    }

    [Fact]
    public void MoveSubElementTestSavesTheLoftWithEachProfileMoved48AlongEachAxis()
    {
      // The document starts empty, so the command creates everything that the saved file holds.
      string path = WriteDocument();

      Run(new MoveSubElementTest(), path);

      // Each profile line gives the start, then the end, as x y z.
      Assert.Equal(new[] { "form", "profile -32 58 48 28 48 48", "profile 68 38 -52 8 18 -52", "profile 103 -2 148 48 -7 158" },
        File.ReadAllLines(path));
    }

    [Fact]
    public void TilePatternIterationSavesTheFifthPatternOnEverySurfaceUnderANewName()
    {
      string[] document =
      {
        "family Panel Default",
        "form",
        "form",
        "surface 2 2 Panel:Default",
        "surface 3 1 Panel:Default",
        "form",
        "surface 1 1 Panel:Default"
      };
      string path = WriteDocument(document);

      Run(new TilePatternIteration(), path);

      // GetValues orders the members by value, which here is their declaration order, so index 4
      // is the fifth member.
      string fifth = Enum.GetValues<TilePatternsBuiltIn>()[4].ToString();
      // The saved copy's name is the original stem with APItest appended.
      Assert.Equal(new[] { "surface 2 2 " + fifth, "surface 3 1 " + fifth, "surface 1 1 " + fifth },
        File.ReadAllLines(path.Replace("x.rfa", "xAPItest.rfa")).Where(line => line.StartsWith("surface")));
      // The opened file itself must come out unchanged.
      Assert.Equal(document, File.ReadAllLines(path));
    }
  }
}
