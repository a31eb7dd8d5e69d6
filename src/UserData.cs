namespace DordaRa
{
    /// <summary>
    /// One mailbox read from an XML file: its id (the root element's attribute), its configuration
    /// and speech blocks, and whether it is picked for import.
    /// </summary>
    public class UserData
    {
        public bool IsSelected { get; set; }
        public string id { get; set; }
        public mailboxConfiguration configuration { get; set; } = new mailboxConfiguration();
        public mailboxSpeech speech { get; set; } = new mailboxSpeech();
    }
}
