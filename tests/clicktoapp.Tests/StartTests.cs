/*
 * Checks that command-line arguments become the expected content and that the window holds one
 * button per accepting action, in action order.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using clicktoapp;
using Xunit;

public class StartTests
{
    [Fact]
    public void CommandLineGivesTheContent()
    {
        string picture = Path.Combine(Path.GetTempPath(), "starttest.png");
        new Bitmap(20, 10).Save(picture);

        // The picture path is both a plain argument, added to Files, and the value of --image,
        // which is consumed and so listed only once; "030 1234" is a single argument kept whole.
        ActionContent content = Program.ReadContent(new[] { "--title", "My Page", "call", "--source", "http://example.org", picture, "--image", picture, "030 1234" });

        Assert.Equal("My Page", content.DocumentWindowTitle);
        Assert.Equal("http://example.org", content.SourceURL);
        Assert.Equal(new Size(20, 10), content.Image.Size);
        Assert.Equal(new object[] { picture }, content.Files.ToArray());
        Assert.Equal("call 030 1234", content.Text);
    }

    [Fact]
    public void WindowShowsAButtonForEachActionThatTakesTheContent()
    {
        ActionContent content = Program.ReadContent(new[] { "+49-030", "1234" });
        Form form = Program.CreateForm(content, new ClickAction[] { new CustomActionPDF(), new ActionSkype() });
        // Controls[0] is the panel CreateForm adds; its buttons' texts are the labels.
        string[] labels = form.Controls[0].Controls.Cast<Control>().Select(c => c.Text).ToArray();
        Assert.Equal(new[] { "1515669302", "Call 0049301234" }, labels);
    }
}
