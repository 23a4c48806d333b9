// Stand-in of the Unity player: the start. Reads commands from standard input.
using System;

namespace UnityPlayer
{
    public static class Program
    {
        public static void Main()
        {
            new Host(Console.In, Console.Out, Console.IsInputRedirected).Run();
        }
    }
}
