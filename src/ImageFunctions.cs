/*
 * Scales and crops GDI+ images into new bitmaps. Both helpers call CropAndResizeImage, which
 * stretches the pixel rectangle from (x1,y1) to (x2,y2) onto a new bitmap of the target size with
 * high-quality drawing settings. ResizeImage uses the whole image as that rectangle. CropImage
 * makes the target as big as the rectangle, so nothing is scaled.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

public class ImageFunctions
{
    public ImageFunctions()
    {
    }

    public static Bitmap CropAndResizeImage(Image img, int targetWidth, int targetHeight, int x1, int y1, int x2, int y2, ImageFormat imageFormat)
    {

        Bitmap result = new Bitmap(targetWidth, targetHeight);
        Graphics g = Graphics.FromImage(result);

        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
        g.SmoothingMode = SmoothingMode.HighQuality;
        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
        g.CompositingQuality = CompositingQuality.HighQuality;


        // x2 and y2 are exclusive ends: cropping from x1 = 10 to x2 = 110 gives a source width of
        // 100.
        int newWidth = (x2 - x1);
        int newHeight = (y2 - y1);

        g.DrawImage(img, new Rectangle(0, 0, targetWidth, targetHeight), x1, y1, newWidth, newHeight, GraphicsUnit.Pixel);
        g.Dispose();

        return result;
    }
    public static Bitmap ResizeImage(Image img, int targetWidth, int targetHeight, ImageFormat imageFormat)
    {
        return CropAndResizeImage(img, targetWidth, targetHeight, 0, 0, img.Width, img.Height, imageFormat);
    }

    public static Bitmap CropImage(Image img, int x1, int y1, int x2, int y2, ImageFormat imageFormat)
    {
        return CropAndResizeImage(img, (x2 - x1), (y2 - y1), x1, y1, x2, y2, imageFormat);
    }
}
