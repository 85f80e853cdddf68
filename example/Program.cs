// The start: reads the example's commands one a line from standard input until it ends.
using System;

var runner = new Runner(Console.Out);
string line;
while ((line = Console.ReadLine()) != null)
{
    runner.Run(line);
}
