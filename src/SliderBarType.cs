/// <summary>
/// Kinds of the bars SliderBarManager shows over scene objects; a key may have one bar of each.
/// </summary>
public enum SliderBarType
{
    /// <summary>
    /// The bar of a scene item that opens: a progress bar, or a bar to tap to open it.
    /// </summary>
    ColorfulOpen,
}
