using System;
using System.Collections;
using System.Drawing;

namespace clicktoapp
{
    /// <summary>
    /// Base of every action offered on a captured content.
    /// </summary>
    [Serializable]
    public abstract class ClickAction
    {
        public string Name { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public string Description { get; set; }
        public bool IsOnline { get; set; }

        /// <summary>
        /// The button label for the content, empty when the action does not apply to it.
        /// </summary>
        public abstract string Preview(ActionContent currentContent, ArrayList history, out string toolTipDescription);

        public abstract bool Start(ActionContent currentContent, ArrayList history, out string msg, out string QVtoCopy, out string QVWebsite);

        public virtual bool Init(ActionContent currentContent, ArrayList history, out string msg)
        {
            msg = string.Empty;
            return true;
        }

        public virtual bool IsInstallable(out string msg)
        {
            msg = string.Empty;
            return true;
        }

        public abstract Image GetImage16();
        public abstract Image GetImage32();
        public abstract Image GetImage48();
        public abstract Image GetImage64();
        public abstract Image GetImage80();
    }
}
