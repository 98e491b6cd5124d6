namespace EvteTo.BDD.TaskAction.model
{
    /// <summary>
    /// Holds the IP version, the RDP choice and the two redirection choices, all bound to the
    /// control. The strings start at the first value of their combo boxes' lists.
    /// </summary>
    public class HorizonAgent
    {
        public string VDM_IP_PROTOCOL_USAGE { get; set; } = "IPv4";
        public string RDP_CHOICE { get; set; } = "1";
        public bool ENABLE_UNC_REDIRECTION { get; set; }
        public bool URL_FILTERING_ENABLED { get; set; }
    }
}
