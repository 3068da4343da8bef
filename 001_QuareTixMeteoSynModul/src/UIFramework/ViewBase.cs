/*
 * Form base class that links controls to the Model object by name through reflection. BindControls
 * hooks buttons, text boxes and combo boxes. A button click first copies text box values into
 * same-named model properties, then calls the model method named like the button. Text changes and
 * committed combo selections call a method named after the control plus "Changed". BindProperties
 * copies model values into the controls. Model must be set before either bind call or any event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;

namespace QuareTix.MeteoSynModul.UIFramework
{
    public class ViewBase:Form
    {
        /// <summary>
        /// Any object; its members are found only by name, so renaming a control or a model member
        /// breaks the link silently.
        /// </summary>
        public object Model;


        /// <summary>
        /// Walks only the form's direct children, so controls inside panels or group boxes are not
        /// hooked; calling it twice attaches each handler twice.
        /// </summary>
        public void BindControls()
        {
            Control.ControlCollection controls = Controls;
            foreach (object ctrl in controls)
            {
                var b = ctrl as Button;
                if (b != null)
                {
                    b.Click += new EventHandler(ClickAction);
                }

                var t = ctrl as TextBox;
                if (t != null)
                {
                    t.TextChanged += new EventHandler(ChangedAction);
                }
                var c = ctrl as ComboBox;
                if (c != null)
                {
                    c.SelectionChangeCommitted += new EventHandler(SelectionChangedAction);
                }
            }
        }

        private void SelectionChangedAction(object sender, EventArgs e)
        {
            var c = sender as ComboBox;
            string name = c.Name;
            int index =c.SelectedIndex;
            InvokeMember(name, new object[]{index});

        }

        /// <summary>
        /// A missing method is ignored silently, and an overloaded name makes GetMethod throw
        /// AmbiguousMatchException.
        /// </summary>
        private void InvokeMember(string name, object[] values)
        {
            MethodInfo mi = Model.GetType().GetMethod(name+"Changed");
            if (mi != null)
            {
               mi.Invoke(Model,values);
            }
        }

        /// <summary>
        /// Calls with no arguments, so a text box named Lat needs a parameterless LatChanged on the
        /// model.
        /// </summary>
        private void ChangedAction(object sender, EventArgs e)
        {
            var c = sender as Control; 
            string name = c.Name;
            InvokeMember(name, null);
        }

        /// <summary>
        /// A button named Save calls Model.Save() only after all text values were copied without a
        /// parse error.
        /// </summary>
        private void ClickAction(object sender, EventArgs e)
        {
            
            if (!SetGuiValuesToModel()) return;
            var b = sender as Button; 
            string name = b.Name;
            MethodInfo mi = Model.GetType().GetMethod(name);
            if (mi != null)
            {
               mi.Invoke(Model, null);
            }
        }

        /// <summary>
        /// Returns false when any numeric text box fails to parse. Controls are searched in nested
        /// containers too.
        /// </summary>
        private bool SetGuiValuesToModel()
        {
            bool parsed = true;
            PropertyInfo[] props = Model.GetType().GetProperties();
            foreach (var item in props)
            {
                Type t = item.PropertyType;
                // The list's current count decides how many controls are read: Values with 3 items
                // reads Values0 to Values2 and replaces the property with a new list. These parses
                // sit outside the try.
                if (t == typeof(List<double>))
                {
                    int idx = (item.GetValue(Model, null) as List<double>).Count;
                    var parameters = new List<double>();
                    for (int i = 0; i < idx; i++)
                    {
                        Control[] ctrl = Controls.Find(item.Name + i, true);
                        double d = Convert.ToDouble(ctrl[0].Text, CultureInfo.CurrentCulture);
                        parameters.Add(d);

                    }
                    item.SetValue(Model, parameters, null);
                }
                else
                {
                    Control[] ctrl = Controls.Find(item.Name, true);
                    // A property is set only when exactly one control matches and it is a TextBox,
                    // and only double and string properties are set.
                    if (ctrl.Length == 1)
                    {
                        try
                        {
                            var tb = ctrl[0] as TextBox;
                            if (tb!=null)
                            {
                                if (t == typeof(double))
                                {
                                    // Parsed with the current culture, so under a German culture
                                    // "53,5" gives 53.5.
                                    double value = Convert.ToDouble(tb.Text, CultureInfo.CurrentCulture);
                                    item.SetValue(Model, value, null);
                                }
                                if (t == typeof(string))
                                {
                                    item.SetValue(Model, tb.Text, null);
                                }
                            }

                        }
                        catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                        {
                            // A number that does not parse is shown, and the button's model method
                            // does not run with the old value.
                            MessageBox.Show(this, ex.Message);
                            parsed = false;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure, such as a throwing setter, is printed to the
                            // console, leaves the property unchanged and keeps parsed true.
                            Console.WriteLine(ex);
                        }
                    }
                }
            }
            return parsed;
        }

        /// <summary>
        /// Writes numbers with ToString in the current culture, so they read back through
        /// SetGuiValuesToModel.
        /// </summary>
        public void BindProperties()
        {
            PropertyInfo[] props = Model.GetType().GetProperties();
            foreach (var item in props)
            {
                if (item.PropertyType == typeof(List<double>))
                {
                    
                    var p = item.GetValue(Model, null) as List<double>;
                    for (int i = 0; i < p.Count; i++)
                    {
                        Control[] ctrl=Controls.Find(item.Name+i, true);
                        var tb = ctrl[0] as TextBox;
                        tb.Text = p[i].ToString();
                    }
                }
                // This if has its own else, so List<double> properties also go through the
                // single-control branch below.
                if (item.PropertyType == typeof(string[]))
                {
                    
                    var p = item.GetValue(Model, null) as string[];
                    Control[] ctrl = Controls.Find(item.Name, true);
                    // Only an exact ComboBox gets the items, and index 1 selects the second entry,
                    // so the array needs at least two items.
                    if (ctrl[0].GetType() == typeof(ComboBox))
                    {
                        (ctrl[0] as ComboBox).Items.AddRange(p);
                        (ctrl[0] as ComboBox).SelectedIndex=1;
                        
                    }
                }
                else
                {
                    Control[] ctrl = Controls.Find(item.Name, true);
                    if (ctrl.Length == 1)
                    {
                        try
                        {
                            var tb = ctrl[0] as TextBox;
                            // A matching control that is not a TextBox, or a null property value,
                            // throws here and is only printed.
                            tb.Text = item.GetValue(Model, null).ToString();
                        }
                        catch (Exception ex)
                        {
                          Console.WriteLine(ex);
                        }
                    }
                }
                
            }
            
        }
    }
}
