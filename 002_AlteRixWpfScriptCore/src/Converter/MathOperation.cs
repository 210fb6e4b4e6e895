namespace AlteRix.Wpf.Script.Core.Converter;

/// <summary>
/// 数学运算符
/// Operators that a value converter can apply.
/// </summary>
public enum MathOperation
{
    Add, //+
    Subtract, //-
    Multiply, //* 
    Divide // /
}
