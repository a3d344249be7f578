/*
 * Groups a device's hardware properties into one feature and reads, writes or verifies them
 * asynchronously. The constructor names a per-device logger and creates an empty property list for
 * concrete features to fill. SetInterface then passes the communication interface to the feature
 * and to every property already in that list. Each async operation hands a per-property call and a
 * log callback to ForEachPropertyAsync, which stores the combined outcome in IsValid and so raises
 * a change notification through BindableObject.
 */
using SOLLATRA.Hardware;
using SOLLATRA.IO.Structure;
using SOLLATRA.Util;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace SOLLATRA.SeaTag.Tags
{
    /// <summary>
    /// By default ReadAsync, WriteAsync and VerifyAsync run over every property, logging each
    /// result and setting IsValid; the synchronous Read, Write, Verify and Validate are left to
    /// concrete features.
    /// </summary>
    public abstract class DeviceFeature : BindableObject, IDeviceComponent, IDSSComClient
    {
        #region Fields

        protected NLog.Logger devLogger;
        protected SOLLATRAComInterface coms;
        /// <summary>
        /// Filled by concrete features; its order is the order in which the async operations run
        /// and log.
        /// </summary>
        private List<HardwareProperty> _properties;
        bool _isValid = false;
        private SOLLATRADevice _parent;

        #endregion

        protected List<HardwareProperty> properties
        {
            get
            {
                return _properties;
            }
            private set
            {
                _properties = value;
            }
        }
        public abstract bool Read();
        public abstract bool Write();
        public abstract bool Verify();
        public abstract bool Validate();

        public virtual SeaTagFeatureTypes FeatureType
        {
            get
            {
                return SeaTagFeatureTypes.None;
            }
        }

        public SOLLATRADevice Parent
        {
            get
            {
                return _parent;
            }
            protected set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Delegates to the parent device; the feature keeps no link state of its own.
        /// </summary>
        public bool IsComsValid
        {
            get { return Parent.IsComsValid; }
        }


        public bool IsValid
        {
            get { return _isValid; }
            // The notification is raised on every assignment, even when the value is unchanged.
            protected set
            {
                _isValid = value;
                onPropertyChanged("IsValid");
            }
        }

        public DeviceFeature(SOLLATRADevice parent)
        {
            // ComponentID is virtual, so a concrete feature's override names the logger, e.g.
            // "devLog_7.SeaTagFeature" for device 7 without an override; the override runs before
            // the derived constructor body, so it must not rely on fields set there.
            devLogger =
                    LogManager.GetLogger(string.Format("devLog_{0}.{1}", parent.DeviceID, ComponentID));
            Parent = parent;
            properties = new List<HardwareProperty>();
        }

        public virtual string ComponentID
        {
            get
            {
                return "SeaTagFeature";
            }
        }

        /// <summary>
        /// Reads each property, logging each result; IsValid is true only if all succeeded.
        /// </summary>
        public virtual Task<bool> ReadAsync()
        {
            return ForEachPropertyAsync(prop => prop.ReadAsync(), (prop, r) =>
            {
                if (r) devLogger.Info($"{prop.ComponentID} Retrived: {prop.ValueString}");
                else devLogger.Info($"{prop.ComponentID} Retrival Failure");
            });
        }

        /// <summary>
        /// Writes each property, logging each result; IsValid is true only if all succeeded.
        /// </summary>
        public virtual Task<bool> WriteAsync()
        {
            return ForEachPropertyAsync(prop => prop.WriteAsync(), (prop, r) =>
            {
                if (r) devLogger.Info("{0} Set: {1}", prop.ComponentID, prop.ValueString);
                else devLogger.Info("{0} Set Failure.", prop.ComponentID);
            });
        }

        /// <summary>
        /// Verifies each property, logging each result; IsValid is true only if all matched.
        /// </summary>
        public virtual Task<bool> VerifyAsync()
        {
            return ForEachPropertyAsync(prop => prop.VerifyAsync(), (prop, r) =>
            {
                if (r) devLogger.Info("{0} Verified: {1}", prop.ComponentID, prop.ValueString);
                else devLogger.Info("{0} Verification Failure: Got {1} Expected {2}", prop.ComponentID, prop.ValueString, prop.LastVerifyResult);
            });
        }

        /// <summary>
        /// Awaits op on one property at a time and passes each result to log; a failure does not
        /// stop the loop, so results true, false, true still run all three and yield false. An
        /// empty list yields true. If op throws, the exception propagates and IsValid keeps its old
        /// value.
        /// </summary>
        private async Task<bool> ForEachPropertyAsync(Func<HardwareProperty, Task<bool>> op, Action<HardwareProperty, bool> log)
        {
            bool all = true;
            devLogger.Info("");
            devLogger.Info($"-{ComponentID}-");
            foreach (HardwareProperty prop in properties)
            {
                bool r = await op(prop);
                log(prop, r);
                all &= r;
            }
            IsValid = all;
            return all;
        }

        /// <summary>
        /// Properties added to the list after this call do not receive the interface, so call it
        /// once the list is filled.
        /// </summary>
        public virtual void SetInterface(SOLLATRAComInterface coms)
        {
            this.coms = coms;
            foreach (HardwareProperty p in properties)
            {
                p.SetInterface(coms);
            }
        }


    }
}
