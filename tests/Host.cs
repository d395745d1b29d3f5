using System;
using System.IO;
using Xunit;

// The tests share the stand-in's statics, the working directory and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example, as the Unity host, in a new empty project folder.</summary>
public abstract class Host : IDisposable
{
    protected readonly string project = Directory.CreateTempSubdirectory("brilenor-project-").FullName;

    protected Host()
    {
        Directory.SetCurrentDirectory(project);
    }

    public void Dispose()
    {
        Directory.Delete(project, true);
    }

    protected static string Run(params string[] args)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Main(args);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
