/*
 * Checks the Skype action's phone-number detection in Preview, the registry check in Init and that
 * Start calls the number from the most recent Preview. Init is tried first with no skype key under
 * HKEY_CLASSES_ROOT, then with one the test creates and removes again.
 */
using System.Collections;
using clicktoapp;
using Microsoft.Win32;
using SKYPE4COMLib;
using Xunit;

public class SkypeTests
{
    static string Preview(ActionSkype action, string text, out string toolTip)
    {
        return action.Preview(new ActionContent { Text = text }, new ArrayList(), out toolTip);
    }

    [Fact]
    public void PreviewFindsAPhoneNumberOnly()
    {
        ActionSkype action = new ActionSkype();
        string toolTip;
        // A leading + becomes 00 and the 0 after the country code is dropped, giving 0049301234;
        // letters inside the number or too few digits give no label.
        Assert.Equal("Call 0049301234", Preview(action, "+49-030 1234", out toolTip));
        Assert.Equal("Call with Skype", toolTip);
        Assert.Equal("Call 0301234", Preview(action, "Tel. 030 1234", out toolTip));
        Assert.Equal("", Preview(action, "030 12a34", out toolTip));
        Assert.Equal("", Preview(action, "030 12", out toolTip));
        Assert.Equal("", Preview(action, null, out toolTip));
    }

    [Fact]
    public void InitNeedsSkypeInstalledAndStartCallsTheLastNumberPreviewed()
    {
        ActionSkype action = new ActionSkype();
        ActionContent content = new ActionContent();
        string msg, toCopy, website, toolTip;
        Assert.False(action.Init(content, new ArrayList(), out msg));
        Assert.Equal("Skype could not be called. Seems it is not installed.", msg);

        Registry.ClassesRoot.CreateSubKey("skype").Dispose();
        try
        {
            Assert.True(action.Init(content, new ArrayList(), out msg));
            Assert.Equal("", msg);

            Preview(action, "+49-030 1234", out toolTip);
            // The second Preview replaces the first, so Start dials 0301234.
            Preview(action, "Tel. 030 1234", out toolTip);
            Assert.True(action.Start(content, new ArrayList(), out msg, out toCopy, out website));
            Assert.Equal("0301234", SkypeClass.LastCall);
        }
        finally
        {
            // Removing the key in finally keeps later runs starting from the not-installed case.
            Registry.ClassesRoot.DeleteSubKeyTree("skype");
        }
    }
}
