namespace Torrimex.Navsuite.ImageResources
{
    /// <summary>
    /// Marks the Image Resources dll, so that the images embedded in it can be found.
    /// </summary>
    public class ImageResources
    {
    }
}
