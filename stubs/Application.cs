// Stand-in for the CAD host's API: the host's application, command interface and the plain types
// of the root namespace, only as far as the commands and the example use them.
using System;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Factories;

namespace Autodesk.Revit
{
  public interface IExternalCommand
  {
    public enum Result
    {
      Succeeded
    }

    Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
  }

  public class ExternalCommandData
  {
    public ExternalCommandData(Application application)
    {
      Application = application;
    }

    public Application Application { get; }
  }

  public class ElementSet
  {
  }

  public class Application
  {
    public Document ActiveDocument { get; private set; }

    public ApplicationFactory Create { get; } = new ApplicationFactory();

    /// <summary>Reads a document file and makes it the active document.</summary>
    public void OpenDocumentFile(string pathName)
    {
      ActiveDocument = new Document(pathName);
    }
  }

  public class Element
  {
    public string Name { get; internal set; }
  }

  public class Symbol : Element
  {
  }

  /// <summary>Takes the elements of one type.</summary>
  public class Filter
  {
    internal Filter(Type type)
    {
      Type = type;
    }

    internal Type Type { get; }
  }

  public class Settings
  {
    public TilePatterns TilePatterns { get; } = new TilePatterns();
  }
}
