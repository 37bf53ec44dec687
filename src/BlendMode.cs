/// <summary>
/// Enumerates six blend options, numbered zero upward in declaration order.
/// </summary>
public enum BlendMode
{
    Copy,
    Multiply,
    MultiplyDouble,
    Add,
    AddSmoooth,
    Blend
}
