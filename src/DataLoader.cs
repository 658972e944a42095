using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace DaldanexDataLoader
{
    /// <summary>
    /// Reads a data table from Resources/Data: UTF-8 text, tab-separated, a header row of field
    /// names, then one row a line. Each cell is set on the row's public field of the same name;
    /// int[] and float[] cells are comma-separated. Rows are keyed by their ID, in file order.
    /// </summary>
    public static class DataLoader
    {
        private const string m_dataPath = "Data/";

        #region 加载
        /// <summary>
        /// A missing file, a header column that the row type has no field for, or a bad cell
        /// throws, naming the table.
        /// </summary>
        public static Dictionary<int, T> Load<T>(string tableName) where T : new()
        {
            TextAsset asset = Resources.Load<TextAsset>(m_dataPath + tableName);
            if (asset == null)
            {
                throw new InvalidOperationException(string.Format("[DataLoader] 数据表 {0} 不存在", tableName));
            }
            string[] lines = asset.text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split('\t');
            FieldInfo[] fields = new FieldInfo[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                fields[i] = typeof(T).GetField(header[i], BindingFlags.Public | BindingFlags.Instance);
                if (fields[i] == null)
                {
                    throw new InvalidOperationException(string.Format("[DataLoader] 数据表 {0} 的列 {1} 不是 {2} 的字段", tableName, header[i], typeof(T).Name));
                }
            }
            FieldInfo idField = typeof(T).GetField("ID");
            Dictionary<int, T> table = new Dictionary<int, T>();
            for (int line = 1; line < lines.Length; line++)
            {
                if (lines[line].Length == 0)
                {
                    continue;
                }
                string[] cells = lines[line].Split('\t');
                if (cells.Length != header.Length)
                {
                    throw new FormatException(string.Format("[DataLoader] 数据表 {0} 第{1}行有{2}列，表头有{3}列", tableName, line + 1, cells.Length, header.Length));
                }
                T row = new T();
                for (int i = 0; i < cells.Length; i++)
                {
                    try
                    {
                        fields[i].SetValue(row, Parse(fields[i].FieldType, cells[i]));
                    }
                    catch (FormatException e)
                    {
                        throw new FormatException(string.Format("[DataLoader] 数据表 {0} 第{1}行 {2}={3} 格式错误", tableName, line + 1, header[i], cells[i]), e);
                    }
                }
                table.Add((int)idField.GetValue(row), row);
            }
            return table;
        }
        #endregion

        #region 解析
        private static object Parse(Type type, string cell)
        {
            if (type == typeof(int))
            {
                return int.Parse(cell, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return float.Parse(cell, CultureInfo.InvariantCulture);
            }
            if (type == typeof(string))
            {
                return cell;
            }
            if (type == typeof(int[]) || type == typeof(float[]))
            {
                // An empty cell is an empty array.
                string[] parts = cell.Length == 0 ? new string[0] : cell.Split(',');
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    array.SetValue(Parse(elementType, parts[i].Trim()), i);
                }
                return array;
            }
            throw new NotSupportedException(string.Format("[DataLoader] 不支持的字段类型 {0}", type.Name));
        }
        #endregion
    }
}
