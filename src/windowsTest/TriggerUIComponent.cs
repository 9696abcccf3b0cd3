/*
 * A WinForms control that shows three trigger states of an IPhysicsRequest as colored labels,
 * driven by that request's events. ConnectEvents hooks three events by name through reflection.
 * Each hook binds a private callback, wraps it with a static Create method from a type whose name
 * starts with "EventShim", and subscribes the returned wrapper. The wrappers are kept so Dispose
 * can remove the same objects. Callbacks move onto the UI thread before recoloring, and Reset
 * returns every label to neutral colors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Agilent.Physics;

namespace windowsTest
{
    public class TriggerUIComponent : UserControl
    {
        /// <summary>
        /// Null until ConnectEvents runs; DisconnectEvent checks it so disposing an unconnected
        /// control does nothing.
        /// </summary>
        private IPhysicsRequest m_Request;
        /// <summary>
        /// The objects returned by ConnectEvent are stored because removing a handler needs the
        /// same object that was added. Each is null if no shim type was found.
        /// </summary>
        private object m_TriggerEventHandler;
        private object m_WaitToArmTriggerEventHandler;
        private object m_WaitForTriggerEventHandler;

        private IContainer components;
        private GroupBox TriggerGroupBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Label WaitingToArmLabel;
        private Label WaitingForTriggerLabel;
        private Label TriggeredLabel;

        public TriggerUIComponent()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so this branch runs on any explicit
            // dispose.
            if (disposing && null != components)
            {
                DisconnectEvent("Triggered", m_TriggerEventHandler); 
                DisconnectEvent("WaitingToArmTrigger", m_WaitToArmTriggerEventHandler);
                DisconnectEvent("WaitForTrigger", m_WaitForTriggerEventHandler); 
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The second argument of each ConnectEvent call must name a private instance callback in
        /// this class, because ConnectEvent looks it up by string.
        /// </summary>
        public void ConnectEvents(IPhysicsRequest request)
        {
            m_Request = request;
            m_TriggerEventHandler = ConnectEvent("Triggered", "TriggeredCallback");
            m_WaitToArmTriggerEventHandler = ConnectEvent("WaitingToArmTrigger", "WaitToArmTriggerCallback");
            m_WaitForTriggerEventHandler = ConnectEvent("WaitForTrigger", "WaitForTriggerCallback");
        }

        /// <summary>
        /// The callbacks only ever set colors and never clear them, so this is what returns all
        /// labels to their starting look.
        /// </summary>
        public void Reset()
        {
            TriggeredLabel.BackColor = SystemColors.Control;
            TriggeredLabel.ForeColor = Color.Black;

            WaitingToArmLabel.BackColor = SystemColors.Control;
            WaitingToArmLabel.ForeColor = Color.Black;

            WaitingForTriggerLabel.BackColor = SystemColors.Control;
            WaitingForTriggerLabel.ForeColor = Color.Black;
        }
        private object ConnectEvent(string eventName, string handlerName)
        {
            // An event name the request type lacks makes GetEvent return null, so the next line
            // throws.
            EventInfo eInfo = m_Request.GetType().GetEvent(eventName);
            Type delegateType = eInfo.EventHandlerType;

            List<Type> arrTypes;
            // A plain EventHandler lives in the System namespace, so its shims are looked for next
            // to the request type instead. A custom delegate type is tried first in its own
            // namespace, then in the request's.
            if (delegateType == typeof(System.EventHandler))
            {
                arrTypes = GetShimClass(m_Request.GetType().Namespace);
            }
            else
            {
                arrTypes = GetShimClass(delegateType.Namespace);
                if (arrTypes == null || arrTypes.Count == 0)
                {
                    arrTypes = GetShimClass(m_Request.GetType().Namespace);
                }
            }

            // CreateDelegate throws unless the callback's signature can bind to delegateType.
            MethodInfo mInfoHandler = this.GetType().GetMethod(handlerName, BindingFlags.NonPublic | BindingFlags.Instance);
            Delegate d = System.Delegate.CreateDelegate(delegateType, this, mInfoHandler);

            foreach (Type shimType in arrTypes)
            {
                // This finds a public Create that takes exactly one delegateType parameter.
                // FlattenHierarchy lets an inherited static Create match.
                MethodInfo mInfoCreate = shimType.GetMethod("Create",
                                                            BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy,
                                                            null, new Type[] {delegateType}, null);
                if (mInfoCreate != null)
                {
                    // The first matching shim wins, in the order assemblies and their types are
                    // enumerated.
                    Object shimObject = mInfoCreate.Invoke(this, new Object[] { d });
                    MethodInfo minfoAdd = eInfo.GetAddMethod();
                    minfoAdd.Invoke(m_Request, new Object[] { shimObject });
                    return shimObject;
                }
            }

            // When no shim type offers a matching Create, the event stays unsubscribed.
            return null;
        }

        private void DisconnectEvent(string eventName, object handler)
        {
            if (m_Request == null)
            {
                return;
            }
            EventInfo eInfo = m_Request.GetType().GetEvent(eventName);
            MethodInfo mInfoRemove = eInfo.GetRemoveMethod();
            mInfoRemove.Invoke(m_Request, new Object[] { handler });
        }

        /// <summary>
        /// This delegate has the callbacks' signature, so each callback can re-dispatch itself
        /// through Control.Invoke.
        /// </summary>
        private delegate void UIUpdateDelegate(object source, object args);

        private void TriggeredCallback(object source, object args)
        {
            // Events may arrive on a worker thread. Invoke blocks until the UI thread runs this
            // same method, where InvokeRequired is false.
            if (this.InvokeRequired)
            {
                UIUpdateDelegate _delegate = new UIUpdateDelegate(TriggeredCallback);
                this.Invoke(_delegate, new object[] { source, args });
            }
            else
            {
                TriggeredLabel.ForeColor = Color.White;
                TriggeredLabel.BackColor = Color.Green;
            }
        }

        private void WaitToArmTriggerCallback(object source, object args)
        {
            if (this.InvokeRequired)
            {
                UIUpdateDelegate _delegate = new UIUpdateDelegate(WaitToArmTriggerCallback);
                this.Invoke(_delegate, new object[] { source, args });
            }
            else
            {
                // The type of args is not known here, so the first public Boolean property is read
                // as the waiting flag. For example, true gives black on yellow and false gives
                // white on green. If there is no Boolean property, the label keeps its colors.
                Type type = args.GetType();
                foreach (PropertyInfo pInfo in type.GetProperties())
                {
                    if (pInfo.PropertyType == typeof(Boolean))
                    {
                        Boolean waiting = (Boolean)pInfo.GetValue(args, null);
                        if (waiting)
                        {
                            WaitingToArmLabel.ForeColor = Color.Black;
                            WaitingToArmLabel.BackColor = Color.Yellow;
                        }
                        else
                        {
                            WaitingToArmLabel.ForeColor = Color.White;
                            WaitingToArmLabel.BackColor = Color.Green;
                        }
                        break;
                    }
                }
            }
        }

        private void WaitForTriggerCallback(object source, object args)
        {
            if (this.InvokeRequired)
            {
                UIUpdateDelegate _delegate = new UIUpdateDelegate(WaitForTriggerCallback);
                this.Invoke(_delegate, new object[] { source, args });
            }
            else
            {
                // Uses the same flag lookup and colors as WaitToArmTriggerCallback, but applies
                // them to the wait-for-trigger label.
                Type type = args.GetType();
                foreach (PropertyInfo pInfo in type.GetProperties())
                {
                    if (pInfo.PropertyType == typeof(Boolean))
                    {
                        Boolean waiting = (Boolean)pInfo.GetValue(args, null);
                        if (waiting)
                        {
                            WaitingForTriggerLabel.ForeColor = Color.Black;
                            WaitingForTriggerLabel.BackColor = Color.Yellow;
                        }
                        else
                        {
                            WaitingForTriggerLabel.ForeColor = Color.White;
                            WaitingForTriggerLabel.BackColor = Color.Green;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Scans every type in every assembly loaded in the current AppDomain. The namespace must
        /// match exactly and the name must begin with "EventShim". The result is empty, never null,
        /// when nothing matches.
        /// </summary>
        private List<Type> GetShimClass(String nameSpace)
        {
            List<Type> arrResult = new List<Type>();

            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] arrTypes = asm.GetTypes();
                foreach (Type type in arrTypes)
                {
                    if ( type.Namespace != null &&
                        type.Namespace.Equals(nameSpace) &&
                        type.Name.StartsWith("EventShim"))
                    {
                        arrResult.Add(type);
                    }
                    
                }
            }
            return arrResult;
        }

        /// <summary>
        /// Lays out one full-width column with three equal rows, in this order: waiting to arm,
        /// waiting for trigger, triggered.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.TriggerGroupBox = new GroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.WaitingToArmLabel = new Label();
            this.WaitingForTriggerLabel = new Label();
            this.TriggeredLabel = new Label();
            this.TriggerGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            this.TriggerGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.TriggerGroupBox.Dock = DockStyle.Fill;
            this.TriggerGroupBox.Location = new Point(0, 0);
            this.TriggerGroupBox.Name = "TriggerGroupBox";
            this.TriggerGroupBox.Size = new Size(147, 89);
            this.TriggerGroupBox.TabIndex = 0;
            this.TriggerGroupBox.TabStop = false;
            this.TriggerGroupBox.Text = "Triggers";

            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.WaitingToArmLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.WaitingForTriggerLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.TriggeredLabel, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new Size(141, 70);
            this.tableLayoutPanel1.TabIndex = 0;

            this.WaitingToArmLabel.AutoSize = true;
            this.WaitingToArmLabel.Dock = DockStyle.Fill;
            this.WaitingToArmLabel.Location = new Point(3, 0);
            this.WaitingToArmLabel.Name = "WaitingToArmLabel";
            this.WaitingToArmLabel.Size = new Size(135, 23);
            this.WaitingToArmLabel.TabIndex = 0;
            this.WaitingToArmLabel.Text = "Waiting to Arm Trigger";

            this.WaitingForTriggerLabel.AutoSize = true;
            this.WaitingForTriggerLabel.Dock = DockStyle.Fill;
            this.WaitingForTriggerLabel.Location = new Point(3, 23);
            this.WaitingForTriggerLabel.Name = "WaitingForTriggerLabel";
            this.WaitingForTriggerLabel.Size = new Size(135, 23);
            this.WaitingForTriggerLabel.TabIndex = 1;
            this.WaitingForTriggerLabel.Text = "Waiting for Trigger";

            this.TriggeredLabel.AutoSize = true;
            this.TriggeredLabel.Dock = DockStyle.Fill;
            this.TriggeredLabel.Location = new Point(3, 46);
            this.TriggeredLabel.Name = "TriggeredLabel";
            this.TriggeredLabel.Size = new Size(135, 24);
            this.TriggeredLabel.TabIndex = 2;
            this.TriggeredLabel.Text = "Triggered!";

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.TriggerGroupBox);
            this.Name = "TriggerUIComponent";
            this.Size = new Size(147, 89);
            this.TriggerGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
