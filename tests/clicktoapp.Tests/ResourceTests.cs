/*
 * Checks that both actions return square icons of 16, 32, 48, 64 and 80 pixels from their five
 * image methods.
 */
using System;
using System.Drawing;
using clicktoapp;
using Xunit;

public class ResourceTests
{
    [Fact]
    public void EachActionGivesItsIconsInFiveSizes()
    {
        foreach (ClickAction action in new ClickAction[] { new CustomActionPDF(), new ActionSkype() })
        {
            // Getters and sizes are matched by index, so their orders must agree.
            Func<Image>[] getters = { action.GetImage16, action.GetImage32, action.GetImage48, action.GetImage64, action.GetImage80 };
            int[] sizes = { 16, 32, 48, 64, 80 };
            for (int i = 0; i < sizes.Length; i++)
            {
                Image image = getters[i]();
                Assert.Equal(new Size(sizes[i], sizes[i]), image.Size);
            }
        }
    }
}
