/// <summary>
/// The game's callback delegates: a plain callback (button, ad and timer completions) and one taking a value.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg);
