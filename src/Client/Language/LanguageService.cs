namespace PELDEBEX.Client.Language
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Handles a change of the language.
    /// </summary>
    public delegate void LanguageChangedEventHandler(object sender, string newLanguage);

    /// <summary>
    /// The strings of the client in the current language, read from Language/&lt;language&gt;.txt
    /// (one "key=text" a line) beside the program.
    /// </summary>
    public static class LanguageService
    {
        private static Dictionary<string, string> m_strings;

        /// <summary>
        /// Occurs when the language changed.
        /// </summary>
        public static event LanguageChangedEventHandler OnLanguageChanged;

        /// <summary>
        /// Gets the current language.
        /// </summary>
        public static string Language { get; private set; } = "en";

        /// <summary>
        /// Gets the string of the key, or the key where the language has none.
        /// </summary>
        public static string GetString(string key)
        {
            if (m_strings == null)
                m_strings = Read(Language);
            string text;
            return m_strings.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// Changes the language and tells the listeners.
        /// </summary>
        public static void ChangeLanguage(string language)
        {
            m_strings = Read(language);
            Language = language;
            OnLanguageChanged?.Invoke(null, language);
        }

        private static Dictionary<string, string> Read(string language)
        {
            var strings = new Dictionary<string, string>();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", language + ".txt");
            foreach (var line in File.ReadAllLines(file))
            {
                var separator = line.IndexOf('=');
                if (separator > 0)
                    strings[line.Substring(0, separator)] = line.Substring(separator + 1);
            }
            return strings;
        }
    }
}
