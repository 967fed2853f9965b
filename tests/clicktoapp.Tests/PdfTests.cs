/*
 * Checks what the PDF action writes for each kind of content by running Start and reading the new
 * PDF back with PdfPig. The Start helper finds that PDF by comparing the temp files named after
 * the action before and after the call, so each test may produce at most one new such file. Test
 * pictures are blank bitmaps saved under fixed names in the temp folder.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using clicktoapp;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

public class PdfTests
{
    // Starts the action and opens the PDF it saved in the temp folder, or gives null when none was saved.
    static PdfDocument Start(ActionContent content, out bool result)
    {
        CustomActionPDF action = new CustomActionPDF();
        string[] before = Directory.GetFiles(Path.GetTempPath(), action.Name + "*");
        string msg, toCopy, website;
        result = action.Start(content, new ArrayList(), out msg, out toCopy, out website);
        // SingleOrDefault gives null when no new file appeared and throws if more than one did.
        string pdf = Directory.GetFiles(Path.GetTempPath(), action.Name + "*").Except(before).SingleOrDefault();
        return pdf == null ? null : PdfDocument.Open(pdf);
    }

    static string Picture(string name, int width, int height)
    {
        string path = Path.Combine(Path.GetTempPath(), name);
        using (Bitmap bmp = new Bitmap(width, height))
            bmp.Save(path);
        return path;
    }

    static string Text(PdfDocument pdf)
    {
        // Spaces are removed so the checks hold however the extracted text splits words, which is
        // why they look for "MyPage" and "Helloworld".
        return string.Concat(pdf.GetPages().Select(p => p.Text)).Replace(" ", "");
    }

    [Fact]
    public void TextWithTitleAndSourceWinsOverPictureAndFiles()
    {
        bool result;
        ActionContent content = new ActionContent { Text = "Hello world", DocumentWindowTitle = "My Page", SourceURL = "http://example.org" };
        content.Image = Image.FromFile(Picture("pdftext.png", 50, 50));
        content.Files.Add(Picture("pdftextfile.png", 50, 50));
        using (PdfDocument pdf = Start(content, out result))
        {
            string text = Text(pdf);
            Assert.Contains("MyPage", text);
            Assert.Contains("http://example.org", text);
            Assert.Contains("Helloworld", text);
            // With text present, neither the picture nor the picture file may reach the page.
            Assert.Empty(pdf.GetPage(1).GetImages());
        }
    }

    /// <summary>
    /// The expected sizes fit the picture into 595 by 842 keeping its shape: 1190 by 800 halves to
    /// 595 by 400, and 1700 shrinks to 842 by a factor near 0.495, turning 400 into 198.
    /// </summary>
    [Theory]
    [InlineData(1190, 800, 595, 400)]
    [InlineData(400, 1700, 198, 842)]
    public void PictureLargerThanThePageIsScaledToIt(int width, int height, int pdfWidth, int pdfHeight)
    {
        bool result;
        ActionContent content = new ActionContent { Image = Image.FromFile(Picture("pdfpicture.png", width, height)) };
        using (PdfDocument pdf = Start(content, out result))
        {
            IPdfImage image = pdf.GetPage(1).GetImages().Single();
            Assert.Equal(pdfWidth, image.WidthInSamples);
            Assert.Equal(pdfHeight, image.HeightInSamples);
        }
    }

    [Fact]
    public void PictureFilesGoIntoOnePdfAndAMissingOneIsSkipped()
    {
        bool result;
        ActionContent content = new ActionContent();
        content.Files.Add(Picture("pdffile1.png", 30, 20));
        // This path is never created, so the action must skip it and still succeed with the other
        // two.
        content.Files.Add(Path.Combine(Path.GetTempPath(), "pdfmissing.png"));
        content.Files.Add(Picture("pdffile2.png", 20, 30));
        using (PdfDocument pdf = Start(content, out result))
        {
            Assert.True(result);
            Assert.Equal(2, pdf.GetPages().Sum(p => p.GetImages().Count()));
            string text = Text(pdf);
            Assert.Contains((string)content.Files[0], text);
            Assert.Contains((string)content.Files[2], text);
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void UnreadableFilesFailWithoutAPdf(int count)
    {
        bool result;
        string path = Path.Combine(Path.GetTempPath(), "pdfunreadable.png");
        File.WriteAllText(path, "no picture");
        ActionContent content = new ActionContent();
        for (int i = 0; i < count; i++)
            content.Files.Add(path);
        Assert.Null(Start(content, out result));
        Assert.False(result);
    }

    [Fact]
    public void ImageFunctionsGiveTheSizeAndPixelsAskedFor()
    {
        // Red on the left half, blue on the right.
        Bitmap img = new Bitmap(40, 20);
        using (Graphics g = Graphics.FromImage(img))
        {
            g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
            g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
        }

        Bitmap resized = ImageFunctions.ResizeImage(img, 80, 10, null);
        Assert.Equal(new Size(80, 10), resized.Size);
        // Samples the middle of each half, away from the colour boundary: x 20 and 60 of width 80
        // map back to x 10 and 30 of width 40.
        Assert.Equal(Color.Red.ToArgb(), resized.GetPixel(20, 5).ToArgb());
        Assert.Equal(Color.Blue.ToArgb(), resized.GetPixel(60, 5).ToArgb());

        // The size 20 by 20 shows the four numbers are corners, 20,0 to 40,20, which picks the
        // blue half.
        Bitmap cropped = ImageFunctions.CropImage(img, 20, 0, 40, 20, null);
        Assert.Equal(new Size(20, 20), cropped.Size);
        Assert.Equal(Color.Blue.ToArgb(), cropped.GetPixel(10, 10).ToArgb());

        // Crops the red left square, then stretches it to 10 by 30.
        Bitmap both = ImageFunctions.CropAndResizeImage(img, 10, 30, 0, 0, 20, 20, null);
        Assert.Equal(new Size(10, 30), both.Size);
        Assert.Equal(Color.Red.ToArgb(), both.GetPixel(5, 15).ToArgb());
    }
}
