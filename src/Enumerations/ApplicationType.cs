namespace Torrimex.Navsuite.Common.Enumerations
{
    /// <summary>
    /// The applications; each name is part of its icon's resource key.
    /// </summary>
    public enum ApplicationType
    {
        Navigation,
        Media,
        Phone,
        Preferences
    }
}
