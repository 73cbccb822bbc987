using System;
using System.Windows.Forms ;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design ;
using System.Drawing.Text ;
using System.Drawing.Drawing2D;
using System.Reflection;

using SymbolFactoryNetEngine;
using NetToolKit ;


namespace SymbolFactoryDotNet
{
    /// <summary>
    /// Class to handle the Property page of the standard control
    /// </summary>
	[DefaultEvent("Click")]
    [PreEmptive.Attributes.Feature("PropertyDesigner")]
    public partial class PropertyDesigner : System.Windows.Forms.Design.ControlDesigner
	{
        /// <summary>
        /// Shows the Property Page of the standard control
        /// </summary>
        /// <param name="component">standard control</param>
        /// <param name="provider">service provider to request services from the VS.NET framework</param>
        /// <param name="e">event args to pass to the Attribute browser control</param>
        /// <param name="controlString">to check from which control is the property page called</param>
        public void ShowPropertyPage(IComponent component, IServiceProvider provider, EventArgs e, string controlString)
        {
            // Only the "SwtbOnly" code opens the page; any other string does nothing. The provider
            // argument is not read.
            if (controlString == "SwtbOnly")
            {
                ShowPropertyInspector(component, e);
            }
        }
        /// <summary>
        /// Shows the Property Page of the standard control
        /// </summary>
        /// <param name="sender">to check from which control is the property page called</param>
        /// <param name="e">event args to pass to the Attribute browser control</param>
        public void ShowPropertyInspector(object sender, EventArgs e)
        {
            // Hidden 610x610 host form for the property inspector. It is shown modally further
            // down.
            Form form = new Form();
            form.Visible = false;
            form.Size = new System.Drawing.Size(610, 610);
            
            try
            {
                // This throws when the component is not a Control or its handle does not belong to
                // a Form. The failure is swallowed, and the dialog then opens without an owner.
                form.Owner = (Form)Control.FromHandle((this.Component as Control).Handle);
            }
            catch (Exception)
            {
            }
            form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;

            try
            {
                // Remembers the component the page was last opened for.
                inspectedComponent = this.Component;
                StandardControl control = (StandardControl)this.Component;
                PropertyInspector inspector = new PropertyInspector();
                inspector.BringToFront();

                // The inspector edits a clone, so Cancel leaves the real control untouched. On OK
                // only SymbolHandle and the config items are carried back.
                StandardControl tempControl = (StandardControl)control.Clone();

                // Loads caption texts and hide flags from the config into the clone before it is
                // shown.
                tempControl.SetConfigAnimationValues();
                inspector.SelectedObject = tempControl;
                Control parentControl = control.Parent;
                Point relLocation;

                if (parentControl == null)
                {
                    
                    relLocation = this.Component.Site.DesignMode == false || form.Visible == true ? new Point(0, 0) : new Point(0, 0);
                }
                else
                {
                    // The parent's location plus the control's location gives a position in the
                    // grandparent's coordinates. For example, a parent at (10,20) and a control at
                    // (5,5) give (15,25).
                    Point location = parentControl.Location;
                    int rel_x = control.Location.X + location.X;
                    int rel_y = control.Location.Y + location.Y;
                    relLocation = new Point(rel_x, rel_y);
                }
                
                form.Location = relLocation;
                inspector.HelpVisible = true;
                form.Controls.Add(inspector);
                form.ShowInTaskbar = false;
                // ShowDialog blocks until the user closes the inspector form.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The interval is read before the form is closed.
                        int interval=inspector.TimerInterval;
                        form.Close() ;
                        // When no config was loaded a fresh one is created. Both branches then
                        // write the same two items before saving.
                        SymbolConfig config = control.GetConfig();
                        if (config == null)
                        {
                            config = new SymbolConfig();
                            config.SetItem("VisibleAnimationMode", inspector.SelectedAnimationMode.ToString());
                            config.SetItem("DemoTimerInterval", Convert.ToString(interval, 10));
                           
                        }
                        else
                        {
                            config.SetItem("VisibleAnimationMode", inspector.SelectedAnimationMode.ToString());
                            config.SetItem("DemoTimerInterval", Convert.ToString(interval, 10));
                        }
                        // Persists the visible animation mode and demo timer interval to the
                        // config file.
                        config.WriteConfig();
                        // Reflection reads SymbolHandle from the edited clone. Assigning it
                        // through the property raises the change notification and clears the blink
                        // caches.
                        control.SymbolHandle = (long)inspector.SelectedObject.GetType().InvokeMember("SymbolHandle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, inspector.SelectedObject, null);

                    }
                    catch (Exception ex)
                    {
                        // The exception text is kept only in the form's Tag. The message box shows
                        // generic text.
                        form.Tag += ex.Message;
                        form.Close();

                        MessageBox.Show("PropertyInspector Error", "Symbol Factory Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Style is reapplied after the failed close.
                        SetFormStyle(form);
                        return;
                    }
                }
                else
                {
                    form.Close();
                }
            }
            catch (Exception ex)
            {
                form.Tag += ex.Message;
                form.Close();
                
                MessageBox.Show("PropertyInspector Error", "Symbol Factory Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetFormStyle(form);
            }
            finally
            {
                // Close does not release a form shown with ShowDialog; this releases it and the
                // inspector on it.
                form.Dispose();
            }
        }
        
        private object inspectedComponent;

        /// <summary>
        /// On double clicking the standard control, Shows the Property Page of the standard control
        /// </summary>
        protected virtual void OnDoubleClick(EventArgs e)
        {
             // Passes the designer itself as sender. ShowPropertyInspector ignores sender and
             // works on this.Component.
             ShowPropertyInspector(this, e);
        }

        /// <summary>
        /// The designer's double-click action: on the standard control it shows the Property Page;
        /// other controls keep the framework's default action.
        /// </summary>
        public override void DoDefaultAction()
        {
            if (this.Component is StandardControl)
            {
                OnDoubleClick(EventArgs.Empty);
            }
            else
            {
                base.DoDefaultAction();
            }
        }

        /* bug fix #38207*/
        /// <summary>
        /// Sets the style of the form
        /// </summary>
        /// <param name="form">form whose style is to be changed</param>
        public static void SetFormStyle(Form form)
        {         
            // A null form is ignored.
            if (form != null)
            {
                form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowInTaskbar = false; 
            }
        }
	}
}
