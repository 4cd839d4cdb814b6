namespace Torrimex.Navsuite.Common.Enumerations
{
    /// <summary>
    /// The kinds of data files; each name is the folder that holds them.
    /// </summary>
    public enum DataType
    {
        Data
    }
}
