using System;
using System.Collections.Generic;
using AlteRix.Wpf.Script.Core.Controls;

// Every Console.WriteLine below reaches the hub's listeners instead of standard output.
List<string> lines = new();
List<string> callers = new();
var plain = ConsoleWriterCenter.Instance.Add(lines.Add, text => text != "");
var withCaller = ConsoleWriterCenter.Instance.Add((text, file, method, line) => callers.Add($"'{text}' from {method}, line {line}"));

while (Console.ReadLine() is { } input)
{
    Console.WriteLine(input);
}

plain.Dispose();
withCaller.Dispose();
// Closing the hub's writer gives standard output back.
Console.Out.Close();
Console.WriteLine($"plain listener: {string.Join(", ", lines)}");
Console.WriteLine($"caller-info listener: {string.Join("; ", callers)}");
