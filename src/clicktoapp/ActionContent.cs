using System.Collections;
using System.Drawing;

namespace clicktoapp
{
    /// <summary>
    /// What the user captured: a text with its window title and source, a picture, or picture files.
    /// </summary>
    public class ActionContent
    {
        public string Text = string.Empty;
        public string DocumentWindowTitle = string.Empty;
        public string SourceURL = string.Empty;
        public Image Image;
        // Paths of the picture files, as strings.
        public ArrayList Files = new ArrayList();
    }
}
