/*
 * Holds the COM port entries of a configuration section as ComPortConfigElement items keyed by
 * their PortUsage. It offers indexers and add and remove helpers over the
 * ConfigurationElementCollection base methods.
 */
using System.Configuration;

namespace SOLLATRA.IO.Ports
{
    public class ComPortConfigCollectionElement : ConfigurationElementCollection
    {
        /// <summary>
        /// Returning false lets the collection be changed at run time.
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }

        public ComPortConfigCollectionElement()
        {
        }

        public ComPortConfigElement this[int idx]
        {
            get { return (ComPortConfigElement)BaseGet(idx); }
            set
            {
                if (BaseGet(idx) != null)
                {
                    BaseRemoveAt(idx);
                }

                // The replacement goes in at the same position as the removed entry.
                BaseAdd(idx, value);
            }
        }


        public new ComPortConfigElement this[string key]
        {
            get { return BaseGet(key) as ComPortConfigElement; }
            set
            {
                if (BaseGet(key) != null)
                {
                    BaseRemove(key);
                }

                // The new element is keyed by its own PortUsage, not by the indexer key, and the
                // add throws if that key is still present.
                BaseAdd(value, true);
            }
        }


        public void Add(ComPortConfigElement value)
        {
            BaseAdd(value);
        }


        public void Clear()
        {
            BaseClear();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ComPortConfigElement)element).PortUsage;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ComPortConfigElement();
        }

        public new void RemoveAt(int idx)
        {
            BaseRemoveAt(idx);
        }

        public void Remove(string targetUsage)
        {
            BaseRemove(targetUsage);
        }
    }
}
