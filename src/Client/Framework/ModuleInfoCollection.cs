namespace PELDEBEX.Client.Framework
{
    using System;
    using System.Collections.Generic;
    using Attributes;

    /// <summary>
    /// The modules of the client, found through their <see cref="ModuleAttribute"/> in the loaded assemblies.
    /// </summary>
    public class ModuleInfoCollection
    {
        private static ModuleInfoCollection m_instance;
        private readonly Dictionary<string, ModuleInfo> m_modules = new Dictionary<string, ModuleInfo>();

        private ModuleInfoCollection()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                foreach (var type in assembly.GetTypes())
                {
                    var attributes = type.GetCustomAttributes(typeof(ModuleAttribute), false);
                    if (attributes.Length == 1 && typeof(IModule).IsAssignableFrom(type))
                    {
                        var name = ((ModuleAttribute)attributes[0]).Name;
                        m_modules[name] = new ModuleInfo(name, type);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the host's own module, which raises the client's events.
        /// </summary>
        public static ModuleInfo DefaultModule { get; } = new ModuleInfo("Default", null);

        /// <summary>
        /// Gets the module of the name.
        /// </summary>
        public ModuleInfo this[string name]
        {
            get { return m_modules[name]; }
        }

        /// <summary>
        /// Gets the modules of the client.
        /// </summary>
        public static ModuleInfoCollection InstanceOf()
        {
            return m_instance ?? (m_instance = new ModuleInfoCollection());
        }
    }
}
