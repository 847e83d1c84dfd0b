/*
 * Drives a WinForms screen through named states keyed by T, where each state decides which
 * controls are visible and enabled and what extra actions run. States are set up fluently:
 * OnStateChangeTo returns an expression whose Show, Enable, Do, SetText and SetImage calls record
 * into one ControlState and also add shown or enabled controls to the machine's own lists.
 * SetState then hides and disables every control in those lists before the chosen state turns its
 * own controls back on and runs its actions. A state must be configured before SetState uses its
 * key, since the dictionary lookup throws KeyNotFoundException for an unknown key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
    public class ControlStateMachine<T>
    {
        /// <summary>
        /// Together with enabledItems, this holds each control that any state shows, kept without
        /// duplicates, so that LevelSet can reset all of them.
        /// </summary>
        private readonly List<Control> displayedItems;
        private readonly List<Control> enabledItems;
        private readonly Control parent;
        private readonly Dictionary<T, ControlState> states;
        private T currentState;

        public ControlStateMachine(Control parent)
        {
            this.parent = parent; 
            this.displayedItems = new List<Control>();
            this.enabledItems = new List<Control>();
            this.states = new Dictionary<T, ControlState>();
        }

        /// <summary>
        /// Layout is suspended while visibility and enabled flags change so that the parent lays
        /// out once at the end. currentState is assigned before the lookup.
        /// </summary>
        public void SetState(T stateKey)
        {
            parent.SuspendLayout();
            currentState = stateKey;
            states[stateKey].Activate(this);
            parent.ResumeLayout();
        }

        public T GetState()
        {
            return currentState;
        }

        /// <summary>
        /// Hides and disables every control that any state manages, so that a state only has to
        /// list what it turns on.
        /// </summary>
        public void LevelSet()
        {
            foreach (var displayedItem in displayedItems)
            {
                displayedItem.Visible = false;
            }

            foreach (var enabledItem in enabledItems)
            {
                enabledItem.Enabled = false;
            }
        }

        /// <summary>
        /// Calling this again with the same key returns an expression over the existing
        /// ControlState, so new settings are added to that state and do not replace it.
        /// </summary>
        public ControlStateExpression OnStateChangeTo(T stateKey)
        {
            ControlState controlState;

            if (states.ContainsKey(stateKey))
            {
                controlState = states[stateKey];
            }
            else
            {
                controlState = new ControlState();
                states.Add(stateKey, controlState);
            }

            return new ControlStateExpression(this, controlState);
        }

        public class ControlState
        {
            private readonly List<Control> displayedItems;
            private readonly List<Control> enabledItems;
            public readonly List<Action> actions;

            public ControlState()
            {
                displayedItems = new List<Control>();
                enabledItems = new List<Control>();
                actions = new List<Action>();
            }

            public bool ReadOnly { get; set; }

            public void ShowControls(params Control[] controls)
            {
                displayedItems.AddRange(controls);
            }

            public void EnableControls(params Control[] controls)
            {
                this.enabledItems.AddRange(controls);
            }

            /// <summary>
            /// Resets every managed control first, then enables and shows this state's controls,
            /// and runs its actions last so that they can still change anything the reset and flags
            /// set.
            /// </summary>
            public void Activate(ControlStateMachine<T> machine)
            {
                machine.LevelSet();

                foreach (var enabledItem in enabledItems)
                {
                    enabledItem.Enabled = true;
                }

                foreach (var displayedItem in displayedItems)
                {
                    displayedItem.Visible = true;
                }

                foreach (var action in actions)
                {
                    action();
                }
            }
        }

        public class ControlStateExpression
        {
            private readonly ControlStateMachine<T> machine;
            private readonly ControlState state;

            internal ControlStateExpression(ControlStateMachine<T> machine, ControlState state)
            {
                this.machine = machine;
                this.state = state;
            }

            public ControlStateExpression Enable(params Control[] controls)
            {
                state.EnableControls(controls);

                foreach (var control in controls)
                {
                    // A linear Contains check keeps the machine's list free of duplicates, while
                    // the state's own list keeps every control passed, even repeats.
                    if (!machine.enabledItems.Contains(control))
                    {
                        machine.enabledItems.Add(control);
                    }
                }

                return this;
            }

            public ControlStateExpression Do(Action action)
            {
                state.actions.Add(action);
                return this;
            }

            public ControlStateExpression Show(params Control[] controls)
            {
                state.ShowControls(controls);

                foreach (var control in controls)
                {
                    if (!machine.displayedItems.Contains(control))
                    {
                        machine.displayedItems.Add(control);
                    }
                }

                return this;
            }

            public ControlStateExpression SetText(Control control, string text)
            {
                // The text is captured now and reapplied on each activation. For example,
                // SetText(label, "Paid") sets label.Text to "Paid" each time this state is
                // entered.
                state.actions.Add(() => control.Text = text);
                return this;
            }

            public ControlStateExpression SetImage(PictureBox pictureBox, Image image)
            {
                state.actions.Add(() => pictureBox.Image = image);
                return this;
            }
        }
    }
}
