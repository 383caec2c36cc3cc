/// <summary>
/// A callback taking no arguments and returning nothing.
/// </summary>
public delegate void OnEndCallback();
