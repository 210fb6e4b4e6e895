using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AlteRix.Wpf.Script.Core.Controls;
using Xunit;

namespace AlteRix.Wpf.Script.Core.Tests;

/// <summary>
/// All console tests share Console.Out and the one hub, so they live in this one class, which
/// xunit runs one test at a time; each test gets the hub's writer back as Console.Out afterwards.
/// </summary>
public class ConsoleWriterTests : IDisposable
{
    private readonly TextWriter _hubOut;

    public ConsoleWriterTests()
    {
        _ = ConsoleWriterCenter.Instance;
        _hubOut = Console.Out;
    }

    public void Dispose() => Console.SetOut(_hubOut);

    private static int Line([CallerLineNumber] int line = 0) => line;

    private static void AssertOneReportFrom(List<(string, string, string, int)> got, string method, int line)
    {
        var (text, file, reportedMethod, reportedLine) = Assert.Single(got);
        Assert.Equal("hello", text);
        Assert.EndsWith(nameof(ConsoleWriterTests) + ".cs", file);
        Assert.Equal(method, reportedMethod);
        Assert.Equal(line, reportedLine);
    }

    [Fact]
    public void Hub_HandsWriteAndWriteLineToListenersThatAcceptTheText()
    {
        List<string> writes = new(), writeLines = new(), both = new();
        using var split = ConsoleWriterCenter.Instance.Add(writes.Add, writeLines.Add, text => text != "refused");
        var single = ConsoleWriterCenter.Instance.Add(both.Add);

        Console.Write("a");
        Console.WriteLine("b");
        Console.WriteLine("refused");
        single.Dispose();
        Console.WriteLine("c");

        Assert.Equal(new[] { "a" }, writes);
        Assert.Equal(new[] { "b", "c" }, writeLines);
        Assert.Equal(new[] { "a", "b", "refused" }, both);
    }

    [Fact]
    public void Hub_WritesWhileAnotherThreadAddsAndClosesListeners()
    {
        var adding = Task.Run(() =>
        {
            for (var i = 0; i < 20000; i++)
                ConsoleWriterCenter.Instance.Add(_ => { }).Dispose();
        });

        while (!adding.IsCompleted)
            Console.WriteLine("x");

        adding.Wait();
    }

    [Fact]
    public void Close_PutsStandardOutputBack_SoListenersGetNothingMore()
    {
        List<string> got = new();
        using var listener = ConsoleWriterCenter.Instance.Add(got.Add);

        Console.Out.Close();
        Console.Write("");

        Assert.Empty(got);
        Assert.NotSame(_hubOut, Console.Out);
    }

    [Fact]
    public void ConsoleWriter_WithCallerInfo_ReportsTheCallOfConsole()
    {
        List<(string, string, string, int)> got = new();
        Console.SetOut(new ConsoleWriter((text, file, method, line) => got.Add((text, file, method, line))));

        Console.WriteLine("hello"); var line = Line();

        AssertOneReportFrom(got, nameof(ConsoleWriter_WithCallerInfo_ReportsTheCallOfConsole), line);
    }

    [Fact]
    public void Hub_CallerInfoListener_GetsAcceptedTextWithTheCaller()
    {
        List<(string, string, string, int)> got = new();
        using var listener = ConsoleWriterCenter.Instance.Add((text, file, method, line) => got.Add((text, file, method, line)), text => text != "refused");

        Console.Write("refused");
        Console.Write("hello"); var line = Line();

        AssertOneReportFrom(got, nameof(Hub_CallerInfoListener_GetsAcceptedTextWithTheCaller), line);
    }

    [Fact]
    public void ConsoleWriter_FallsBackToWriteForLines_AndCallerInfoTakesPrecedence()
    {
        List<string> plain = new(), withCaller = new();
        Console.SetOut(new ConsoleWriter(plain.Add, null, null));
        Console.WriteLine("line");
        Console.SetOut(new ConsoleWriter(plain.Add, plain.Add, (text, file, method, line) => withCaller.Add(text)));
        Console.Write("both");

        Assert.Equal(new[] { "line" }, plain);
        Assert.Equal(new[] { "both" }, withCaller);
    }
}
