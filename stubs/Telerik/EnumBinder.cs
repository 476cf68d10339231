// Stand-in for Telerik's EnumBinder (Telerik.WinControls.UI.Data): lists an enum's values as
// Value/Description pairs and, given a combo-box column as Target, becomes its data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Telerik.WinControls.UI.Data
{
    public class EnumBinder : Component, IEnumerable
    {
        private GridViewComboBoxColumn target;

        public Type Source { get; set; }

        public GridViewComboBoxColumn Target
        {
            get { return target; }
            set
            {
                target = value;
                if (value != null)
                {
                    value.DataSource = this;
                    value.DisplayMember = "Description";
                    value.ValueMember = "Value";
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            List<EnumItem> items = new List<EnumItem>();
            if (Source != null && Source.IsEnum)
            {
                foreach (FieldInfo field in Source.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    items.Add(new EnumItem(field.GetValue(null), attr != null ? attr.Description : field.Name));
                }
            }
            return items.GetEnumerator();
        }

        public class EnumItem
        {
            public EnumItem(object value, string description) { Value = value; Description = description; }

            public object Value { get; private set; }

            public string Description { get; private set; }
        }
    }
}
