using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Falcon.Core.Attributes;
using Falcon.Core.Entities;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// One tab per category, each listing the marked properties of the distinct objects that collect
    /// that category's values: a label and an editor (named after the property) per property, which
    /// writes each change straight into the object.
    /// </summary>
    public class SettingsPages : TabControl
    {
        public void Load(IEnumerable<KeyValuePair<string, IEnumerable<object>>> categories)
        {
            TabPages.Clear();
            foreach (var category in categories)
            {
                var page = new TabPage(category.Key) { Name = category.Key, AutoScroll = true };
                var top = 6;
                foreach (var instance in category.Value.Distinct())
                {
                    foreach (var property in instance.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite))
                    {
                        var label = LabelOf(property);
                        if (label == null) continue;
                        page.Controls.Add(new Label { Text = label, Left = 6, Top = top + 3, Width = 200 });
                        var editor = CreateEditor(instance, property);
                        editor.Name = property.Name;
                        editor.Left = 210;
                        editor.Top = top;
                        editor.Width = 300;
                        page.Controls.Add(editor);
                        top += editor.Height + 6;
                    }
                }
                TabPages.Add(page);
            }
        }

        public void Select(string category)
        {
            var page = TabPages.Cast<TabPage>().FirstOrDefault(x => x.Text == category);
            if (page != null) SelectedTab = page;
        }

        private static string LabelOf(PropertyInfo property)
        {
            foreach (var attribute in property.GetCustomAttributes(true))
            {
                var label = attribute.GetType().GetProperty("Label");
                if (attribute.GetType().Namespace == typeof(ValueAttribute).Namespace && label != null)
                    return (string)label.GetValue(attribute) ?? property.Name;
            }
            return null;
        }

        private static Control CreateEditor(object instance, PropertyInfo property)
        {
            var type = property.PropertyType;
            var value = property.GetValue(instance);
            if (type == typeof(bool))
            {
                var check = new CheckBox { Checked = (bool)value };
                check.CheckedChanged += (s, e) => property.SetValue(instance, check.Checked);
                return check;
            }

            var choice = property.GetCustomAttributes(typeof(ChoiceAttribute), true).Cast<ChoiceAttribute>().FirstOrDefault();
            if (choice != null || type.IsEnum)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                var source = choice?.DataSource == null ? null : instance.GetType().GetProperty(choice.DataSource)?.GetValue(instance) as IEnumerable;
                var items = source != null ? source.Cast<object>().ToList() : (type.IsEnum ? Enum.GetValues(type).Cast<object>().ToList() : new List<object>());
                foreach (var item in items) combo.Items.Add(item is ValueDisplayPair pair ? pair.Display : item);
                combo.SelectedIndex = items.FindIndex(x => Equals(ValueOf(x, type), value));
                combo.SelectedIndexChanged += (s, e) => property.SetValue(instance, ValueOf(items[combo.SelectedIndex], type));
                return combo;
            }

            var text = new TextBox { Text = TextOf(value), Multiline = type == typeof(string) && property.GetCustomAttributes(typeof(MultiLineValueAttribute), true).Any() };
            var mask = property.GetCustomAttributes(typeof(ValueAttribute), true).Cast<ValueAttribute>().FirstOrDefault();
            if (mask != null && mask.Mask) text.UseSystemPasswordChar = true;
            text.TextChanged += (s, e) =>
            {
                object parsed;
                if (TryParse(text.Text, type, out parsed)) property.SetValue(instance, parsed);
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
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool TryParse(string text, Type type, out object parsed)
        {
            parsed = null;
            if (type == typeof(string)) { parsed = text; return true; }
            if (type == typeof(LinearMeasurementValue))
            {
                double number;
                var valid = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                parsed = new LinearMeasurementValue { EnteredText = text, IsValid = valid, Value = number };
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
