// Does the CAD host's part: opens a document file, creates the named command from the commands'
// assembly, runs it, then prints its result and the document.
using System;
using System.Reflection;
using Autodesk.Revit;

namespace Example
{
  public static class Program
  {
    public static void Main(string[] args)
    {
      Application application = new Application();
      application.OpenDocumentFile(args[1]);
      IExternalCommand command = (IExternalCommand)Assembly.Load("Commands").CreateInstance("test." + args[0]);
      string message = "";
      IExternalCommand.Result result = command.Execute(new ExternalCommandData(application), ref message, new ElementSet());
      Console.WriteLine(result);
      application.ActiveDocument.Write(Console.Out);
    }
  }
}
