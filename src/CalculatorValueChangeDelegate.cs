/// <summary>
/// The callback of Calculator when its value changes.
/// </summary>
public delegate void CalculatorValueChangeDelegate(ulong nowValue);
