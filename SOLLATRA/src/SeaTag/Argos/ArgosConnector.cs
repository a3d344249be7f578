using NLog;
using SOLLATRA.ArgosConnectorService;
using SOLLATRA.SeaTag.Argos.Schema;
using SOLLATRA.Util;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SOLLATRA.SeaTag.Argos
{
    /// <summary>
    /// The user's account on the Argos web service and the calls made with it. The service's
    /// address and binding come from the calling program's configuration: the client endpoint of
    /// contract "ArgosConnectorService.DixServicePortType" in its system.serviceModel section.
    /// </summary>
    public class ArgosConnector : BindableObject
    {
        private static readonly Lazy<ArgosConnector> _instance = new Lazy<ArgosConnector>(() => new ArgosConnector());
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private string _username;
        private string _password;

        /// <summary>
        /// The one connector of the program; SeaWatch binds its account to it.
        /// </summary>
        public static ArgosConnector Instance
        {
            get { return _instance.Value; }
        }

        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                onPropertyChanged("Username");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                onPropertyChanged("Password");
            }
        }

        /// <summary>
        /// The account's programs and their platforms (without passes). A refused login, a service
        /// fault or an unreachable service ends the task with the exception, whose Message tells
        /// what went wrong.
        /// </summary>
        public Task<data> GetPlatformListAsync()
        {
            var request = new platformListRequestType() { username = Username, password = Password };
            return Task.Run(() => Call(client => client.getPlatformList(request)));
        }

        /// <summary>
        /// The platform's satellite passes of the last <paramref name="nbDaysFromNow"/> days, as an
        /// Argos XML document. Fails the same way as GetPlatformListAsync.
        /// </summary>
        public Task<data> GetPlatformPassesAsync(int platformId, int nbDaysFromNow)
        {
            var request = new xmlRequestType()
            {
                username = Username,
                password = Password,
                Item = platformId.ToString(),
                ItemElementName = ItemChoiceType.platformId,
                Item1 = nbDaysFromNow
            };
            return Task.Run(() => Call(client => client.getXml(request)));
        }

        /// <summary>
        /// Runs one synchronous operation on a new client (the Task-returning twins do not work
        /// on Mono) and reads the Argos XML it returns.
        /// </summary>
        private static data Call(Func<DixServicePortTypeClient, stringResponseType> operation)
        {
            DixServicePortTypeClient client = CreateClient();
            try
            {
                stringResponseType response = operation(client);
                client.Close();
                using (var reader = new StringReader(response.@return))
                {
                    return (data)new XmlSerializer(typeof(data)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                client.Abort();
                logger.Warn("Argos service call failed: {0}", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// A client on the endpoint and binding that the program's configuration gives for the
        /// contract. They are read here and handed to the client because Mono's WCF, given only
        /// the configuration, looks the contract up through every loaded assembly's types, which
        /// fails on this library's WPF types.
        /// </summary>
        private static DixServicePortTypeClient CreateClient()
        {
            string contract = typeof(DixServicePortType).GetCustomAttribute<ServiceContractAttribute>().ConfigurationName;
            var clientSection = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            ChannelEndpointElement endpoint = clientSection?.Endpoints.Cast<ChannelEndpointElement>().FirstOrDefault(e => e.Contract == contract);
            if (endpoint == null)
                throw new InvalidOperationException(String.Format("The configuration has no client endpoint for {0}", contract));

            var bindings = (BindingsSection)ConfigurationManager.GetSection("system.serviceModel/bindings");
            BindingCollectionElement bindingKind = bindings[endpoint.Binding];
            var binding = (Binding)Activator.CreateInstance(bindingKind.BindingType);
            IBindingConfigurationElement bindingSettings = bindingKind.ConfiguredBindings.FirstOrDefault(b => b.Name == endpoint.BindingConfiguration);
            if (bindingSettings != null)
                bindingSettings.ApplyConfiguration(binding);

            return new DixServicePortTypeClient(binding, new EndpointAddress(endpoint.Address));
        }
    }
}
