namespace PELDEBEX.Client.Framework
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Routes the events that modules raise, by module name and key, to the registered handlers.
    /// </summary>
    public static class Events
    {
        private static readonly Dictionary<string, List<ModuleEventHandler>> m_handlers =
            new Dictionary<string, List<ModuleEventHandler>>();

        /// <summary>
        /// Registers the handler for the event of the module.
        /// </summary>
        public static void AddSupportedEvent(string module, string key, ModuleEventHandler handler)
        {
            List<ModuleEventHandler> handlers;
            if (!m_handlers.TryGetValue(module + "/" + key, out handlers))
                m_handlers[module + "/" + key] = handlers = new List<ModuleEventHandler>();
            handlers.Add(handler);
        }

        /// <summary>
        /// Removes the handler of the event of the module.
        /// </summary>
        public static void RemoveSupportedEvent(string module, string key, ModuleEventHandler handler)
        {
            List<ModuleEventHandler> handlers;
            if (m_handlers.TryGetValue(module + "/" + key, out handlers))
                handlers.Remove(handler);
        }

        /// <summary>
        /// Raises the event of the module to its handlers.
        /// </summary>
        public static void RaiseEvent(string module, string key, object sender, EventArgs e)
        {
            List<ModuleEventHandler> handlers;
            if (!m_handlers.TryGetValue(module + "/" + key, out handlers))
                return;
            foreach (var handler in handlers.ToArray())
                handler(key, sender, e);
        }
    }
}
