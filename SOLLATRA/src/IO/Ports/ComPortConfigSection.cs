/*
 * Configuration section exposing the "ComPorts" element as a ComPortConfigCollectionElement, with
 * add, remove and clear as its item tags. IsReadOnly returns false so the section stays editable.
 */
using System.Configuration;

namespace SOLLATRA.IO.Ports
{
    public class ComPortConfigSection : ConfigurationSection
    {
        public override bool IsReadOnly()
        {
            return false;
        }

        [ConfigurationProperty("ComPorts", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(ComPortConfigElement),
            AddItemName = "add",
            RemoveItemName = "remove",
            ClearItemsName = "clear")]
        public ComPortConfigCollectionElement Ports => (ComPortConfigCollectionElement)base["ComPorts"];
        public ComPortConfigSection()
        {
        }
    }
}
