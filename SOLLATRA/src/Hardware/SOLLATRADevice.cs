using SOLLATRA.IO.Structure;
using SOLLATRA.SeaTag.Tags;
using SOLLATRA.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SOLLATRA.Hardware
{
    /// <summary>
    /// A device on a com system, made of components that each read, write and verify a part of
    /// it. Sentences to the device go from SystemID to DeviceID.
    /// </summary>
    public abstract class SOLLATRADevice : BindableDisposableObject
    {
        private readonly List<IDeviceComponent> _components = new List<IDeviceComponent>();

        protected SOLLATRADevice(string deviceId, SOLLATRAComSystem comSystem)
        {
            DeviceID = deviceId;
            ComSystem = comSystem;
        }

        /// <summary>
        /// The device's address, the destination of the sentences sent to it.
        /// </summary>
        public string DeviceID { get; private set; }

        /// <summary>
        /// The com system's ID, the source of the sentences sent to the device.
        /// </summary>
        public string SystemID
        {
            get { return ComSystem.ID.ToString(); }
        }

        public SOLLATRAComSystem ComSystem { get; private set; }

        /// <summary>
        /// Whether the com system's port is open.
        /// </summary>
        public bool IsComsValid
        {
            get { return ComSystem.Chain.Port.IsOpen; }
        }

        public IList<IDeviceComponent> Components
        {
            get { return _components; }
        }

        /// <summary>
        /// Claims the com system (waiting while another claim holds it) and hands the interface to
        /// every component. Disposing the interface ends the claim.
        /// </summary>
        public async Task<SOLLATRAComInterface> BeginComsSection()
        {
            SOLLATRAComInterface coms = await ComSystem.AquireInterface(CancellationToken.None);
            foreach (IDeviceComponent component in _components)
            {
                component.SetInterface(coms);
            }
            return coms;
        }

        /// <summary>
        /// The first component that is a feature of the given type, or null.
        /// </summary>
        public DeviceFeature FindFeature(SeaTagFeatureTypes type)
        {
            return _components.OfType<DeviceFeature>().FirstOrDefault(f => f.FeatureType == type);
        }

        /// <summary>
        /// Reads every component within one coms section; true when all succeed.
        /// </summary>
        public Task<bool> ReadAsync()
        {
            return ForAllAsync(component => component.ReadAsync());
        }

        /// <summary>
        /// Writes every component within one coms section; true when all succeed.
        /// </summary>
        public Task<bool> WriteAsync()
        {
            return ForAllAsync(component => component.WriteAsync());
        }

        /// <summary>
        /// Verifies every component within one coms section; true when all succeed.
        /// </summary>
        public Task<bool> VerifyAsync()
        {
            return ForAllAsync(component => component.VerifyAsync());
        }

        private async Task<bool> ForAllAsync(Func<IDeviceComponent, Task<bool>> op)
        {
            bool all = true;
            using (await BeginComsSection())
            {
                foreach (IDeviceComponent component in _components)
                    all &= await op(component);
            }
            return all;
        }

        protected override void DisposeManagedResources()
        {
            foreach (IDeviceComponent component in _components)
                component.SetInterface(null);
            _components.Clear();
            base.DisposeManagedResources();
        }
    }
}
