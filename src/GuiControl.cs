namespace NMEA
{
    using System;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Implementation of the <see cref="GuiControl" /> controller type.
    /// </summary>
    internal class GuiControl
    {
        public static void SetDoubleBuffered(System.Windows.Forms.Control control, bool doubleBuffered)
        {
            // DoubleBuffered is a protected property of Control, so it can only be set from
            // outside a derived class through reflection with BindingFlags.NonPublic. The call
            // goes through typeof(Control), not the runtime type, so it works for any subclass.
            typeof(System.Windows.Forms.Control).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, control, new object[] { doubleBuffered });
        }

        /// <summary>
        /// Removes a <see cref="Control" /> from the specfied control collection.
        /// </summary>
        public static void RemoveControl(Control control, Control toBeRemoved)
        {
            // Every accessor here follows the same pattern. Off the UI thread, the method
            // re-invokes itself through Control.Invoke and runs again on the control's thread,
            // where InvokeRequired is false. Invoke is synchronous: the caller blocks until the UI
            // thread finishes, and an exception thrown there is rethrown to the caller.
            // InvokeRequired also returns false while the control's handle has not been created
            // yet.
            if (control.InvokeRequired)
            {
                SafeRemoveControl d = new SafeRemoveControl(RemoveControl);
                control.Invoke(d, new object[] { control, toBeRemoved });
            }
            else
            {
                // Removing a control does not dispose it. The caller keeps ownership and can add
                // it again.
                control.Controls.Remove(toBeRemoved);
            }
        }

        /// <summary>
        /// Adds a <see cref="Control" /> to the specfied control collection.
        /// </summary>
        public static void AddControl(Control control, Control tobeAdded)
        {
            if (control.InvokeRequired)
            {
                SafeAddControl d = new SafeAddControl(AddControl);
                control.Invoke(d, new object[] { control, tobeAdded });
            }
            else
            {
                // Adding a control that already belongs to another parent moves it here.
                control.Controls.Add(tobeAdded);
            }
        }

        /// <summary>
        /// Gets the control collection of a <see cref="Control" />.
        /// </summary>
        public static Control.ControlCollection GetControls(Control control)
        {
            if (control.InvokeRequired)
            {
                SafeGetControls d = new SafeGetControls(GetControls);
                 // Only fetching the collection is marshalled. The returned object is the
                 // control's own collection, so members used on it afterwards run on the calling
                 // thread.
                 return (Control.ControlCollection)control.Invoke(d, new object[] { control });
            }
            else
            {
                return control.Controls;
            }
        }

        /// <summary>
        /// Gets the tab order of a <see cref="Control" />.
        /// </summary>
        public static int GetTabIndex(Control control)
        {
            if (control.InvokeRequired)
            {
                SafeGetTabIndex d = new SafeGetTabIndex(GetTabIndex);
                // Invoke returns the result boxed as object, so the cast unboxes it. The
                // delegate's return type must stay int for this cast to hold.
                return (int)control.Invoke(d, new object[] { control });
            }
            else
            {
                return control.TabIndex;
            }
        }

        /// <summary>
        /// Gets the text associated with this <see cref="Control" />.
        /// </summary>
        public static string GetControlText(Control control)
        {
            if (control.InvokeRequired)
            {
                SafeGetControlText d = new SafeGetControlText(GetControlText);
                return (string)control.Invoke(d, new object[] { control });
            }
            else
            {
                return control.Text;
            }
        }

        /// <summary>
        /// Sets the text associated with this <see cref="Control" />.
        /// </summary>
        public static void SetControlText(Control control, string text)
        {
            if (control.InvokeRequired)
            {
                SafeSetControlText d = new SafeSetControlText(SetControlText);
                control.Invoke(d, new object[] { control, text });
            }
            else
            {
                // TextChanged handlers run on the UI thread before this call returns to the
                // caller.
                control.Text = text;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Control" /> can
        /// respond to user interaction.
        /// </summary>
        public static bool GetControlEnabled(Control control)
        {
            if (control.InvokeRequired)
            {
                SafeGetControlEnabled d = new SafeGetControlEnabled(GetControlEnabled);
                return (bool)control.Invoke(d, new object[] { control });
            }
            else
            {
                return control.Enabled;
            }
        }

        /// <summary>
        /// Sets a value indicating whether the <see cref="Control" /> can
        /// respond to user interaction.
        /// </summary>
        public static void SetControlEnabled(Control control, bool enabled)
        {
            if (control.InvokeRequired)
            {
                SafeSetControlEnabled d = new SafeSetControlEnabled(SetControlEnabled);
                control.Invoke(d, new object[] { control, enabled });
            }
            else
            {
                // Disabling a container also disables its children, and Enabled reads false for
                // them afterwards.
                control.Enabled = enabled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Control" /> is
        /// displayed.
        /// </summary>
        public static bool GetControlVisible(Control control)
        {
            if (control.InvokeRequired)
            {
                SafeGetControlVisible d = new SafeGetControlVisible(GetControlVisible);
                return (bool)control.Invoke(d, new object[] { control });
            }
            else
            {
                // The value is false if any parent is hidden, even after
                // SetControlVisible(control, true).
                return control.Visible;
            }
        }

        /// <summary>
        /// Sets a value indicating whether the <see cref="Control" /> is
        /// displayed.
        /// </summary>
        public static void SetControlVisible(Control control, bool visible)
        {
            if (control.InvokeRequired)
            {
                SafeSetControlVisible d = new SafeSetControlVisible(SetControlVisible);
                control.Invoke(d, new object[] { control, visible });
            }
            else
            {
                control.Visible = visible;
            }
        }

        /// <summary>
        /// Gets the actual string value contained by the <see cref="TextBox"/>.
        /// </summary>
        public static string GetTextBoxValue(TextBox textBox)
        {
            // No marshalling is needed here because GetControlText marshals on its own.
            return GuiControl.GetControlText(textBox);
        }

        /// <summary>
        /// Sets the actual string value contained by the <see cref="TextBox"/>.
        /// </summary>
        public static void SetTextBoxValue(TextBox textBox, string text)
        {
            // No marshalling is needed here because SetControlText marshals on its own.
            GuiControl.SetControlText(textBox, text);
        }

        /// <summary>
        /// Sets the values the <see cref="ComboBox"/> displays in its drop
        /// down list.
        /// </summary>
        public static void SetComboboxValues(ComboBox comboBox, string[] values)
        {
            if (comboBox.InvokeRequired)
            {
                SafeSetComboboxValues d = new SafeSetComboboxValues(SetComboboxValues);
                comboBox.Invoke(d, new object[] { comboBox, values });
            }
            else
            {
                // Items are replaced, not merged. The first entry is then selected so that Text
                // shows a value; an empty array leaves nothing selected.
                comboBox.Items.Clear();

                comboBox.Items.AddRange(values);

                if (0 < comboBox.Items.Count)
                {
                    comboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets the values the <see cref="ComboBox"/> displays in its drop
        /// down list.
        /// </summary>
        public static string[] GetComboBoxValues(ComboBox comboBox)
        {
            if (comboBox.InvokeRequired)
            {
                SafeGetComboboxValues d = new SafeGetComboboxValues(GetComboBoxValues);
                return (string[])comboBox.Invoke(d, new object[] { comboBox });
            }

            // The result is a snapshot copy. Later changes to the combo box do not affect the
            // returned array.
            string[] result = new string[comboBox.Items.Count];

            int i = 0;

            // The foreach casts every item to string. An item of any other type throws
            // InvalidCastException.
            foreach (string item in comboBox.Items)
            {
                result[i++] = item;
            }

            return result;
        }

        /// <summary>
        /// Gets the value of the <see cref="ComboBox"/>.
        /// </summary>
        public static string GetSelectedComboBoxValue(ComboBox comboBox)
        {
            // This returns Text, which for an editable combo box can be typed text that is not in
            // Items. With no selection, the result is an empty string.
            return GuiControl.GetControlText(comboBox);
        }

        /// <summary>
        /// Sets the value of the <see cref="ComboBox"/>.
        /// </summary>
        public static void SetSelectedComboBoxValue(ComboBox comboBox, string value)
        {
            if (comboBox.InvokeRequired)
            {
                SafeSetSelectedItem d = new SafeSetSelectedItem(SetSelectedComboBoxValue);
                comboBox.Invoke(d, new object[] { comboBox, value });
            }
            else
            {
                // FindStringExact compares without regard to case and returns -1 when there is no
                // match. In that case the current selection stays unchanged and no exception is
                // raised.
                int index = comboBox.FindStringExact(value);

                if (-1 != index)
                {
                    comboBox.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Sets the currently selected index of the <see cref="ComboBox"/>.
        /// </summary>
        public static void SetComboBoxIndex(ComboBox combo, int selectedIndex)
        {
            if (combo.InvokeRequired)
            {
                SafeSetSelectedIndex d = new SafeSetSelectedIndex(SetComboBoxIndex);
                combo.Invoke(d, new object[] { combo, selectedIndex });
            }
            else
            {
                // An index outside 0 to Count - 1 is ignored silently instead of throwing. This
                // includes -1, so this method cannot be used to clear the selection.
                if (0 <= selectedIndex && selectedIndex < combo.Items.Count)
                {
                    combo.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Sets a value indicating whether the check box is in the checked
        /// state.
        /// </summary>
        public static void SetCheckboxChecked(CheckBox checkbox, bool checkedValue)
        {
            if (checkbox.InvokeRequired)
            {
                SafeSetCheckboxChecked d = new SafeSetCheckboxChecked(SetCheckboxChecked);
                checkbox.Invoke(d, new object[] { checkbox, checkedValue });
            }
            else
            {
                // CheckedChanged handlers run on the UI thread, and the caller waits for them to
                // finish.
                checkbox.Checked = checkedValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control is in the checked
        /// state.
        /// </summary>
        public static bool GetCheckboxChecked(CheckBox checkBox)
        {
            if (checkBox.InvokeRequired)
            {
                SafeGetCheckboxChecked d = new SafeGetCheckboxChecked(GetCheckboxChecked);
                return (bool)checkBox.Invoke(d, new object[] { checkBox });
            }
            else
            {
                return checkBox.Checked;
            }
        }

        /// <summary>
        /// Adds a new collection of items to an existing checked list box.
        /// </summary>
        public static void AddItems(CheckedListBox checkedList, string[] newItems)
        {
            if (checkedList.InvokeRequired)
            {
                SafeAddItems d = new SafeAddItems(AddItems);
                checkedList.Invoke(d, new object[] { checkedList, newItems });
            }
            else
            {
                // AddRange appends after the existing items. Duplicates are kept, and a null array
                // throws ArgumentNullException.
                checkedList.Items.AddRange(newItems);
            }
        }

        /// <summary>
        /// Sets the items of a <see cref="CheckedListBox" />.
        /// </summary>
        public static void SetItems(CheckedListBox checkedList, string[] newItems)
        {
            if (checkedList.InvokeRequired)
            {
                SafeSetItems d = new SafeSetItems(SetItems);
                checkedList.Invoke(d, new object[] { checkedList, newItems });
            }
            else
            {
                // Clearing also discards the checked state of every existing item. Afterwards,
                // only the new items are present, all unchecked.
                checkedList.Items.Clear();

                checkedList.Items.AddRange(newItems);
            }
        }

        /// <summary>
        /// Gets the items of a <see cref="CheckedListBox" />.
        /// </summary>
        public static CheckedListBox.ObjectCollection GetItems(CheckedListBox checkedList)
        {
            if (checkedList.InvokeRequired)
            {
                SafeGetItems d = new SafeGetItems(GetItems);
                // Only fetching the collection is marshalled. Reading or changing the returned
                // collection afterwards happens on the calling thread.
                return (CheckedListBox.ObjectCollection)checkedList.Invoke(d, new object[] { checkedList });
            }
            else
            {
                return checkedList.Items;
            }
        }

        /// <summary>
        /// Clears the items of a <see cref="CheckedListBox" />.
        /// </summary>
        public static void ClearItems(CheckedListBox checkedList)
        {
            if (checkedList.InvokeRequired)
            {
                SafeClearItems d = new SafeClearItems(ClearItems);
                checkedList.Invoke(d, new object[] { checkedList });
            }
            else
            {
                checkedList.Items.Clear();
            }
        }

        /// <summary>
        /// Gets the index of the currently selected item in the
        /// <see cref="CheckedListBox" />.
        /// </summary>
        public static int GetSelectedIndex(CheckedListBox checkedList)
        {
            if (checkedList.InvokeRequired)
            {
                SafeGetSelectedIndex d = new SafeGetSelectedIndex(GetSelectedIndex);
                return (int)checkedList.Invoke(d, new object[] { checkedList });
            }
            else
            {
                // The result is -1 when no item is selected.
                return checkedList.SelectedIndex;
            }
        }

        /// <summary>
        /// Gets the currently selected item of the
        /// <see cref="CheckedListBox" />.
        /// </summary>
        public static object GetSelectedItem(CheckedListBox checkedList)
        {
            if (checkedList.InvokeRequired)
            {
                SafeGetSelectedItem d = new SafeGetSelectedItem(GetSelectedItem);
                return checkedList.Invoke(d, new object[] { checkedList });
            }
            else
            {
                // The result is null when no item is selected.
                return checkedList.SelectedItem;
            }
        }

        /// <summary>
        /// Gets a value indicating whether an item in the
        /// <see cref="CheckedListBox" /> is checked.
        /// </summary>
        public static bool GetCheckboxItemChecked(CheckedListBox checkedList, int index)
        {
            if (checkedList.InvokeRequired)
            {
                SafeGetItemChecked d = new SafeGetItemChecked(GetCheckboxItemChecked);
                return (bool)checkedList.Invoke(d, new object[] { checkedList, index });
            }
            else
            {
                // The index is not checked here. An index outside the item range throws
                // ArgumentOutOfRangeException from the control, and that exception reaches the
                // caller through Invoke.
                return checkedList.GetItemChecked(index);
            }
        }

        /// <summary>
        /// Sets a value indicating whether an item in the
        /// <see cref="CheckedListBox" /> is checked.
        /// </summary>
        public static void SetCheckboxItemChecked(CheckedListBox checkedList, int index, bool isChecked)
        {
            if (checkedList.InvokeRequired)
            {
                SafeSetItemChecked d = new SafeSetItemChecked(SetCheckboxItemChecked);
                checkedList.Invoke(d, new object[] { checkedList, index, isChecked });
            }
            else
            {
                // The index is not checked here. An index outside the item range throws
                // ArgumentOutOfRangeException, and that exception reaches the caller through
                // Invoke.
                checkedList.SetItemChecked(index, isChecked);
            }
        }

        /// <summary>
        /// Writes the contents of a string to a <see cref="ListBox" />.
        /// </summary>
        public static void WriteToListBox(ListBox listbox, string text, int maxLines)
        {
            if (listbox.InvokeRequired)
            {
                SafeWriteToListBox d = new SafeWriteToListBox(WriteToListBox);
                listbox.Invoke(d, new object[] { listbox, text, maxLines });
            }
            else
            {
                listbox.Items.Add(text);

                // Remove oldest message if log has grown too long.
                if ((maxLines > 0) && (listbox.Items.Count > maxLines))
                {
                    listbox.Items.RemoveAt(0);
                }

                // Scroll to new item if selected item is not visible
                if ((listbox.Items.Count > 0) && (listbox.Items.Count - 2 == listbox.SelectedIndex))
                {
                    // Clearing first means that in a multi-select list the new line ends up as the
                    // only selected item.
                    listbox.ClearSelected();
                    listbox.SelectedIndex = listbox.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Clears the items of a <see cref="ListBox" />.
        /// </summary>
        public static void ClearListBox(ListBox listBox)
        {
            if (listBox.InvokeRequired)
            {
                SafeClearListBox d = new SafeClearListBox(ClearListBox);
                listBox.Invoke(d, new object[] { listBox });
            }
            else
            {
                // Clearing an empty list does nothing and does not throw.
                listBox.Items.Clear();
            }
        }

        /// <summary>
        /// Gets the currently selected <see cref="Object" /> in the
        /// <see cref="ListBox" />.
        /// </summary>
        public static object GetSelectedItem(ListBox listbox)
        {
            if (listbox.InvokeRequired)
            {
                SafeListBoxGetSelectedItem d = new SafeListBoxGetSelectedItem(GetSelectedItem);
                return listbox.Invoke(d, new object[] { listbox });
            }
            else
            {
                // The result is null when no item is selected. In a multi-select list it is only
                // the first selected item.
                return listbox.SelectedItem;
            }
        }

        /// <summary>
        /// Gets a <see cref="ListBox.SelectedObjectCollection" /> containing
        /// the currently selected items in the <see cref="ListBox" />.
        /// </summary>
        public static ListBox.SelectedObjectCollection GetSelectedItems(ListBox listBox)
        {
            if (listBox.InvokeRequired)
            {
                SafeGetSelectedItems d = new SafeGetSelectedItems(GetSelectedItems);
                // Only fetching the collection is marshalled. Enumerating it afterwards happens on
                // the calling thread.
                return (ListBox.SelectedObjectCollection)listBox.Invoke(d, new object[] { listBox });
            }
            else
            {
                return listBox.SelectedItems;
            }
        }

        /// <summary>
        /// Gets a <see cref="String"/> containing the selected items in a
        /// <see cref="ListBox" /> separated by carriage return/line feeds.
        /// </summary>
        public static string GetSelectedItemsAsString(ListBox listbox)
        {
            if (listbox.InvokeRequired)
            {
                SafeGetSelectedItemsAsString d = new SafeGetSelectedItemsAsString(GetSelectedItemsAsString);
                return (string)listbox.Invoke(d, new object[] { listbox });
            }

            StringBuilder sb = new StringBuilder();

            // By this point execution is on the UI thread, so GetSelectedItems reads the
            // collection directly. AppendLine adds Environment.NewLine after every item, including
            // the last. An empty selection gives an empty string.
            foreach (var item in GetSelectedItems(listbox))
            {
                sb.AppendLine(item.ToString());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Sets a value indicating whether the check box is in the checked
        /// state.
        /// </summary>
        public static void SetChecked(RadioButton radioButton, bool checkedValue)
        {
            if (radioButton.InvokeRequired)
            {
                SafeSetRadiobuttonChecked d = new SafeSetRadiobuttonChecked(SetChecked);
                radioButton.Invoke(d, new object[] { radioButton, checkedValue });
            }
            else
            {
                // With AutoCheck on, setting true unchecks the other radio buttons in the same
                // container. CheckedChanged handlers run on the UI thread before Invoke returns.
                radioButton.Checked = checkedValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control is in the checked
        /// state.
        /// </summary>
        public static bool GetChecked(RadioButton radioButton)
        {
            if (radioButton.InvokeRequired)
            {
                SafeGetRadiobuttonChecked d = new SafeGetRadiobuttonChecked(GetChecked);
                return (bool)radioButton.Invoke(d, new object[] { radioButton });
            }
            else
            {
                return radioButton.Checked;
            }
        }

        /// <summary>
        /// Initialises a <see cref="ProgressBar" />.
        /// </summary>
        public static void ProgressBarInit(ProgressBar progressBar, 
            int maximum,
            int minimum,
            int initialValue)
        {
            if (progressBar.InvokeRequired)
            {
                SafeProgressBarInit d = new SafeProgressBarInit(ProgressBarInit);
                progressBar.Invoke(d, new object[] { progressBar, maximum, minimum, initialValue });
            }
            else
            {
                // The order of these three assignments matters. Setting Minimum above the current
                // Maximum raises Maximum to match, and setting Maximum below Minimum lowers
                // Minimum. Value must end up within the final range, otherwise the setter throws
                // ArgumentOutOfRangeException. Note that maximum comes before minimum in the
                // parameter list.
                progressBar.Maximum = maximum;
                progressBar.Minimum = minimum;
                // Example: maximum 100, minimum 0, initialValue 0 gives an empty bar. With a Step
                // of 10, ten calls to ProgressBarPerformStep fill it.
                progressBar.Value = initialValue;
            }
        }

        /// <summary>
        /// Performs the next step in the <see cref="ProgressBar" />.
        /// </summary>
        public static void ProgressBarPerformStep(ProgressBar progressBar)
        {
            if (progressBar.InvokeRequired)
            {
                SafeProgressBarPerformStep d = new SafeProgressBarPerformStep(ProgressBarPerformStep);
                progressBar.Invoke(d, new object[] { progressBar });
            }
            else
            {
                // PerformStep advances by the bar's Step value and stops at Maximum.
                progressBar.PerformStep();
            }
        }

        /// <summary>
        /// Sets the tooltip.
        /// </summary>
        public static void SetToolTip(ToolTip tooltip, Control control, string text)
        {
            // Marshalling uses the target control because ToolTip is a component without Invoke.
            // The tooltip is then updated on the control's thread.
            if (control.InvokeRequired)
            {
                SafeSetToolTip d = new SafeSetToolTip(SetToolTip);
                control.Invoke(d, new object[] { tooltip, control, text });
            }
            else
            {
                tooltip.SetToolTip(control, text);
            }
        }

        /// <summary>
        /// Sets the text of the <see cref="ToolStripLabel" />.
        /// </summary>
        public static void SetToolStripLabelText(ToolStrip toolStrip, ToolStripLabel label, string text)
        {
            // ToolStripLabel is a ToolStripItem, not a Control, so it has no InvokeRequired. The
            // owning ToolStrip decides the thread, so the strip passed in must be the one that
            // hosts the label.
            if (toolStrip.InvokeRequired)
            {
                SafeSetToolStripLabelText d = new SafeSetToolStripLabelText(SetToolStripLabelText);
                toolStrip.Invoke(d, new object[] { toolStrip, label, text });
            }
            else
            {
                label.Text = text;
            }
        }

        /// <summary>
        /// Shows a message box on the thread of the <see cref="Control" />: Mono's X11 driver hangs
        /// when two threads run message loops.
        /// </summary>
        public static void ShowMessageBox(Control control, string text)
        {
            // Showing the box on the control's thread keeps a single message loop. The calling
            // thread stays blocked inside Invoke until the user closes the box.
            if (control.InvokeRequired)
            {
                SafeShowMessageBox d = new SafeShowMessageBox(ShowMessageBox);
                control.Invoke(d, new object[] { control, text });
            }
            else
            {
                // The box is shown without an owner window. It blocks the UI thread until it is
                // dismissed.
                MessageBox.Show(text);
            }
        }

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeAddControl(Control control, Control toBeAdded);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeShowMessageBox(Control control, string text);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeAddItems(CheckedListBox checkedList, string[] newItems);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeClearItems(CheckedListBox checkedList);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeClearListBox(ListBox listbox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate bool SafeGetCheckboxChecked(CheckBox checkbox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate string[] SafeGetComboboxValues(ComboBox comboBox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate bool SafeGetControlEnabled(Control control);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate string SafeGetControlText(Control control);
        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate bool SafeGetControlVisible(Control control);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate Control.ControlCollection SafeGetControls(Control control);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate bool SafeGetItemChecked(CheckedListBox checkedList, int index);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate CheckedListBox.ObjectCollection SafeGetItems(CheckedListBox checkedList);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate bool SafeGetRadiobuttonChecked(RadioButton radioButton);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate int SafeGetSelectedIndex(CheckedListBox checkedList);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate object SafeGetSelectedItem(CheckedListBox checkedList);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate ListBox.SelectedObjectCollection SafeGetSelectedItems(ListBox listBox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate string SafeGetSelectedItemsAsString(ListBox listbox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate int SafeGetTabIndex(Control control);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate object SafeListBoxGetSelectedItem(ListBox listbox);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeProgressBarInit(ProgressBar progressBar, int maximum, int minimum, int initialValue);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeProgressBarPerformStep(ProgressBar progressBar);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeRemoveControl(Control control, Control toBeRemoved);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetCheckboxChecked(CheckBox checkbox, bool checkedValue);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetComboboxValues(ComboBox comboBox, string[] values);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetControlEnabled(Control control, bool enabled);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetControlText(Control control, string text);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetControlVisible(Control control, bool visible);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetItemChecked(CheckedListBox checkedList, int index, bool isChecked);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetItems(CheckedListBox checkedList, string[] newItems);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetRadiobuttonChecked(RadioButton radioButton, bool checkedValue);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetSelectedIndex(ComboBox comobox, int selectedIndex);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetSelectedItem(ComboBox comobox, string value);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetToolStripLabelText(ToolStrip toolStrip, ToolStripLabel label, string text);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeSetToolTip(ToolTip tooltip, Control control, string text);

        /// <summary>
        /// A delegate.
        /// </summary>
        private delegate void SafeWriteToListBox(ListBox listbox, string text, int maxLines);
    }
}
