/*
 * Two reflection helpers: one turns a sequence of objects into a DataTable with a column per
 * property, and the other lists every named member of an enum type.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Reflection;

    public static class CommonExtensions
    {
        public static DataTable ConvertToDataTable<T>(this IEnumerable<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();

            // Enum properties get string columns and nullable properties get their underlying
            // type, because a DataColumn can't be typed as Nullable<T>; for example, an int?
            // property gives an int column.
            foreach (PropertyDescriptor prop in props)
            {
                if (prop.PropertyType.IsEnum)
                {
                    table.Columns.Add(prop.Name, typeof(string));
                }
                else
                {
                    table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
                }
            }


            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    // Null property values are stored as DBNull, which is how a DataRow marks an
                    // empty cell; an empty sequence yields a table with columns and no rows.
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }

            return table;
        }

        public static Enum[] GetValues(this Enum enumeration)
        {
            Type type = enumeration.GetType();
            // The public static fields of an enum type are its named members, so the array holds
            // one entry per name; the value passed in only supplies the type, so any value of an
            // enum with members A and B gives [A, B].
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
            Enum[] enums = new Enum[fields.Length];

            for (int i = 0; i < fields.Length; i++)
            {
                enums[i] = (Enum)fields[i].GetValue(enumeration);
            }

            return enums;
        }
    }
}
