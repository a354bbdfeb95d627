/*
 * Persists settings as name = value lines with an optional // description, and Save writes exactly
 * the format that Load parses back into Item objects. Item.ListSum merges a second list into the
 * first by name, so loaded settings can be combined with new ones before saving.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class SettingsFile
{
    public static List<Item> Load(string filePath)
    {
        List<Item> list = new List<Item>();
        if (!File.Exists(filePath))
            return list;

        string text = File.ReadAllText(filePath);
        // Lines end in \r\n or \n, and blank lines are dropped.
        string[] lines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            string[] nameAndValue = line.Split('=');
            // A line with no '=' or more than one is skipped. For example, "Port = 80 // listen
            // port" gives name Port, value 80 and description listen port; the description is all
            // the text after the first //.
            if (nameAndValue.Length == 2)
            {
                string[] valueAndDescription = nameAndValue[1].Trim().Split(new string[] { "//" }, 2, StringSplitOptions.None);
                Item item = new Item(nameAndValue[0].Trim(), valueAndDescription[0].Trim());
                if (valueAndDescription.Length > 1)
                    item = new Item(nameAndValue[0].Trim(), valueAndDescription[0].Trim(), valueAndDescription[1].Trim());

                list.Add(item);
            }
        }

        return list;
    }

    public static bool Save(string filePath, List<Item> items)
    {
        string text = "";
        // The tab and // with the description are written only when Description is non-null,
        // matching how Load splits the description off.
        foreach (Item entry in items)
            text += entry.VariableName + " = " + entry.Value + (entry.Description != null ? "\t// " + entry.Description : "") + "\r\n";

        try {
            Load(filePath);
            File.WriteAllText(filePath, text);
        } catch {
            return false;
        }

        return true;
    }


    public class Item
    {
        private string variableName;
        private string value;
        private string desc;

        public string Value { get { return this.value; } set { this.value = value; } }
        public string Description { get { return this.desc; } } // No set, we don't want to change the description

        public Item(string varName, string val)
        {
            variableName = varName;
            value = val;
        }
        public Item(string varName, string val, string desc)
        {
            variableName = varName;
            value = val;
            this.desc = desc;
        }

        public string VariableName { get { return this.variableName; } }

        // Joins two lists by changing items with the same name and adding new items to the first list
        public static List<Item> ListSum(List<Item> a, List<Item> b)
        {
            // List a itself is changed and returned. Only the first item with a matching name
            // takes b's value and keeps its own description, and unmatched items from b are added
            // as the same objects.
            foreach (Item item in b)
            {
                List<Item> items = findItems(a, item.VariableName);
                if (items.Count > 0)
                    items[0].Value = item.Value;
                else
                    a.Add(item);
            }

            return a;
        }

        private static List<Item> findItems(List<Item> list, string varName)
        {
            List<Item> retList = new List<Item>();
            foreach (Item item in list)
            {
                // Names are compared case-sensitively.
                if (item.variableName == varName)
                    retList.Add(item);
            }
            return retList;
        }

        public override string ToString()
        {
            return variableName + ": " + value + " // " + desc;
        }
    }
}
