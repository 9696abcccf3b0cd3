using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Physics;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    public class TriggerTests
    {
        [Fact]
        public void TheIndicatorsFollowTheRequestsTriggerEventsUntilDisposed()
        {
            TriggerUIComponent trigger = new TriggerUIComponent();
            Form form = Ui.Show(trigger, 150, 90);
            Label arm = Ui.Field<Label>(trigger, "WaitingToArmLabel");
            Label wait = Ui.Field<Label>(trigger, "WaitingForTriggerLabel");
            Label triggered = Ui.Field<Label>(trigger, "TriggeredLabel");
            PhysicsRequest request = new PhysicsRequest();
            trigger.ConnectEvents(request);

            // Handlers added after the control's see the indicators as each event left them.
            List<Color> seen = new List<Color>();
            // These handlers run after the control's, so each one sees the colour the control just
            // set.
            request.WaitingToArmTrigger += delegate { seen.Add(arm.BackColor); };
            request.WaitForTrigger += delegate { seen.Add(wait.BackColor); };
            request.Triggered += delegate { seen.Add(triggered.BackColor); };
            request.Start();
            Assert.Equal(new Color[] { Color.Yellow, Color.Green, Color.Yellow, Color.Green, Color.Green }, seen.ToArray());
            Assert.Equal(Color.White, triggered.ForeColor);

            // Reset puts the indicators back to the control colour and black text.
            trigger.Reset();
            Assert.Equal(SystemColors.Control, arm.BackColor);
            Assert.Equal(SystemColors.Control, triggered.BackColor);
            Assert.Equal(Color.Black, triggered.ForeColor);

            form.Close();
            form.Dispose();
            // Field-like events keep their handlers in a private field of the same name. After
            // Dispose, only the test's own handler is left on each, so the control has removed its
            // handlers.
            foreach (string name in new string[] { "Triggered", "WaitingToArmTrigger", "WaitForTrigger" })
            {
                Delegate handlers = (Delegate)typeof(PhysicsRequest).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(request);
                Assert.Single(handlers.GetInvocationList());
            }
        }
    }
}
