// Stand-in for the real IB8Inst.exe installer, which is outside this project:
// it prints each argument it receives, one a line.
using System;

namespace IB8Inst
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            foreach (var arg in args)
            {
                Console.WriteLine(arg);
            }
        }
    }
}
