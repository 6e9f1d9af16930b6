/// <summary>
/// Declares two delegate types: MyDelegate for void methods taking one int, and MyAction for
/// parameterless void methods.
/// </summary>
public delegate void MyDelegate(int a);
public delegate void MyAction();
