/*
 * Checks that a view binds child controls to a model by control name. A text box named after a
 * property shows and writes that property, and one named after a list property plus an index
 * reaches that list item. A button named after a method calls that method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using QuareTix.MeteoSynModul.UIFramework;
using Xunit;

namespace Tests.PublicCalls
{
    public class ViewBaseTests
    {
        /// <summary>
        /// Model whose counters record how often each bound method ran.
        /// </summary>
        public class Model
        {
            public string Name { get; set; }
            public List<double> G { get; set; }
            public int Saved;
            public int NameEdits;

            public void Save()
            {
                Saved++;
            }

            public void NameChanged()
            {
                NameEdits++;
            }
        }

        [Fact]
        public void ViewBaseBindsTextBoxesAndButtonsToTheModel()
        {
            var model = new Model { Name = "Berlin", G = new List<double> { 1.5, 2.5 } };
            var view = new ViewBase { Model = model };
            var name = new TextBox { Name = "Name" };
            var save = new Button { Name = "Save" };
            var g1 = new TextBox { Name = "G1" };
            view.Controls.AddRange(new Control[] { name, save, new TextBox { Name = "G0" }, g1 });

            view.BindProperties();
            view.BindControls();
            Assert.Equal("Berlin", name.Text);
            // Numbers go through ToString so the check matches the current culture's decimal
            // separator.
            Assert.Equal((2.5).ToString(), g1.Text);
            name.Text = "Potsdam";
            g1.Text = (4.0).ToString();
            // Raises the click by calling the button's protected OnClick method through
            // reflection.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(save, new object[] { EventArgs.Empty });

            // The single text change on Name gave exactly one NameChanged call, and G1's edit
            // replaced only the second list item.
            Assert.Equal(1, model.NameEdits);
            Assert.Equal(1, model.Saved);
            Assert.Equal("Potsdam", model.Name);
            Assert.Equal(new List<double> { 1.5, 4.0 }, model.G);
        }
    }
}
