namespace AlteRix.Wpf.Script.Core.Converter;

/// <summary>
/// 数学运算符
/// </summary>
public enum MathOperation
{
    Add, //+
    Subtract, //-
    Multiply, //* 
    /// <summary>
    /// Operators that a value converter can apply.
    /// </summary>
    Divide   ///
}
