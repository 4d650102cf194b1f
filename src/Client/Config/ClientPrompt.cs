namespace PELDEBEX.Client.Config
{
    /// <summary>
    /// The settings of the client's prompts.
    /// </summary>
    public class ClientPrompt
    {
        /// <summary>
        /// Gets the prompt settings in force.
        /// </summary>
        public static ClientPrompt Prompt { get; } = new ClientPrompt();

        /// <summary>
        /// Gets or sets from how many selected log items on a delete is confirmed.
        /// </summary>
        public int LogItemsConfirmDelete { get; set; } = 2;
    }
}
