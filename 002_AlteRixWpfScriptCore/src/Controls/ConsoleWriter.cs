/*
 * Redirects everything written to Console into a list of registered listeners. On its first
 * Instance access, ConsoleWriterCenter installs a ConsoleWriter as Console.Out that forwards each
 * Write and WriteLine string back to the center. The center then passes the text to every
 * WriteAction whose predicate accepts it. Add registers a listener and returns its WriteAction;
 * disposing that action removes it again through Close. ConsoleWriter can also be used on its own
 * with a caller-info callback, and closing it points Console back at standard output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace AlteRix.Wpf.Script.Core.Controls;

public class ConsoleWriterCenter
{
    /// <summary>
    /// Lazy runs the constructor, and so Console.SetOut, exactly once, on the first Instance
    /// access; Console output is not redirected before then.
    /// </summary>
    private static readonly Lazy<ConsoleWriterCenter> _instance = new(() => new ());
    /// <summary>
    /// 获取控制台输出框对象中心的单例对象
    /// </summary>
    public static ConsoleWriterCenter Instance => _instance.Value;
    /// <summary>
    /// Both fields hold this instance's own Write and WriteLine, which the installed ConsoleWriter
    /// calls back into.
    /// </summary>
    private readonly Action<string>? _write;
    private readonly Action<string>? _writeLine;

    /// <summary>
    /// Static and shared by all callers; SynchronizedCollection locks Add and Remove, but
    /// enumeration needs the explicit SyncRoot lock used below.
    /// </summary>
    private static SynchronizedCollection<WriteAction> _writeActions = new();
    private ConsoleWriterCenter()
    {
        _write += Write;
        _writeLine += WriteLine;
        ConsoleWriter consoleWriter = new(_write, _writeLine);
        // This replaces Console.Out for the whole process, so any later SetOut, including
        // ConsoleWriter.Close, detaches the center from Console.
        Console.SetOut(consoleWriter);
    }

    public void Write(string value)
    {
        // Snapshot with ToList so a listener that closes itself inside its callback does not
        // change the collection mid-loop; the snapshot is taken under the collection's lock, as
        // its enumerator is not, so listeners added or closed on other threads cannot break it.
        List<WriteAction> actions;
        lock (_writeActions.SyncRoot)
            actions= _writeActions.Where(e => e.Write is not null || e.WriteCallerInfo is not null).ToList();
        Helpers.CallerMethodInfo? methodInfo = null;
        foreach (var action in actions)
        {
            // Listeners registered only with a caller-info callback have no Write: they get the
            // text with the caller, looked up once and only when such a listener accepts it.
            if (action?.Predicate(value) == true)
            {
                // No WriteAction constructor sets both Write and WriteCallerInfo, so a listener
                // takes exactly one of these two branches.
                if (action.Write is not null)
                {
                    action.Write(value);
                    continue;
                }
                // Depth 4 from here: ConsoleWriter.Write, the console's synchronised writer,
                // Console.Write, then the caller.
                methodInfo ??= Helpers.ClassHelper.GetMethodInfo(4);
                // If the caller lookup returns null, the file and method names are passed as null
                // and the line number as 0.
                action.WriteCallerInfo!(value, methodInfo?.FileName, methodInfo?.MethodName, methodInfo?.LineNumber ?? 0);
            }
        }
    }
    /// <summary>
    /// This mirrors Write but uses each listener's WriteLine; the text arrives without a line
    /// terminator, so a listener must add its own line break.
    /// </summary>
    public void WriteLine(string value)
    {
        List<WriteAction> actions;
        lock (_writeActions.SyncRoot)
            actions =_writeActions.Where(e => e.WriteLine is not null || e.WriteCallerInfo is not null).ToList();
        Helpers.CallerMethodInfo? methodInfo = null;
        foreach (var action in actions)
        {
            if (action?.Predicate(value) == true)
            {
                if (action.WriteLine is not null)
                {
                    action.WriteLine(value);
                    continue;
                }
                methodInfo ??= Helpers.ClassHelper.GetMethodInfo(4);
                action.WriteCallerInfo!(value, methodInfo?.FileName, methodInfo?.MethodName, methodInfo?.LineNumber ?? 0);
            }
        }
    }

    /// <summary>
    /// One delegate serves both kinds of call, so Console.WriteLine("ab") reaches it as "ab" with
    /// no line break.
    /// </summary>
    public WriteAction Add(Action<string> write, Predicate<string>? predicate = null) =>
        Add(write, write, predicate);
    public WriteAction Add(Action<string> write, Action<string> writeLine, Predicate<string>? predicate = null)
    {
        var action = new WriteAction(write, writeLine, predicate);
        _writeActions.Add(action);
        // Subscribing Close lets a using block or a Dispose call unregister the listener.
        action.Close += Close;
        return action;
    }
    public WriteAction Add(Action<string,string,string,int> writeCallerInfo, Predicate<string>? predicate = null)
    {
        var action = new WriteAction(writeCallerInfo, predicate);
        _writeActions.Add(action);
        action.Close += Close;
        return action;
    }

    /// <summary>
    /// Close is unsubscribed first, so a second Dispose finds Close null and does nothing.
    /// </summary>
    public void Close(WriteAction writeAction)
    {
        writeAction.Close -= Close;
        _writeActions.Remove(writeAction);
    }
}

/// <summary>
/// A TextWriter that turns string writes into delegate calls instead of writing bytes to a stream.
/// </summary>
public class ConsoleWriter : TextWriter
{
    private readonly Action<string>? _write;
    private readonly Action<string>? _writeLine;
    private readonly Action<string, string, string, int>? _writeCallerInfo;
    public ConsoleWriter() { }
    public ConsoleWriter(Action<string>? write, Action<string>? writeLine, Action<string, string, string, int>? writeCallerInfo)
    {
        _write = write;
        // When writeLine is null, line writes fall back to the plain write delegate.
        _writeLine = writeLine ?? write;
        _writeCallerInfo = writeCallerInfo;
    }
    public ConsoleWriter(Action<string>? write,Action<string>? writeLine)
    {
        _write = write;
        _writeLine = writeLine;
    }

    public ConsoleWriter(Action<string> write)
    {
        _write = write;
        _writeLine = write;
    }

    /// <summary>
    /// Both Write and WriteLine go to this one callback, so it cannot tell line writes from plain
    /// writes.
    /// </summary>
    public ConsoleWriter(Action<string, string, string, int> write)
    {
        _writeCallerInfo = write;
    }

    public override Encoding Encoding => Encoding.Unicode;

    public override void Write(string? value)
    {
        // The caller-info callback takes precedence, so the constructor that receives all three
        // delegates never calls write or writeLine.
        if (_writeCallerInfo is not null)
        {
            WriteWithCallerInfo(value);
            return;
        }
        _write!.Invoke(value);
    }
    public override void WriteLine(string? value)
    {
        if (_writeCallerInfo is not null)
        {
            WriteWithCallerInfo(value);
            return;
        }
        _writeLine!.Invoke(value);
    }

    private void WriteWithCallerInfo(string value)
    {
        var methodInfo = Helpers.ClassHelper.GetMethodInfo(4);
        _writeCallerInfo!.Invoke(value,methodInfo?.FileName, methodInfo?.MethodName, methodInfo?.LineNumber ?? 0);
    }

    /// <summary>
    /// 关闭数据流
    /// </summary>
    public override void Close()
    {
        //恢复写出到控制台。否则无法打印，调试模式下会导致GUI程序运行时  System.Console.WriteLine();无效的问题。
        var standardOutput = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
        // Standard output is restored before the base writer closes, so Console keeps working
        // after this writer is closed.
        Console.SetOut(standardOutput);
        base.Close();
    }

}

/// <summary>
/// 写出动作类
/// </summary>
public class WriteAction : IDisposable
{
    public readonly Action<string>? Write;
    public readonly Action<string>? WriteLine;
    public readonly Action<string,string,string,int>? WriteCallerInfo;
    /// <summary>
    /// This is never null after construction: a missing predicate becomes one that accepts every
    /// string.
    /// </summary>
    public readonly Predicate<string> Predicate;
    /// <summary>
    /// ConsoleWriterCenter.Add sets this, so Dispose removes the action from the center.
    /// </summary>
    public Action<WriteAction>? Close;
    public WriteAction(Action<string>? write, Predicate<string>? predicate = null) 
    {
        Write = write;
        Predicate = predicate;
        Predicate ??= (e) => true;
    }
    /// <summary>
    /// Chains to the first constructor for Write and the default predicate, then adds the line
    /// delegate.
    /// </summary>
    public WriteAction(Action<string>? write, Action<string> writeLine, Predicate<string>? predicate = null)
        : this(write, predicate) =>
        WriteLine=writeLine;

    public WriteAction(Action<string,string,string,int> write, Predicate<string>? predicate = null)
    {
        WriteCallerInfo = write;
        Predicate = predicate;
        Predicate ??= (e) => true;
    }
    public void Dispose() => Close?.Invoke(this);
}

/// <summary>
/// 日志级别
/// </summary>
public enum LogLevel
{
    /// <summary>
    /// Fatal
    /// </summary>
    FATAL,
    /// <summary>
    /// Error
    /// </summary>
    ERROR,
    /// <summary>
    /// Warn
    /// </summary>
    WARN,
    /// <summary>
    /// Info
    /// </summary>
    INFO,
    /// <summary>
    /// Debug
    /// </summary>
    DEBUG
}
