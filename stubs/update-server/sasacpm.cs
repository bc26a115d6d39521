// Stand-in for the programs that the updater starts and that are not part of this repository: the
// product's main program (sasacpm.exe, in BinA.zip) and its setup (ixderia_setup.exe). It only says
// that it was started, on its output and as a line of started.txt in its working folder.
using System;
using System.IO;
using System.Reflection;

[assembly: AssemblyFileVersion("1.0.0.3")]

class Program
{
    static void Main()
    {
        Console.WriteLine("sasacpm " + Assembly.GetExecutingAssembly().Location + " started");
        File.AppendAllText("started.txt", "started\n");
    }
}
