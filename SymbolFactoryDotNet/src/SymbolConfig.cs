namespace SymbolFactoryDotNet 
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.Drawing.Design;
	using System.IO;
	using System.Xml;

	[Serializable]	
	public class ConfigItems 
	{
		public string ItemID;
		public string Value;

		public ConfigItems()
		{
		}
	}

	[Serializable]	
	public sealed class SymbolConfig
    {
        public ConfigItems[] Items;

        /// <summary>
        /// The file ReadConfig read, which WriteConfig writes back; null for a config made in
        /// memory.
        /// </summary>
        private string fileName;

        public SymbolConfig()
        {
        }

        /// <summary>
        /// If the file does not exist, an empty config with null Items is returned; it still
        /// remembers the file, so WriteConfig creates it.
        /// </summary>
        public static SymbolConfig ReadConfig(string fileName)
        {
            SymbolConfig config = new SymbolConfig();

            System.Xml.Serialization.XmlSerializer symbolConfigSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SymbolConfig));
            if (File.Exists(fileName))
            {
                // Read access is all it takes, so a read-only file is read too.
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                XmlTextReader reader = new XmlTextReader(fs);
                // A null resolver stops the reader from fetching external DTDs or entities named
                // in the file.
                reader.XmlResolver = null;

                try
                {
                    config = (SymbolConfig)symbolConfigSerializer.Deserialize(reader);
                }
                finally
                {
                    reader.Close();
                    fs.Close();
                }
            }

            config.fileName = fileName;
            return config;
		}

        /// <summary>
        /// Writes the items back to the file ReadConfig read; a config made in memory has no file
        /// and is not written.
        /// </summary>
        public void WriteConfig()
        {
            if (fileName != null)
            {
                WriteConfig(fileName, this);
            }
        }

        /// <summary>
        /// Replaces the value of the first item with this ID, or adds an item.
        /// </summary>
        public void SetItem(string itemId, string value)
        {
            if (Items != null)
            {
                foreach (ConfigItems item in Items)
                {
                    if (item.ItemID == itemId)
                    {
                        item.Value = value;
                        return;
                    }
                }
            }
            ConfigItems newItem = new ConfigItems();
            newItem.ItemID = itemId;
            newItem.Value = value;
            int count = Items == null ? 0 : Items.Length;
            Array.Resize(ref Items, count + 1);
            Items[count] = newItem;
        }

        public static SymbolConfig WriteConfig(string fileName, SymbolConfig config)
        {
            System.Xml.Serialization.XmlSerializer symbolConfigSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SymbolConfig));
            // StreamWriter creates the file or overwrites an existing one.
            System.IO.TextWriter textWriter = new System.IO.StreamWriter(fileName);
            symbolConfigSerializer.Serialize(textWriter, config);
            textWriter.Close();
            return config;
        }

        internal string GetItemValue(string itemName)
        {
            // A null or empty name, or a null or empty Items array, gives null.
            if (itemName == null || itemName.Length == 0)
            {
                return null;
            }
            if (this.Items == null || Items.Length <= 0)
            {
                return null;
            }
            for (int i = 0; i < this.Items.Length; i++)
            {
                ConfigItems item = this.Items[i];
                // The comparison is case-sensitive, and with duplicate IDs the first match wins.
                if (item.ItemID == itemName)
                {
                    return item.Value;
                }
            }
            return null;
        }

	}

	[global::System.Reflection.ObfuscationAttribute(Feature="renaming", Exclude=false, ApplyToMembers=true, StripAfterObfuscation=true)]
	public enum versionEnum
	{
		V1,
	}
}
