namespace GetImageThumbnail
{
    /// <summary>
    /// Created once by the main window (field imageThumbnail) and not called further.
    /// </summary>
    public class ImagesDIY
    {
    }
}
