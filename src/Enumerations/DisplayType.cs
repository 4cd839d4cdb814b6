namespace Torrimex.Navsuite.Common.Enumerations
{
    /// <summary>
    /// How the applications of a page are laid out on its icon.
    /// </summary>
    public enum DisplayType
    {
        One,
        OneSide,
        TwoSides,
        ThreeSides,
        FourEqual
    }
}
