namespace PELDEBEX.Client.Framework.Attributes
{
    using System;

    /// <summary>
    /// Names the module a class is.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleAttribute"/> class.
        /// </summary>
        public ModuleAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
