/*
 * Turns the command-line arguments into one captured content and shows a window with a button for
 * each action that is installable and gives that content a non-empty label. All buttons share the
 * content and one history list made per window, which Preview and every click receive. A click
 * runs Init and, only if it returns true, Start, then shows the last message set.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace clicktoapp
{
    /// <summary>
    /// Builds the content from the command line and offers a button for each action that takes it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Buttons appear in this array's order.
            Application.Run(CreateForm(ReadContent(args), new ClickAction[] { new CustomActionPDF(), new ActionSkype() }));
        }

        /// <summary>
        /// --title, --source and --image take the next argument; an existing file is a picture file;
        /// the other arguments, joined by spaces, are the text.
        /// </summary>
        public static ActionContent ReadContent(string[] args)
        {
            ActionContent content = new ActionContent();
            ArrayList words = new ArrayList();
            for (int i = 0; i < args.Length; i++)
            {
                // Flags are checked before the file test, so a flag's value is consumed by ++i and
                // never counted as a file or a word; a flag given as the last argument has no
                // value and falls through to those tests.
                if (args[i] == "--title" && i + 1 < args.Length)
                    content.DocumentWindowTitle = args[++i];
                else if (args[i] == "--source" && i + 1 < args.Length)
                    content.SourceURL = args[++i];
                else if (args[i] == "--image" && i + 1 < args.Length)
                    content.Image = Image.FromFile(args[++i]);
                else if (File.Exists(args[i]))
                    content.Files.Add(args[i]);
                else
                    words.Add(args[i]);
            }
            // With no plain words the text is empty.
            content.Text = string.Join(" ", (string[])words.ToArray(typeof(string)));
            return content;
        }

        public static Form CreateForm(ActionContent content, ClickAction[] actions)
        {
            Form form = new Form();
            form.Text = "clicktoapp";
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Fill;
            form.Controls.Add(panel);
            ToolTip toolTip = new ToolTip();
            ArrayList history = new ArrayList();

            foreach (ClickAction action in actions)
            {
                string msg, toolTipDescription;
                if (!action.IsInstallable(out msg))
                    continue;
                string label = action.Preview(content, history, out toolTipDescription);
                // An empty label means the action does not take this content, so it gets no
                // button.
                if (label == string.Empty)
                    continue;

                Button button = new Button();
                button.Text = label;
                button.Image = action.GetImage32();
                button.TextImageRelation = TextImageRelation.ImageBeforeText;
                button.AutoSize = true;
                toolTip.SetToolTip(button, toolTipDescription);
                // A local copy gives each click handler its own action.
                ClickAction clicked = action;
                button.Click += delegate { Run(clicked, content, history); };
                panel.Controls.Add(button);
            }
            return form;
        }

        private static void Run(ClickAction action, ActionContent content, ArrayList history)
        {
            string msg, toCopy, website;
            if (action.Init(content, history, out msg))
                action.Start(content, history, out msg, out toCopy, out website);
            // msg is Init's message when Init failed, otherwise Start's, which replaces it.
            if (msg != string.Empty)
                MessageBox.Show(msg);
        }
    }
}
