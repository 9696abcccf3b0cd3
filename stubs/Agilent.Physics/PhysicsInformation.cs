// Stand-in for the maker's measurement API Agilent.Physics, which is not in the repository: the
// severity and message of one piece of information that a measurement reports.
namespace Agilent.Physics
{
    public enum InformationType
    {
        ERROR,
        WARNING,
        INFORMATION
    }

    public class PhysicsInformation
    {
        private InformationType m_Severity;
        private string m_Message;

        public PhysicsInformation(InformationType severity, string message)
        {
            m_Severity = severity;
            m_Message = message;
        }

        public InformationType Severity
        {
            get { return m_Severity; }
        }

        public override string ToString()
        {
            return m_Severity + ": " + m_Message;
        }
    }
}
