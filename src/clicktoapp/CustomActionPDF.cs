/*
 * Turns captured content into a PDF and opens it. Start takes the first source present, in this
 * order: non-empty text, then an image, then a list of files. Text becomes one paragraph with
 * optional window-title and source-URL lines above it. Each image is shrunk to fit the page if
 * needed, saved to a temporary picture file, and placed centred with small caption lines. A
 * closing line follows the content. The MigraDoc document is rendered with PdfDocumentRenderer to
 * a temporary PDF, which is then opened. The static constructor sets up PDFsharp fonts once,
 * before any of this rendering.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace clicktoapp
{
    [Serializable, Obfuscation(Exclude=true,StripAfterObfuscation=false, ApplyToMembers=true)]
    public class CustomActionPDF:ClickAction
    {
        /// <summary>
        /// Runs once before the type is first used, so the font settings are in place before Start
        /// renders anything.
        /// </summary>
        static CustomActionPDF()
        {
            // PDFsharp finds no font outside Windows; its fallback resolver needs none, and
            // Windows keeps its own fonts.
            PdfSharp.Fonts.GlobalFontSettings.UseWindowsFontsUnderWindows = true;
            PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        /// <summary>
        /// Fills the action's display metadata from the string table and marks the action as not
        /// online.
        /// </summary>
        public CustomActionPDF()
        {
            Name = StringTable.GetString(1515669302);
            Vendor = StringTable.GetString(1515669304);
            Version = StringTable.GetString(1515669295);
            Description = StringTable.GetString(1515669265);
            IsOnline = false;                       
        }

        /// <summary>
        /// Ignores the content and history and always returns the action's Name, with a fixed
        /// tooltip from the string table.
        /// </summary>
        public override string Preview(ActionContent currentContent, ArrayList history, out string toolTipDescription)
        {
            toolTipDescription = StringTable.GetString(1515669258);
                                     
            return Name;
        }

        /// <summary>
        /// Each GetImage overload returns the embedded PDF icon at the size in its name.
        /// </summary>
        public override System.Drawing.Image GetImage32()
        {
            return ActionResources.pdf_32x32;
        }

        public override System.Drawing.Image GetImage80()
        {
            return ActionResources.pdf_80x80;
        }

        public override System.Drawing.Image GetImage16()
        {
            return ActionResources.pdf_16x16;
        }

        public override System.Drawing.Image GetImage64()
        {
            return ActionResources.pdf_64x64;
        }

        public override System.Drawing.Image GetImage48()
        {
            return ActionResources.pdf_48x48;
        }

        /// <summary>
        /// Returns true once a PDF has been rendered, saved and opened. QVtoCopy and QVWebsite are
        /// always empty. If there is no text, no image and no files, nothing is built and false
        /// comes back with an empty msg.
        /// </summary>
        public override bool Start(ActionContent currentContent, ArrayList history, out string msg, out string QVtoCopy, out string QVWebsite)
        {
            QVtoCopy = string.Empty;
            QVWebsite = string.Empty;

            bool bRetVal = false;
            msg = string.Empty;

            // Made before the try block, so the same PDF path serves every branch.
            string tempPdfFile = FrameworkSupport.GetTempFilename(StringTable.GetString(1515669302), StringTable.GetString(1515669466));
            try
            {
                if (currentContent.Text != string.Empty)
                {
                    string resultText = string.Empty;

                    // The header is built in this order: window title and separator, source-URL
                    // prefix with the URL and separator, the text, then a trailing entry. Any
                    // empty part is left out.
                    if (currentContent.DocumentWindowTitle != string.Empty)
                        resultText = currentContent.DocumentWindowTitle + StringTable.GetString(1515669358);
                    if(currentContent.SourceURL!=string.Empty)                   
                        resultText += StringTable.GetString(1515669331) + currentContent.SourceURL + StringTable.GetString(1515669358);
                    
                    resultText += currentContent.Text;
                    resultText += StringTable.GetString(1515669312);

                    MigraDoc.DocumentObjectModel.Document document = createDocument(resultText);
                    document.UseCmykColor = true;

                    PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                    renderer.Document = document;
                    renderer.RenderDocument();
                    renderer.PdfDocument.Save(tempPdfFile);

                    // Hands the saved PDF path to the operating system to open. The PDF file
                    // itself is left in the temp folder.
                    Process.Start(tempPdfFile);
                    return true;
                }
                else if (currentContent.Image != null)
                {
                    MigraDoc.DocumentObjectModel.Document doc = new MigraDoc.DocumentObjectModel.Document();
                    Section sec = doc.AddSection();

                    // A new GUID in the name keeps pictures from separate calls or files from
                    // overwriting each other.
                    string picFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + StringTable.GetString(1515669146));

                    Bitmap bmpResult;

                    // Width is checked first; an image that is both too wide and too tall is
                    // fitted to whichever of page width and height needs the smaller scale.
                    // Image size is in pixels but is compared against page points as if one pixel
                    // were one point.
                    if (currentContent.Image.Size.Width > doc.Styles.Document.DefaultPageSetup.PageWidth.Point)
                    {
                        // Example: a 1200×900 image on a 600×840-point page gets scale = min(0.5,
                        // 0.933) = 0.5, which gives 600×450.
                        double scale = Math.Min(doc.Styles.Document.DefaultPageSetup.PageWidth.Point / currentContent.Image.Size.Width, sec.Document.DefaultPageSetup.PageHeight.Point / currentContent.Image.Size.Height);
                        bmpResult = ImageFunctions.ResizeImage(currentContent.Image, Convert.ToInt32(currentContent.Image.Size.Width * scale), Convert.ToInt32(currentContent.Image.Size.Height * scale), currentContent.Image.RawFormat);
                        bmpResult.Save(picFile, currentContent.Image.RawFormat);
                    }
                    else if (currentContent.Image.Size.Height > sec.Document.DefaultPageSetup.PageHeight.Point)
                    {
                        // Example: a 400×1680 image on an 840-point-high page gets scale 0.5,
                        // which gives 200×840. The height is set to the page height directly
                        // instead of the rounded product.
                        double scale = sec.Document.DefaultPageSetup.PageHeight.Point / currentContent.Image.Size.Height;
                        bmpResult = ImageFunctions.ResizeImage(currentContent.Image, Convert.ToInt32(currentContent.Image.Size.Width * scale), Convert.ToInt32(sec.Document.DefaultPageSetup.PageHeight.Point), currentContent.Image.RawFormat);
                        bmpResult.Save(picFile, currentContent.Image.RawFormat);
                    }
                    else
                        currentContent.Image.Save(picFile, currentContent.Image.RawFormat);

                    Paragraph par = sec.AddParagraph();
                    par.Format.Alignment = ParagraphAlignment.Center;
                    // The document refers to the picture by path, so the file must still exist
                    // when RenderDocument runs.
                    par.AddImage(picFile);

                    addImageWindowTitle(currentContent, sec);
                    addImageSource(currentContent, sec);

                    // An empty paragraph acts as a spacer before the closing line.
                    sec.AddParagraph();

                    Paragraph par2 = sec.AddParagraph();
                    par2.Format.Alignment = ParagraphAlignment.Center;
                    par2.AddText(StringTable.GetString(1515669135));


                    doc.UseCmykColor = true;

                    PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                    renderer.Document = doc;
                    renderer.RenderDocument();
                    renderer.PdfDocument.Save(tempPdfFile);

                    Process.Start(tempPdfFile);
                    // The picture is deleted only after rendering, because rendering reads it from
                    // disk.
                    File.Delete(picFile);

                    return true;
                }
                else if(currentContent.Files.Count>0)
                {
                    // Temporary picture paths are collected here and deleted only after the whole
                    // document has been rendered.
                    List<string> filesForDelete = new List<string>();

                    MigraDoc.DocumentObjectModel.Document doc = new MigraDoc.DocumentObjectModel.Document();
                    Section sec = doc.AddSection();
                    for (int i = 0; i < currentContent.Files.Count; i++)
                    {
                        string path = (string)currentContent.Files[i];
                        // The path is lower-cased and trimmed before it is loaded, so the captions
                        // show this lower-case form.
                        path = path.ToLower().Trim();
                        Logger.LogToFile(StringTable.GetString(1515669189)+path);
                        try
                        {
                            // The loaded image is disposed once its copy is saved, which frees the
                            // source file.
                            Image bmp = Image.FromFile(path);

                            string picFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + StringTable.GetString(1515669146));

                            Bitmap bmpResult;

                            // Uses the same fitting rules as the single-image branch, with the
                            // same page-versus-pixel comparison.
                            if (bmp.Size.Width > doc.Styles.Document.DefaultPageSetup.PageWidth.Point)
                            {
                                double scale = Math.Min(doc.Styles.Document.DefaultPageSetup.PageWidth.Point / bmp.Size.Width, sec.Document.DefaultPageSetup.PageHeight.Point / bmp.Size.Height);
                                bmpResult = ImageFunctions.ResizeImage(bmp, Convert.ToInt32(bmp.Size.Width * scale), Convert.ToInt32(bmp.Size.Height * scale), bmp.RawFormat);
                                bmpResult.Save(picFile, bmp.RawFormat);
                                // The resized copy is released right after it is saved. Its pixels
                                // are no longer needed once they are on disk.
                                bmpResult.Dispose();
                            }
                            else if (bmp.Size.Height > sec.Document.DefaultPageSetup.PageHeight.Point)
                            {
                                double scale = sec.Document.DefaultPageSetup.PageHeight.Point / bmp.Size.Height;
                                bmpResult = ImageFunctions.ResizeImage(bmp, Convert.ToInt32(bmp.Size.Width * scale), Convert.ToInt32(sec.Document.DefaultPageSetup.PageHeight.Point), bmp.RawFormat);
                                bmpResult.Save(picFile, bmp.RawFormat);
                                bmpResult.Dispose();
                            }
                            else
                                bmp.Save(picFile, bmp.RawFormat);
                            bmp.Dispose();

                            Paragraph par = sec.AddParagraph();
                            par.Format.Alignment = ParagraphAlignment.Center;
                            par.AddImage(picFile);

                            // Each picture gets two captions: the name of its parent folder, then
                            // a source line with the full path.
                            addImageFileWindowTitle(path, sec);
                            addImageFileSource(path, sec);

                            sec.AddParagraph();
                            filesForDelete.Add(picFile);
                            // One readable file among many is enough for a true result.
                            bRetVal = true;
                        }
                        catch (Exception exc)
                        {
                            // Every failing file is logged with its path and exception before the
                            // single-file check below.
                            Logger.LogToFile(StringTable.GetString(1515669193) + path, exc);

                            // With several files a bad one is logged and skipped. With just one,
                            // the loop stops and its message is kept.
                            if (currentContent.Files.Count == 1)
                            {
                                msg = StringTable.GetString(1515669048) + path;
                                bRetVal = false;
                                break;
                            }
                        }
                    }

                    // Without a single readable file no PDF is made.
                    if (!bRetVal)
                        return false;

                    // The closing line is added once, after all pictures.
                    Paragraph par2 = sec.AddParagraph();
                    par2.Format.Alignment = ParagraphAlignment.Center;
                    par2.AddText(StringTable.GetString(1515669135));

                    doc.UseCmykColor = true;

                    PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                    renderer.Document = doc;
                    renderer.RenderDocument();
                    renderer.PdfDocument.Save(tempPdfFile);

                    Process.Start(tempPdfFile);

                    // Runs only after rendering, so every picture has already been read into the
                    // PDF.
                    foreach (string s in filesForDelete)
                        File.Delete(s);
                }
                
            }
            catch (Exception e)
            {
                // Any exception from building, saving or opening ends up here. The return value is
                // bRetVal as it stood: false for the text and image branches, but in the file
                // branch it may already be true.
                msg = e.Message;
            }

            return bRetVal;
        }

        /// <summary>
        /// Uses the name of the file's parent directory as its title line, in 6-point type,
        /// centred. Nothing is added for an empty path.
        /// </summary>
        private void addImageFileWindowTitle(string path, Section section)
        {
            if (path != string.Empty)
            {
                Paragraph par2 = section.AddParagraph();
                par2.Format.Font.Size = 6;
                par2.Format.Alignment = ParagraphAlignment.Center;
                par2.AddFormattedText(new DirectoryInfo(Path.GetDirectoryName(path)).Name);
            }
        }

        /// <summary>
        /// Adds a 6-point centred line: the source prefix from the string table, followed by the
        /// file path. Nothing is added for an empty path.
        /// </summary>
        private static void addImageFileSource(string path, Section section)
        {
            if (path != string.Empty)
            {
                Paragraph par2 = section.AddParagraph();
                par2.Format.Font.Size = 6;
                par2.Format.Alignment = ParagraphAlignment.Center;
                par2.AddFormattedText(StringTable.GetString(1515669331) + path);
            }
        }

        /// <summary>
        /// Adds the source URL behind the same prefix used for files, as a 6-point centred line.
        /// Nothing is added when the URL is empty.
        /// </summary>
        private static void addImageSource(ActionContent currentContent, Section section)
        {
            if (currentContent.SourceURL != string.Empty)
            {
                Paragraph par2 = section.AddParagraph();
                par2.Format.Font.Size = 6;
                par2.Format.Alignment = ParagraphAlignment.Center;
                par2.AddFormattedText(StringTable.GetString(1515669331) + currentContent.SourceURL);
            }
        }

        /// <summary>
        /// Adds the window title as a 6-point centred line. Nothing is added when the title is
        /// empty.
        /// </summary>
        private static void addImageWindowTitle(ActionContent currentContent, Section section)
        {
            if (currentContent.DocumentWindowTitle != string.Empty)
            {
                Paragraph par2 = section.AddParagraph();
                par2.Format.Font.Size = 6;
                par2.Format.Alignment = ParagraphAlignment.Center;
                par2.AddFormattedText(currentContent.DocumentWindowTitle);
            }
        }

        /// <summary>
        /// Encodes the GDI+ image as PNG into memory and draws it at (10,10).
        /// </summary>
        private void drawImage(PdfSharp.Drawing.XGraphics gfx, int number, Image gdiImage)
        {
            MemoryStream stream = new MemoryStream();
            gdiImage.Save(stream, ImageFormat.Png);
            // The stream is rewound because saving left its position at the end, and XImage reads
            // from the current position.
            stream.Position = 0;
            PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromStream(stream);

            gfx.DrawImage(image, 10, 10);
        }

        /// <summary>
        /// Draws the image at (10, offset) and returns offset plus its pixel height, so calls can
        /// stack images down a page. Example: offset 10 with a 300-pixel-high image returns 310.
        /// </summary>
        private double drawImage(PdfSharp.Drawing.XGraphics gfx, int number, string path,double offset)
        {

            PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromFile(path);
           
            gfx.DrawImage(image, 10, offset);
            return offset+ image.PixelHeight;
        }

        /// <summary>
        /// Builds a one-section document whose single paragraph holds the whole text.
        /// </summary>
        private static MigraDoc.DocumentObjectModel.Document createDocument(string text)
        {
            MigraDoc.DocumentObjectModel.Document doc = new MigraDoc.DocumentObjectModel.Document();
            Section sec = doc.AddSection();

            Paragraph par = sec.AddParagraph();
            par.AddFormattedText(text);
            return doc;
        }

        public class Support
        {
            static int counter = 0;

            internal static string Truncate(string text, int maxLength)
            {
                if (text == string.Empty) return string.Empty;
                if (text.Length < maxLength) return text;

                // Strings shorter than maxLength come back unchanged. Longer ones, and those of
                // exactly maxLength, keep maxLength − 1 characters plus a table entry. Example:
                // "abcd" with maxLength 4 becomes "abc" plus the entry.
                return text.Substring(0, maxLength - 1) + StringTable.GetString(1515669452);
            }
        }
    }
}
