namespace PELDEBEX.Client.Framework
{
    using System;

    /// <summary>
    /// Routes actions, by module name and key, to the live modules.
    /// </summary>
    public static class Actions
    {
        /// <summary>
        /// Performs the action on each live module of the name and returns the last answer.
        /// </summary>
        public static EventArgs PerformAction(string module, string key, object sender, EventArgs e)
        {
            EventArgs result = null;
            foreach (var instance in ModuleInfoCollection.InstanceOf()[module].Instances.ToArray())
                result = instance.PerformAction(key, sender, e);
            return result;
        }
    }
}
