using System.Diagnostics;

namespace AlteRix.Wpf.Script.Core.Helpers;

/// <summary>
/// Looks up the code that called into this library from the current stack.
/// </summary>
public static class ClassHelper
{
    /// <summary>
    /// Returns the file, method and line of the frame <paramref name="depth"/> levels above the
    /// method that calls GetMethodInfo (0 is that method itself), or null where the stack is not
    /// that deep.
    /// </summary>
    public static CallerMethodInfo? GetMethodInfo(int depth)
    {
        // One more frame is skipped for GetMethodInfo itself.
        var frame = new StackTrace(depth + 1, true).GetFrame(0);
        if (frame is null)
        {
            return null;
        }
        return new()
        {
            FileName = frame.GetFileName(),
            MethodName = frame.GetMethod()?.Name,
            LineNumber = frame.GetFileLineNumber()
        };
    }
}

/// <summary>
/// Where a call came from: source file, method name and line number.
/// </summary>
public class CallerMethodInfo
{
    public string? FileName { get; init; }
    public string? MethodName { get; init; }
    public int LineNumber { get; init; }
}
