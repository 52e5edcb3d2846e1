// Stand-in for the CAD host's API: a family document, read from and written to a text file of one
// element a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Enums;
using Autodesk.Revit.Factories;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Symbols;

namespace Autodesk.Revit
{
  /// <summary>
  /// Loads a family document from a text file of one element a line and writes it back in the same
  /// format; get_Elements filters the elements list by type and Write walks it in order. Reading
  /// depends on line order: a surface line attaches to the last form read and a tile line to the
  /// last surface, and a Family:Type name resolves only against family lines already read. A single
  /// name is parsed as a built-in tile pattern and "-" as no type.
  /// </summary>
  public class Document
  {
    private readonly List<Element> elements = new List<Element>();

    internal Document(string pathName)
    {
      PathName = pathName;
      FamilyCreate = new FamilyFactory(this);
      Form form = null;
      DividedSurface surface = null;
      foreach (string line in File.ReadAllLines(pathName))
      {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
          case "family":
            Family family = new Family { Name = words[1] };
            foreach (string name in words.Skip(2))
            {
              family.Symbols.Add(new FamilySymbol { Name = name, Family = family });
            }
            elements.Add(family);
            break;
          case "form":
            form = new Form();
            elements.Add(form);
            break;
          case "surface":
            surface = new DividedSurface(int.Parse(words[1]), int.Parse(words[2])) { ObjectType = ReadType(words[3]) };
            form.Surfaces.Add(surface);
            break;
          case "tile":
            FamilyInstance tile = new FamilyInstance(Numbers(words.Skip(4))) { Symbol = (FamilySymbol)ReadType(words[3]) };
            surface.Tiles.Add((int.Parse(words[1]), int.Parse(words[2]), tile));
            break;
          case "profile":
            double[] c = Numbers(words.Skip(1));
            form.Profiles.Add(new Line(new XYZ(c[0], c[1], c[2]), new XYZ(c[3], c[4], c[5])));
            break;
        }
      }
    }

    public string PathName { get; private set; }

    public Settings Settings { get; } = new Settings();

    public FamilyFactory FamilyCreate { get; }

    /// <summary>Appends each element that the filter takes and returns how many it took.</summary>
    public int get_Elements(Filter filter, ICollection<Element> taken)
    {
      int count = 0;
      foreach (Element element in elements)
      {
        if (filter.Type.IsInstanceOfType(element))
        {
          taken.Add(element);
          count++;
        }
      }
      return count;
    }

    public void Save()
    {
      using (StreamWriter writer = new StreamWriter(PathName))
      {
        Write(writer);
      }
    }

    public void SaveAs(string pathName)
    {
      PathName = pathName;
      Save();
    }

    /// <summary>Writes the document in its file format.</summary>
    public void Write(TextWriter writer)
    {
      foreach (Element element in elements)
      {
        if (element is Family family)
        {
          writer.WriteLine(string.Join(" ", new[] { "family", family.Name }.Concat(family.Symbols.Select(symbol => symbol.Name))));
        }
        else if (element is Form form)
        {
          writer.WriteLine("form");
          foreach (DividedSurface surface in form.Surfaces)
          {
            writer.WriteLine($"surface {surface.UGridlineNumber} {surface.VGridlineNumber} {TypeText(surface.ObjectType)}");
            foreach ((int u, int v, FamilyInstance tile) in surface.Tiles)
            {
              writer.WriteLine(string.Join(" ", new[] { "tile", u.ToString(), v.ToString(), TypeText(tile.Symbol) }.Concat(tile.Areas.Select(Number))));
            }
          }
          foreach (Line profile in form.Profiles)
          {
            XYZ[] ends = { profile.Start, profile.End };
            writer.WriteLine("profile " + string.Join(" ", ends.SelectMany(end => new[] { end.X, end.Y, end.Z }).Select(Number)));
          }
        }
      }
    }

    internal void Add(Element element)
    {
      elements.Add(element);
    }

    private Symbol ReadType(string text)
    {
      if (text == "-")
      {
        return null;
      }
      string[] names = text.Split(':');
      if (names.Length == 1)
      {
        return Settings.TilePatterns.GetTilePattern(Enum.Parse<TilePatternsBuiltIn>(text));
      }
      return elements.OfType<Family>().First(family => family.Name == names[0]).Symbols.First(symbol => symbol.Name == names[1]);
    }

    private static string TypeText(Symbol symbol)
    {
      if (symbol == null)
      {
        return "-";
      }
      return symbol is FamilySymbol familySymbol ? familySymbol.Family.Name + ":" + familySymbol.Name : symbol.Name;
    }

    private static double[] Numbers(IEnumerable<string> words)
    {
      return words.Select(word => double.Parse(word, CultureInfo.InvariantCulture)).ToArray();
    }

    private static string Number(double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
  }
}
