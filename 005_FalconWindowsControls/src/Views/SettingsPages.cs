using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Falcon.Core.Attributes;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// One tab per category, each listing the marked properties of the distinct objects that collect
    /// that category's values: a label and an editor (named after the property) per property, which
    /// writes each change straight into the object. The main window's side bar lists an operation's
    /// details the same way.
    /// </summary>
    public class SettingsPages : TabControl
    {
        /// <summary>
        /// Set while editors are filled from their object, so that filling writes nothing back.
        /// </summary>
        private static bool _showing;

        public void Load(IEnumerable<KeyValuePair<string, IEnumerable<object>>> categories, UnitOfMeasure unit)
        {
            TabPages.Clear();
            foreach (var category in categories)
            {
                var page = new TabPage(category.Key) { Name = category.Key, AutoScroll = true };
                var top = 6;
                foreach (var instance in category.Value.Distinct())
                    top = AddEditors(page.Controls, instance, top, new Point(210, 0), 300, unit);
                TabPages.Add(page);
            }
        }

        public void Select(string category)
        {
            var page = TabPages.Cast<TabPage>().FirstOrDefault(x => x.Text == category);
            if (page != null) SelectedTab = page;
        }

        /// <summary>
        /// Adds a row per marked property of the object from top: its label, and its editor at the
        /// offset from the row's start (beside the label or below it); a button carries its label
        /// itself. Each label's Tag is its editor, each editor's Tag its property. Distances are read
        /// in the unit given. Returns the next row's top.
        /// </summary>
        internal static int AddEditors(Control.ControlCollection controls, object instance, int top, Point offset, int width, UnitOfMeasure unit)
        {
            foreach (var property in instance.GetType().GetProperties().Where(x => x.CanRead))
            {
                var label = LabelOf(property);
                if (label == null) continue;
                var editor = CreateEditor(instance, property, label, unit);
                editor.Name = property.Name;
                editor.Tag = property;
                editor.Width = width;
                editor.Left = offset.X;
                editor.Top = editor is Button ? top : top + offset.Y;
                controls.Add(editor);   // first, over the label's lower edge
                if (!(editor is Button) && label.Length > 0)
                    controls.Add(new Label { Text = label, Left = 6, Top = top + 3, Width = offset.Y == 0 ? offset.X - 10 : width, Tag = editor });
                ShowValue(editor, instance);
                top = editor.Bottom + 6;
            }
            return top;
        }

        /// <summary>
        /// Shows the object's current values again in the editors of its properties.
        /// </summary>
        internal static void ShowValues(Control container, object instance)
        {
            if (container == null || instance == null) return;
            foreach (Control editor in container.Controls)
            {
                var property = editor.Tag as PropertyInfo;
                if (property != null && property.DeclaringType.IsInstanceOfType(instance)) ShowValue(editor, instance);
            }
        }

        private static void ShowValue(Control editor, object instance)
        {
            var property = (PropertyInfo)editor.Tag;
            var value = property.GetValue(instance);
            _showing = true;
            try
            {
                if (editor is CheckBox check) check.Checked = value is bool b && b;
                else if (editor is ComboBox combo) ShowChoices(combo, ChoicesOf(instance, property), value);
                else if (editor is TextBox text && !text.Focused) text.Text = TextOf(value);
            }
            finally
            {
                _showing = false;
            }
        }

        /// <summary>
        /// Fills a choice editor with the choices and selects the one holding the value; the
        /// object's property is left as it is.
        /// </summary>
        internal static void ShowChoices(ComboBox combo, IEnumerable choices, object value)
        {
            var type = ((PropertyInfo)combo.Tag).PropertyType;
            var items = choices == null ? new List<object>() : choices.Cast<object>().ToList();
            var wasShowing = _showing;
            _showing = true;
            try
            {
                combo.Items.Clear();
                combo.DisplayMember = items.Any(x => x is ValueDisplayPair) ? "Display" : string.Empty;
                foreach (var item in items) combo.Items.Add(item);
                combo.SelectedIndex = items.FindIndex(x => Equals(ValueOf(x, type), value));
            }
            finally
            {
                _showing = wasShowing;
            }
        }

        private static IEnumerable ChoicesOf(object instance, PropertyInfo property)
        {
            var choice = Attribute<ChoiceAttribute>(property);
            var source = choice?.DataSource == null ? null : instance.GetType().GetProperty(choice.DataSource)?.GetValue(instance) as IEnumerable;
            return source ?? (property.PropertyType.IsEnum ? Enum.GetValues(property.PropertyType) : null);
        }

        private static T Attribute<T>(PropertyInfo property) where T : Attribute =>
            property.GetCustomAttributes(typeof(T), true).Cast<T>().FirstOrDefault();

        /// <summary>
        /// The label of the property's marking attribute; empty for bound text, which has none, and
        /// null for a property that is not shown.
        /// </summary>
        private static string LabelOf(PropertyInfo property)
        {
            foreach (var attribute in property.GetCustomAttributes(true))
            {
                if (attribute is BoundTextAttribute) return string.Empty;
                var label = attribute.GetType().GetProperty("Label");
                if (attribute.GetType().Namespace == typeof(ValueAttribute).Namespace && label != null)
                    return (string)label.GetValue(attribute) ?? property.Name;
            }
            return null;
        }

        private static Control CreateEditor(object instance, PropertyInfo property, string label, UnitOfMeasure unit)
        {
            var type = property.PropertyType;
            if (type == typeof(Action<object>))
            {
                var button = new Button { Text = label };
                button.Click += (s, e) =>
                {
                    ((Action<object>)property.GetValue(instance))?.Invoke(null);
                    ShowValues(button.Parent, instance);
                };
                return button;
            }

            var withButton = Attribute<TextWithButtonAttribute>(property);
            if (withButton != null)
            {
                var panel = new Panel { Height = 23 };
                var value = new TextBox { Name = withButton.ValueLocation, Dock = DockStyle.Fill };
                var submit = new Button { Text = withButton.ButtonLabel, Dock = DockStyle.Right, Width = 75 };
                submit.Click += (s, e) =>
                {
                    instance.GetType().GetProperty(withButton.ValueLocation)?.SetValue(instance, value.Text);
                    ((Func<string, bool>)property.GetValue(instance))?.Invoke(value.Text);
                };
                panel.Controls.Add(value);
                panel.Controls.Add(submit);
                return panel;
            }

            if (type == typeof(bool))
            {
                var check = new CheckBox();
                check.CheckedChanged += (s, e) => { if (!_showing) property.SetValue(instance, check.Checked); };
                return check;
            }

            if (Attribute<ChoiceAttribute>(property) != null || type.IsEnum)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                combo.SelectedIndexChanged += (s, e) => { if (!_showing && combo.SelectedIndex >= 0) property.SetValue(instance, ValueOf(combo.SelectedItem, type)); };
                return combo;
            }

            var bound = Attribute<BoundTextAttribute>(property);
            var text = new TextBox { ReadOnly = !property.CanWrite || Attribute<LayerValueAttribute>(property) != null };
            if (type == typeof(string) && (Attribute<MultiLineValueAttribute>(property) != null || (bound != null && bound.MultiLine)))
            {
                text.Multiline = true;
                text.Height = 15 * (bound != null && bound.Lines > 0 ? bound.Lines : 4);
            }
            var mask = Attribute<ValueAttribute>(property);
            if (mask != null && mask.Mask) text.UseSystemPasswordChar = true;
            text.TextChanged += (s, e) =>
            {
                object parsed;
                if (!_showing && !text.ReadOnly && TryParse(text.Text, type, unit, out parsed)) property.SetValue(instance, parsed);
            };
            return text;
        }

        private static object ValueOf(object item, Type type)
        {
            var pair = item as ValueDisplayPair;
            if (pair == null) return item;
            return type.IsEnum ? Enum.Parse(type, pair.Value) : type == typeof(string) ? pair.Value : Convert.ChangeType(pair.Value, type, CultureInfo.InvariantCulture);
        }

        private static string TextOf(object value)
        {
            if (value is LinearMeasurementValue measurement) return measurement.EnteredText;
            if (value is CADLayer layer) return layer.Name;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool TryParse(string text, Type type, UnitOfMeasure unit, out object parsed)
        {
            parsed = null;
            if (type == typeof(string)) { parsed = text; return true; }
            if (type == typeof(LinearMeasurementValue))
            {
                var measurement = unit.ParseLinearMeasurement(text);
                measurement.EnteredText = text;
                parsed = measurement;
                return true;
            }
            var converter = TypeDescriptor.GetConverter(type);
            try
            {
                parsed = converter.ConvertFromString(null, CultureInfo.InvariantCulture, text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
