// Replacement for the outside Crad.Windows.Forms.Actions library, written from its callers in
// this project: an Action holds a command's text, image and enabled state; an ActionList binds
// actions to menu items, tool buttons and buttons, and raises each action's Update while the
// program is idle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crad.Windows.Forms.Actions
{
    public class Action : Component
    {
        private string text = "";
        private string toolTipText = "";
        private Image image;
        private bool enabled = true;
        internal readonly List<Component> Targets = new List<Component>();

        public event EventHandler Execute;
        public event EventHandler Update;

        public string Text { get { return text; } set { text = value; Refresh(); } }
        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; Refresh(); } }
        public Image Image { get { return image; } set { image = value; Refresh(); } }
        public bool Enabled
        {
            get { return enabled; }
            set { if (enabled != value) { enabled = value; Refresh(); } }
        }

        public void DoExecute()
        {
            if (enabled && Execute != null) Execute(this, EventArgs.Empty);
        }

        internal void DoUpdate()
        {
            if (Update != null) Update(this, EventArgs.Empty);
        }

        internal void Refresh()
        {
            foreach (Component c in Targets) Apply(c);
        }

        internal void Apply(Component c)
        {
            ToolStripItem item = c as ToolStripItem;
            if (item != null)
            {
                if (text != "") item.Text = text;
                if (toolTipText != "") item.ToolTipText = toolTipText;
                if (image != null) item.Image = image;
                item.Enabled = enabled;
            }
            Control control = c as Control;
            if (control != null)
            {
                if (text != "") control.Text = text;
                control.Enabled = enabled;
            }
        }
    }

    public class ActionList : Component, ISupportInitialize
    {
        private readonly List<Action> actions = new List<Action>();
        private ContainerControl containerControl;

        public List<Action> Actions { get { return actions; } }

        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; }
        }

        /// <summary>Binds item (a ToolStripItem or a Control) to action: the item shows the
        /// action's state and runs its Execute when clicked.</summary>
        public void SetAction(Component item, Action action)
        {
            action.Targets.Add(item);
            EventHandler click = delegate { action.DoExecute(); };
            if (item is ToolStripItem) ((ToolStripItem)item).Click += click;
            else if (item is Control) ((Control)item).Click += click;
            action.Apply(item);
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (Action a in actions) a.Refresh();
            Application.Idle += OnIdle;
        }

        private void OnIdle(object sender, EventArgs e)
        {
            if (containerControl != null && (containerControl.IsDisposed || !containerControl.Visible)) return;
            foreach (Action a in actions) a.DoUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            Application.Idle -= OnIdle;
            base.Dispose(disposing);
        }
    }
}
