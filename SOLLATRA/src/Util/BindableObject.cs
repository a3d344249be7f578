/*
 * Gives subclasses property change notification, with event-argument objects cached per property
 * name.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SOLLATRA.Util
{
    public abstract class BindableObject : INotifyPropertyChanged
    {

        /// <summary>
        /// Static, so every subclass and instance shares one cache; each name keeps one args
        /// object, reused for all later notifications.
        /// </summary>
        static Dictionary<string, PropertyChangedEventArgs> propertyChangedEventArgsCache = new Dictionary<string, PropertyChangedEventArgs>();

        protected virtual void onPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, getPropertyChangedEventArgs(property));
            }
        }

        protected PropertyChangedEventArgs getPropertyChangedEventArgs(string property)
        {
            PropertyChangedEventArgs args;
            // Makes the check and insert on the shared dictionary one step across threads.
            lock (typeof(BindableObject))
            {
                if (!propertyChangedEventArgsCache.ContainsKey(property))
                {
                    args = new PropertyChangedEventArgs(property);
                    propertyChangedEventArgsCache[property] = args;
                }
                else
                {
                    args = propertyChangedEventArgsCache[property];
                }
            }

            return args;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
