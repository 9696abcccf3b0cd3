// Stand-in for the maker's measurement API Agilent.Physics, which is not in the repository: a
// measurement request of a stand-in instrument. It holds the request's settings, saves and
// recalls them, and runs one triggered acquisition that raises the trigger events in order.
using System;
using System.Collections.Generic;
using System.IO;

namespace Agilent.Physics
{
    public delegate void TriggerStateEventHandler(object source, TriggerStateEventArgs args);

    public class TriggerStateEventArgs : EventArgs
    {
        private bool m_Waiting;

        public TriggerStateEventArgs(bool waiting)
        {
            m_Waiting = waiting;
        }

        /// <summary>
        /// True while the request is still waiting.
        /// </summary>
        public bool Waiting
        {
            get { return m_Waiting; }
        }
    }

    public interface IPhysicsRequest
    {
        event EventHandler Triggered;
        event TriggerStateEventHandler WaitingToArmTrigger;
        event TriggerStateEventHandler WaitForTrigger;
    }

    public class PhysicsRequest : IPhysicsRequest
    {
        private Dictionary<string, string> m_Parameters = new Dictionary<string, string>();

        public event EventHandler Triggered;
        public event TriggerStateEventHandler WaitingToArmTrigger;
        public event TriggerStateEventHandler WaitForTrigger;

        /// <summary>
        /// The request's settings, by name.
        /// </summary>
        public Dictionary<string, string> Parameters
        {
            get { return m_Parameters; }
        }

        /// <summary>
        /// Writes the settings to the file, one name=value a line.
        /// </summary>
        public void Save(string path)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> parameter in m_Parameters)
            {
                lines.Add(parameter.Key + "=" + parameter.Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        /// <summary>
        /// Reads the settings written by Save in place of the current ones.
        /// </summary>
        public void Recall(string path)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    parameters[line.Substring(0, equals)] = line.Substring(equals + 1);
                }
            }
            m_Parameters = parameters;
        }

        /// <summary>
        /// Runs one acquisition: the trigger is armed, then waited for, then it fires.
        /// </summary>
        public void Start()
        {
            RaiseState(WaitingToArmTrigger, true);
            RaiseState(WaitingToArmTrigger, false);
            RaiseState(WaitForTrigger, true);
            RaiseState(WaitForTrigger, false);
            EventHandler triggered = Triggered;
            if (triggered != null)
            {
                triggered(this, EventArgs.Empty);
            }
        }

        private void RaiseState(TriggerStateEventHandler handler, bool waiting)
        {
            if (handler != null)
            {
                handler(this, new TriggerStateEventArgs(waiting));
            }
        }
    }
}
