namespace PELDEBEX.Client.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// A module known to the client: its name, its class and its live instances.
    /// </summary>
    public class ModuleInfo
    {
        private readonly Type m_type;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleInfo"/> class.
        /// </summary>
        public ModuleInfo(string name, Type type)
        {
            Name = name;
            m_type = type;
            Instances = new List<IModule>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// Gets the live instances that actions reach.
        /// </summary>
        public List<IModule> Instances { get; private set; }

        /// <summary>
        /// Creates an instance of the module for the owner; it stays live until it is disposed.
        /// </summary>
        public IModule CreateModule(object owner)
        {
            var module = (IModule)Activator.CreateInstance(m_type);
            var control = module as Control;
            if (control is BaseUserControl)
                ((BaseUserControl)control).ModuleInfo = this;
            if (control is Form && owner is Control)
                ((Form)control).Owner = ((Control)owner).FindForm();
            if (control != null)
                control.Disposed += delegate { Instances.Remove(module); };
            Instances.Add(module);
            return module;
        }

        /// <summary>
        /// Registers the handler for the event of this module.
        /// </summary>
        public void AddSupportedEvent(string key, ModuleEventHandler handler)
        {
            Events.AddSupportedEvent(Name, key, handler);
        }

        /// <summary>
        /// Removes the handler of the event of this module.
        /// </summary>
        public void RemoveSupportedEvent(string key, ModuleEventHandler handler)
        {
            Events.RemoveSupportedEvent(Name, key, handler);
        }

        /// <summary>
        /// Raises the event of this module to its handlers.
        /// </summary>
        public void RaiseEvent(string key, object sender, EventArgs e)
        {
            Events.RaiseEvent(Name, key, sender, e);
        }
    }
}
