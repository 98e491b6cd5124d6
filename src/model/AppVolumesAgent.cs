/*
 * Plain data holder for the agent's server address, port and certificate-validation flag.
 */
namespace EvteTo.BDD.TaskAction.model
{
    public class AppVolumesAgent
    {
        public string Address { get; set; }
        public string Port { get; set; }
        public bool DisableCertificateValidation { get; set; }
    }
}
